/*
 * Drives several tween-style effects on the attached object with coroutines, each stepping once
 * per frame by Time.deltaTime and waiting for end of frame. Inspector flags pick which looping or
 * one-shot effects OnEnable starts, while the pillar slide, settings panel and move-hide effects
 * are started from outside through public methods. The pillar show and hide also call into a
 * NetPillerScript on the same object to switch colliders, swing the net and open goal scoring.
 * Coroutines are started and stopped by string name so each Show/Hide pair can cancel its opposite
 * before starting.
 */
using System.Collections;
using UnityEngine;

public class AnimationScript : MonoBehaviour {
    [Header("PillerAnimation")]
    public float Duration = 0f;
    public AnimationCurve Curve;
    public GameObject PillerStartPos;
    public GameObject PillerStopPos;

    [Header("Jelly Anmation")]
    public bool isJellyAnimation;
    public GameObject TargetObj;
    public float ScaleUpDuration;
    public float ScaleDownDuration;

    [Header("Shake Effects")]
    public bool isShakeAnimation;
    public float ShakeDuration;
    public GameObject RefObj0;
    public GameObject RefObj1;
    public GameObject RefObj2;

    [Header("Title Effects")]
    public bool isTitleEffect;
    public float MoveDuration;
    public AnimationCurve MoveCurve;
    public GameObject StopPos;

    [Header("PopUp Effect")]
    public bool isPopUp;
    public float ShowDuration2;
    public float HideDuration2;
    /// <summary>
    /// Target of the pop-up scale effects, which may be a different transform from this object's
    /// own.
    /// </summary>
    public Transform _transform;

    [Header("Move Animation")]
    public bool isMoveAnimation;
    public bool isNoDelta;
    public float MoveDuration2;
    public AnimationCurve Curve2;
    public GameObject MoveStartPos;
    public GameObject MoveStopPos;

    [Header("TextMoveWithScale Animation")]
    public bool isTextMoveWithScale;
    public float TextDuration;
    public GameObject TextStartPos;
    public GameObject TextStopPos;

    /// <summary>
    /// Pause in seconds after each jelly pulse before the next one starts.
    /// </summary>
    public float DelayTime = 1.5f;

    /// <summary>
    /// Runs on every activation, so each flagged effect restarts after the object is re-enabled;
    /// Unity stops this object's coroutines when it is deactivated. More than one flag can be set,
    /// and their coroutines then run side by side.
    /// </summary>
    void OnEnable() {
        if (isJellyAnimation) {
            StartCoroutine ("PlayScaleInOutEffect");
        }
        if (isShakeAnimation) {
            StartCoroutine ("PlayShakeEffectWithDelay");
        }
        if (isTitleEffect) {
            StartCoroutine ("TitleEffect");
        }
        if (isPopUp) {
            ShowPopUP ();
        }
        if (isMoveAnimation) {
            MoveShowAnimation ();
        }
        if (isTextMoveWithScale) {
            StartCoroutine ("TextMoveScaleDeactivateAnimation");
        }
    }

    void Start() {

    }

    void Update() {

    }

    /// <summary>
    /// Stopping by name only affects coroutines started with the string overload, which is why
    /// every coroutine here is started by name. Stopping the hide first keeps the two from moving
    /// the pillar at once.
    /// </summary>
    public void ShowPiller() {
        StopCoroutine("HidePillerAnimation");
        StartCoroutine("ShowPillerAnimation");
    }

    public void HidePiller(){
        StopCoroutine("ShowPillerAnimation");
        StartCoroutine("HidePillerAnimation");
    }

    /// <summary>
    /// Slides the pillar along x in two stages, keeping its own y and z, then hands control to the
    /// net script. MoveTowards is given Timer/Duration as its maximum step, so the step grows every
    /// frame and the move speeds up until x matches exactly.
    /// </summary>
    public IEnumerator ShowPillerAnimation(){
        GetComponent<NetPillerScript>().NetObj.GetComponent<Cloth>().externalAcceleration = new Vector3(0, -150, 0);
        // The first stop is 15% nearer to x = 0 than the real stop: for a stop x of 4, DeltaX is
        // -0.6 and the target x is 3.4; for -4 it is -3.4.
        float DeltaX = PillerStopPos.transform.position.x * -0.15f;
        Vector3 TargetPos = new Vector3(PillerStopPos.transform.position.x + DeltaX, transform.position.y, transform.position.z);
        float Timer = 0f;
        while(Timer < Duration) {
            Timer += Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, TargetPos, Timer/Duration);
            yield return new WaitForEndOfFrame();
            if(transform.position.x == TargetPos.x){
                break;
            }
        }
        // Colliders are switched on between the two stages, before the pillar settles on its final
        // x.
        EnableCollidersOfPiller();
        TargetPos = new Vector3(PillerStopPos.transform.position.x, transform.position.y, transform.position.z);
        Timer = 0f;
        // The settle stage is capped at 3 seconds, but its step still grows as Timer/Duration.
        while(Timer < 3f) {
            Timer += Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, TargetPos, Timer/Duration);
            yield return new WaitForEndOfFrame();
            if(transform.position.x == TargetPos.x){
                break;
            }
        }
        // Goal detection opens only after both stages finish; DetectGoal ignores triggers until
        // IsGoalEnable is true.
        GetComponent<NetPillerScript>().SwingTheNetWithDelay();
        GetComponent<NetPillerScript>().IsGoalEnable = true;
        Debug.Log("SHOW PILLER COMPLETED");
        yield return null;
    }

    void EnableCollidersOfPiller(){
        GetComponent<NetPillerScript>().EnableColliders();
    }

    /// <summary>
    /// Returns the pillar to PillerStartPos x with a random y offset. Random.Range(0, 2) yields 0
    /// or 1 to pick down or up, and the offset is a float from 0 to 0.6, so a start y of 2 ends
    /// between 1.4 and 2.6.
    /// </summary>
    public IEnumerator HidePillerAnimation(){
        int RandPos = Random.Range(0, 2);
        Vector3 PillerTargetStartPos;
        if(RandPos == 0){
            float Deltay = Random.Range(0f, 0.6f);
            PillerTargetStartPos = new Vector3(PillerStartPos.transform.position.x, PillerStartPos.transform.position.y - Deltay, PillerStartPos.transform.position.z);   
        }else{
            float Deltay = Random.Range(0f, 0.6f);
            PillerTargetStartPos = new Vector3(PillerStartPos.transform.position.x, PillerStartPos.transform.position.y + Deltay, PillerStartPos.transform.position.z);
        }
        // Colliders stay on for 0.35 seconds before the pillar starts leaving.
        yield return new WaitForSeconds(0.35f);
        GetComponent<NetPillerScript>().DisableColliders();
        float Timer = 0f;
        while(Timer < Duration) {
            Timer += Time.deltaTime;
            // z is kept from the current position, and the loop stops once x equals the start x
            // exactly.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(PillerStartPos.transform.position.x, PillerTargetStartPos.y, transform.position.z), Timer/Duration);
            yield return new WaitForEndOfFrame();
            if(transform.position.x == PillerStartPos.transform.position.x){
                break;
            }
        }
        GetComponent<NetPillerScript>().StopSwingTheNet();
        Debug.Log("HIDE PILLER COMPLETED");
        yield return null;
    }

    /// <summary>
    /// Repeats forever while the object is active: grow to TargetObj's scale, shrink back to one,
    /// then wait DelayTime seconds. Each yield on a nested coroutine waits for that coroutine to
    /// finish.
    /// </summary>
    public IEnumerator PlayScaleInOutEffect() {
        while(true) {
            yield return StartCoroutine("PlayShowScaleUpAnimation");
            yield return StartCoroutine("PlayScaleDownAnimation");
            yield return new WaitForSeconds(DelayTime);
        }
    }

    public IEnumerator PlayShowScaleUpAnimation() {
        // Starts every pulse from unit scale, wherever the previous one left off.
        transform.localScale = Vector3.one;
        float Timer = 0f;
        while(Timer < ScaleUpDuration) {
            Timer += Time.deltaTime;
            transform.localScale = Vector3.MoveTowards(transform.localScale, TargetObj.transform.localScale, Timer / ScaleUpDuration);
            // Ends early on an exact match; MoveTowards returns the target once the step covers
            // the remaining distance.
            if(transform.localScale == TargetObj.transform.localScale) {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    public IEnumerator PlayScaleDownAnimation() {
        float Timer = 0f;
        while(Timer < ScaleDownDuration) {
            Timer += Time.deltaTime;
            transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one, Timer / ScaleDownDuration);
            if(transform.localScale == Vector3.one) {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    /// <summary>
    /// Two full shakes back to back, then a fixed 1.5 second pause, forever.
    /// </summary>
    public IEnumerator PlayShakeEffectWithDelay() {
        while(true) {
            for(int i = 0; i < 2; i++) {
                yield return StartCoroutine("ShakeEffect");
            }
            yield return new WaitForSeconds(1.5f);
        }
    }

    /// <summary>
    /// Swings z rotation to RefObj1, back to RefObj0, to RefObj2 and back to RefObj0, each leg
    /// capped at ShakeDuration seconds, keeping x and y. Euler angles read back in the 0 to 360
    /// range and MoveTowards moves them numerically, so a leg from 350 to 10 turns through 180
    /// rather than across 0.
    /// </summary>
    public IEnumerator ShakeEffect() {
        float Timer = 0f;
        while(Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            transform.localEulerAngles = Vector3.MoveTowards(transform.localEulerAngles, new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, RefObj1.transform.localEulerAngles.z), Timer / ShakeDuration);
            if(transform.localEulerAngles.z == RefObj1.transform.localEulerAngles.z) {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        Timer = 0f;
        while(Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            transform.localEulerAngles = Vector3.MoveTowards(transform.localEulerAngles, new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, RefObj0.transform.localEulerAngles.z), Timer / ShakeDuration);
            if(transform.localEulerAngles.z == RefObj0.transform.localEulerAngles.z) {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        Timer = 0f;
        while(Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            transform.localEulerAngles = Vector3.MoveTowards(transform.localEulerAngles, new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, RefObj2.transform.localEulerAngles.z), Timer / ShakeDuration);
            if(transform.localEulerAngles.z == RefObj2.transform.localEulerAngles.z) {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        Timer = 0f;
        while(Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            transform.localEulerAngles = Vector3.MoveTowards(transform.localEulerAngles, new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, RefObj0.transform.localEulerAngles.z), Timer / ShakeDuration);
            if(transform.localEulerAngles.z == RefObj0.transform.localEulerAngles.z) {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    /// <summary>
    /// Eases toward StopPos: Lerp from the current position with t = MoveCurve at
    /// Timer/MoveDuration, so each frame covers that fraction of the remaining gap, and a curve
    /// value of 1 lands exactly on StopPos.
    /// </summary>
    public IEnumerator TitleEffect() {
        float Timer = 0f;
        while(Timer < MoveDuration) {
            Timer += Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, new Vector3(StopPos.transform.position.x, StopPos.transform.position.y, StopPos.transform.position.z), MoveCurve.Evaluate(Timer / MoveDuration));
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    /// <summary>
    /// Each panel call cancels the opposite coroutine by name so the scale is not pulled two ways.
    /// </summary>
    public void SettingPanelOnAnimation() {
        StopCoroutine("PlaySettingPanelOffAnimation");
        StartCoroutine("PlaySettingPanelOnAnimation");
    }

    public void SettingPanelOffAnimation() {
        StopCoroutine("PlaySettingPanelOnAnimation");
        StartCoroutine("PlaySettingPanelOffAnimation");
    }

    /// <summary>
    /// Lerps from the current scale toward one over 0.5 seconds; t reaches 1 on the last frame, so
    /// it ends at unit scale.
    /// </summary>
    public IEnumerator PlaySettingPanelOnAnimation() {
        float Timer = 0f;
        float OnDuration = 0.5f;
        while(Timer < OnDuration) {
            Timer += Time.deltaTime;
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, Timer / OnDuration);
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    public IEnumerator PlaySettingPanelOffAnimation() {
        float Timer = 0f;
        float OffDuration = 0.3f;
        while(Timer < OffDuration) {
            Timer += Time.deltaTime;
            // Flattens only y to zero over 0.3 seconds, keeping x and z as they are.
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(transform.localScale.x, 0f, transform.localScale.z), Timer / OffDuration);
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    public void ShowPopUP() {
        StartCoroutine("PlayShowPopUpAnimation");
    }

    public void HidePopUp() {
        StartCoroutine("PlayHidePopUpAnimation");
    }

    /// <summary>
    /// Pop-up overshoot: starts at zero, grows toward (1.6, 1.3, 1) until x reaches 1.195, then
    /// settles back to unit scale.
    /// </summary>
    public IEnumerator PlayShowPopUpAnimation() {
        _transform.localScale = Vector3.zero;
        float Timer = 0f;
        while(Timer < ShowDuration2) {
            Timer += Time.deltaTime;
            _transform.localScale = Vector3.Lerp(_transform.localScale, new Vector3(1.6f, 1.3f, 1f), Timer / ShowDuration2);
            yield return new WaitForEndOfFrame();
            if(_transform.localScale.x >= 1.195f) {
                break;
            }
        }
        Timer = 0f;
        while(Timer < 0.25f) {
            Timer += Time.deltaTime;
            // t divides by 0.2 while the loop runs 0.25 seconds, so t passes 1 before the end and
            // the last frames sit exactly on one.
            _transform.localScale = Vector3.Lerp(_transform.localScale, Vector3.one, Timer / 0.2f);
            yield return new WaitForEndOfFrame();
        }
        // Guarantees exact unit scale once the settle loop ends.
        _transform.localScale = Vector3.one;
        yield return null;
    }

    public IEnumerator PlayHidePopUpAnimation() {
        float Timer = 0f;
        while(Timer < HideDuration2) {
            Timer += Time.deltaTime;
            // Collapses toward (1, 0, 0), then zeroes the scale and deactivates the object, which
            // also stops its coroutines; the next activation with isPopUp replays the show.
            _transform.localScale = Vector3.Lerp(_transform.localScale, new Vector3(1f, 0f, 0f), Timer / HideDuration2);
            yield return new WaitForEndOfFrame();
        }
        _transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
        yield return null;
    }

    public void MoveShowAnimation() {
        StartCoroutine("PlayMoveShowAnimation");
    }

    public void MoveHideAnimation() {
        StopCoroutine("PlayMoveShowAnimation");
        StartCoroutine("PlayMoveHideAnimation");
    }

    /// <summary>
    /// Snaps to MoveStartPos, then moves toward a point 5% nearer y = 0 than the stop: a stop y of
    /// 10 gives DeltaY -0.5 and a first target of 9.5. Unless isNoDelta is set, a 0.2 second settle
    /// then moves to the exact stop. z always stays the object's own.
    /// </summary>
    public IEnumerator PlayMoveShowAnimation() {
        transform.position = MoveStartPos.transform.position;
        float Timer = 0f;

        float DeltaY = MoveStopPos.transform.position.y * -0.05f;
        if(isNoDelta) DeltaY = 0f;
        Vector3 TargetStopPos = new Vector3(MoveStopPos.transform.position.x, MoveStopPos.transform.position.y + DeltaY, transform.position.z);

        while(Timer < MoveDuration2) {
            Timer += Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, TargetStopPos, Timer / MoveDuration2);
            yield return new WaitForEndOfFrame();
        }

        if(!isNoDelta){
            Timer = 0f;
            TargetStopPos = new Vector3(MoveStopPos.transform.position.x, MoveStopPos.transform.position.y, transform.position.z);
            while(Timer < 0.2f) {
                Timer += Time.deltaTime;
                transform.position = Vector3.Lerp(transform.position, TargetStopPos, Timer / 0.2f);
                yield return new WaitForEndOfFrame();
            }
        }
        yield return null;
    }

    /// <summary>
    /// Lerps back to MoveStartPos x and y over MoveDuration2, keeping z.
    /// </summary>
    public IEnumerator PlayMoveHideAnimation() {
        float Timer = 0f;
        while(Timer < MoveDuration2) {
            Timer += Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, new Vector3(MoveStartPos.transform.position.x, MoveStartPos.transform.position.y, transform.position.z), Timer / MoveDuration2);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// One-shot: runs the text move and scale, holds 0.3 seconds, then deactivates the object.
    /// </summary>
    public IEnumerator TextMoveScaleDeactivateAnimation(){
        yield return StartCoroutine("PlayTextMoveScaleAnimation");
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// Resets to TextStartPos at unit scale, then moves toward TextStopPos and grows toward 1.2
    /// with the same growing step. It stops as soon as the position matches, so the scale may stop
    /// short of 1.2.
    /// </summary>
    public IEnumerator PlayTextMoveScaleAnimation(){
        transform.position = TextStartPos.transform.position;
        transform.localScale = Vector3.one;
        float Timer = 0f;
        while(Timer < TextDuration){
            Timer += Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(TextStopPos.transform.position.x, TextStopPos.transform.position.y, transform.position.z), Timer / TextDuration);
            transform.localScale = Vector3.MoveTowards(transform.localScale, new Vector3(1.2f, 1.2f, 1.2f), Timer / TextDuration);
            if(transform.position == new Vector3(TextStopPos.transform.position.x, TextStopPos.transform.position.y, transform.position.z)){
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }
}
