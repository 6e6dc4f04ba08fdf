/*
 * Drives the hoop's visual feedback: it swings the cloth net by alternating a sideways external
 * acceleration, flashes every hoop part to black and back, and shakes either the hoop parent or
 * the main camera. OnEnable caches each part's material colour and the camera position, and those
 * cached values are the targets that the restore fade and the camera shake return to. Each effect
 * runs as a coroutine started by string name, so a new request can stop the running one by the
 * same name before restarting it. The hoop colliders are switched off on enable and are toggled
 * through EnableColliders and DisableColliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetPillerScript : MonoBehaviour {


    /// <summary>
    /// Rest position of the main camera, captured in OnEnable; the camera shake builds its offsets
    /// from it and snaps back to it at the end.
    /// </summary>
    public Vector3 RefCameraPos;

    [Header ("Color Objects")]
    public GameObject NetObj;
    public GameObject NetInsideObj;
    public GameObject RingJointObj;
    public GameObject PillerObj;
    public GameObject RingObj;
    public GameObject JointObj1;
    public GameObject JointObj2;
    public ParticleSystem BurnParticle;

    [Header("Shake Animation")]
    public GameObject ParentObj;
    public GameObject RefUpPos;
    public GameObject RefCenterPos;
    public GameObject RefDownPos;
    
    /// <summary>
    /// Material colours read in OnEnable; PlayNormalColorAnimation fades each part back toward
    /// these values.
    /// </summary>
    private Color NetObjColor;
    private Color NetInsideObjColor;
    private Color PillerObjColor;
    private Color RingObjColor;
    private Color RingJointObjColor;
    private Color JointObj1Color;
    private Color JointObj2Color;
    /// <summary>
    /// Both colour fades set this to 0.2 seconds when they start, so a value set beforehand does
    /// not change their length.
    /// </summary>
    public float ColorDuration;

    public Collider[] Colliders;
    public bool IsGoalEnable;

    [Header("AppraisalText")]
    public TextMesh AppraisalText;

    /// <summary>
    /// Reading Renderer.material gives each renderer its own material instance, so the colour flash
    /// only recolours this hoop.
    /// </summary>
    public void OnEnable () {
        DisableColliders();
        NetObjColor = NetObj.GetComponent<Renderer>().material.color;
        NetInsideObjColor = NetInsideObj.GetComponent<Renderer>().material.color;
        PillerObjColor = PillerObj.GetComponent<Renderer>().material.color;
        RingObjColor = RingObj.GetComponent<Renderer>().material.color;
        JointObj1Color = JointObj1.GetComponent<Renderer>().material.color;
        JointObj2Color = JointObj2.GetComponent<Renderer>().material.color;
        RingJointObjColor = RingJointObj.GetComponent<Renderer>().material.color;
        // Camera.main must exist when the hoop is enabled, because its position is read here.
        RefCameraPos = Camera.main.transform.position;
    }

    // Net Methods 
    public void SwingTheNet () {
        
        // Both swing entry points do nothing when the net is unassigned, and they run
        // StopSwingTheNet first so two swings never push the cloth at once.
        if (NetObj != null) {
            StopSwingTheNet();
            StartCoroutine ("PlaySwingTheNet" , NetObj);
        }
    }

    public void SwingTheNetWithDelay () {
        if (NetObj != null) {
            StopSwingTheNet();
            // The net is held stiff during the 0.2 second wait in PlaySwingTheNetWithDelay, which
            // sets the stiffness back to 0 before swinging.
            NetObj.GetComponent<Cloth>().bendingStiffness = 1;
            StartCoroutine("PlaySwingTheNetWithDelay" , NetObj);
        }
    }

    /// <summary>
    /// String-started coroutines can only be stopped by name, so these names must match the
    /// StartCoroutine calls. The X acceleration is zeroed so the net settles, and the stiffness of
    /// a stopped delay is released.
    /// </summary>
    public void StopSwingTheNet () {
        StopCoroutine ("PlaySwingTheNetWithDelay");
        StopCoroutine ("PlaySwingTheNet");
        NetObj.GetComponent<Cloth>().externalAcceleration = new Vector3(0f , 0f ,0f);
        NetObj.GetComponent<Cloth>().bendingStiffness = 0;
    }

    public IEnumerator PlaySwingTheNet (GameObject Obj) {
        float Value = 14;
        // Y and Z are read once at the start and kept, so only the sideways push changes.
        Vector3 Acceleration = Obj.GetComponent<Cloth>().externalAcceleration;
        // Fourteen cycles of +Value then -Value on X, 0.2 s each, with Value falling 14, 13, ...
        // 1, so the swing dies down over about 5.6 seconds.
        for (int i=0 ; i<14 ; i++) {
            Obj.GetComponent<Cloth>().externalAcceleration = new Vector3(Value , Acceleration.y , Acceleration.z);
            yield return new WaitForSeconds(0.2f);
            Obj.GetComponent<Cloth>().externalAcceleration = new Vector3(-Value , Acceleration.y , Acceleration.z);
            yield return new WaitForSeconds(0.2f);
            Value --;
        }
        yield return null;
    }

    public IEnumerator PlaySwingTheNetWithDelay (GameObject Obj) {
        yield return new WaitForSeconds(0.2f);
        NetObj.GetComponent<Cloth>().bendingStiffness = 0;
        yield return new WaitForEndOfFrame();
        float Value = 10;
        Vector3 Acceleration = Obj.GetComponent<Cloth>().externalAcceleration;
        // Same pattern with ten cycles from 10 down to 1: about 4 seconds of swing after the 0.2
        // second delay.
        for (int i=0 ; i<10 ; i++) {
            Obj.GetComponent<Cloth>().externalAcceleration = new Vector3(Value , Acceleration.y , Acceleration.z);
            yield return new WaitForSeconds(0.2f);
            Obj.GetComponent<Cloth>().externalAcceleration = new Vector3(-Value , Acceleration.y , Acceleration.z);
            yield return new WaitForSeconds(0.2f);
            Value --;
        }
        yield return null;
    }

    /// <summary>
    /// Starts three effects together: the colour flash, the burn particle and the camera shake.
    /// </summary>
    public void BlackColorAnimate () {
        // The particle is stopped before Play so a second score restarts the burst instead of
        // continuing the old one. Both colour coroutines are stopped first, so an older fade does
        // not write over the new flash.
        StopCoroutine ("PlayBackColorAnimation");
        StopCoroutine ("PlayNormalColorAnimation");
        StartCoroutine ("PlayBackColorAnimation");
        BurnParticle.Stop();
        BurnParticle.Play();
        // Stopping the shake first lets it restart from the beginning; PlayShakeAnimaton2 also
        // snaps the camera to its rest position before it moves.
        StopCoroutine("PlayShakeAnimaton2");
        StartCoroutine("PlayShakeAnimaton2");
    }

    /// <summary>
    /// Fades every hoop part to black in 0.2 seconds, holds for 0.4 seconds, then chains into the
    /// restore fade, so one flash lasts about 0.8 seconds.
    /// </summary>
    public IEnumerator PlayBackColorAnimation  () {
        float Timer = 0f;
        ColorDuration = 0.2f;

        while (Timer < ColorDuration) {
            Timer += Time.deltaTime;
            // Each step lerps from the current colour instead of a fixed start, which eases the
            // change. Timer is added before the lerp, so the last frame has t of at least 1, and
            // Lerp clamps t. With 0.05 s frames, t runs 0.25, 0.5, 0.75, 1.0 and the parts end on
            // exact black.
            NetObj.GetComponent<Renderer>().material.color = Color.Lerp(NetObj.GetComponent<Renderer>().material.color, Color.black , Timer / ColorDuration);
            NetInsideObj.GetComponent<Renderer>().material.color = Color.Lerp(NetInsideObj.GetComponent<Renderer>().material.color , Color.black , Timer / ColorDuration);
            PillerObj.GetComponent<Renderer>().material.color = Color.Lerp(PillerObj.GetComponent<Renderer>().material.color , Color.black , Timer / ColorDuration);
            RingObj.GetComponent<Renderer>().material.color = Color.Lerp(RingObj.GetComponent<Renderer>().material.color , Color.black , Timer / ColorDuration);
            JointObj1.GetComponent<Renderer>().material.color = Color.Lerp(JointObj1.GetComponent<Renderer>().material.color , Color.black , Timer / ColorDuration);
            JointObj2.GetComponent<Renderer>().material.color = Color.Lerp(JointObj2.GetComponent<Renderer>().material.color , Color.black , Timer / ColorDuration);
            RingJointObj.GetComponent<Renderer>().material.color = Color.Lerp(RingJointObj.GetComponent<Renderer>().material.color , Color.black , Timer / ColorDuration);
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.4f);
        // Started by name so that BlackColorAnimate can stop it if a new flash arrives during the
        // fade back.
        StartCoroutine ("PlayNormalColorAnimation");
        yield return null;
    }

    /// <summary>
    /// Same 0.2 second eased fade, aimed at the colours cached in OnEnable instead of black.
    /// </summary>
    public IEnumerator PlayNormalColorAnimation  () {
        float Timer = 0f;
        ColorDuration = 0.2f;

        while (Timer < ColorDuration) {
            Timer += Time.deltaTime;
            NetObj.GetComponent<Renderer>().material.color = Color.Lerp(NetObj.GetComponent<Renderer>().material.color, NetObjColor , Timer / ColorDuration);
            NetInsideObj.GetComponent<Renderer>().material.color = Color.Lerp(NetInsideObj.GetComponent<Renderer>().material.color , NetInsideObjColor , Timer / ColorDuration);
            PillerObj.GetComponent<Renderer>().material.color = Color.Lerp(PillerObj.GetComponent<Renderer>().material.color , PillerObjColor , Timer / ColorDuration);
            RingObj.GetComponent<Renderer>().material.color = Color.Lerp(RingObj.GetComponent<Renderer>().material.color , RingObjColor , Timer / ColorDuration);
            JointObj1.GetComponent<Renderer>().material.color = Color.Lerp(JointObj1.GetComponent<Renderer>().material.color , JointObj1Color , Timer / ColorDuration);
            JointObj2.GetComponent<Renderer>().material.color = Color.Lerp(JointObj2.GetComponent<Renderer>().material.color , JointObj2Color , Timer / ColorDuration);
            RingJointObj.GetComponent<Renderer>().material.color = Color.Lerp(RingJointObj.GetComponent<Renderer>().material.color , RingJointObjColor , Timer / ColorDuration);
            yield return new WaitForEndOfFrame();
        }

        yield return null;
    }

    /// <summary>
    /// Moves ParentObj up, down, up, down and then to the centre reference, with 0.07 s legs for
    /// the first pair and 0.09 s for the other three. Each leg ends exactly on its target, as in
    /// the colour fades.
    /// </summary>
    public IEnumerator PlayShakeAnimaton () {


        float Timer = 0f;
        float ShakeDuration = 0.07f;

        while (Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            ParentObj.transform.position = Vector3.Lerp(ParentObj.transform.position , RefUpPos.transform.position , Timer / ShakeDuration);
            yield return new WaitForEndOfFrame();
        }

        Timer = 0f;
        while (Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            ParentObj.transform.position = Vector3.Lerp(ParentObj.transform.position , RefDownPos.transform.position , Timer / ShakeDuration);
            yield return new WaitForEndOfFrame();
        }

        ShakeDuration = 0.09f;
        Timer = 0f;
        while (Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            ParentObj.transform.position = Vector3.Lerp(ParentObj.transform.position , RefUpPos.transform.position , Timer / ShakeDuration);
            yield return new WaitForEndOfFrame();
        }

        Timer = 0f;
        while (Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            ParentObj.transform.position = Vector3.Lerp(ParentObj.transform.position , RefDownPos.transform.position , Timer / ShakeDuration);
            yield return new WaitForEndOfFrame();
        }

        Timer = 0f;
        while (Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            ParentObj.transform.position = Vector3.Lerp(ParentObj.transform.position , RefCenterPos.transform.position , Timer / ShakeDuration);
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    /// <summary>
    /// Camera shake: up, down, up, down, then home, with 0.075 s legs for the first pair and 0.06 s
    /// for the last three, about 0.33 seconds in all.
    /// </summary>
    public IEnumerator PlayShakeAnimaton2 () {

        float Timer = 0f;
        float ShakeDuration = 0.075f;
        // Starting from the rest position stops a restarted shake from drifting the camera away
        // from RefCameraPos.
        Camera.main.transform.position = RefCameraPos;

        // Up goes 0.13 right and a random 0.05 to 0.1 up; down goes 0.03 left and a random 0.15 to
        // 0.2 down. Both are fixed for the length of this shake.
        Vector3 UpPos = RefCameraPos + new Vector3(0.13f , Random.Range(0.05f,0.1f) , 0);
        Vector3 DownPos = RefCameraPos + new Vector3(-0.03f , Random.Range(-0.15f,-0.2f) , 0);

        while (Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position , UpPos , Timer / ShakeDuration);
            yield return new WaitForEndOfFrame();
        }

        Timer = 0f;
        while (Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position , DownPos , Timer / ShakeDuration);
            yield return new WaitForEndOfFrame();
        }

        ShakeDuration = 0.06f;
        Timer = 0f;
        while (Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position , UpPos , Timer / ShakeDuration);
            yield return new WaitForEndOfFrame();
        }

        Timer = 0f;
        while (Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position , DownPos , Timer / ShakeDuration);
            yield return new WaitForEndOfFrame();
        }

        Timer = 0f;
        while (Timer < ShakeDuration) {
            Timer += Time.deltaTime;
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position , RefCameraPos , Timer / ShakeDuration);
            yield return new WaitForEndOfFrame();
        }

        // The final snap makes sure the camera ends exactly at rest, whatever the frame timing.
        Camera.main.transform.position = RefCameraPos;

        yield return null;
    }

    /// <summary>
    /// The text is set before the object is activated, so the message shows as soon as it appears.
    /// </summary>
    public void ShowAppraisalText (string Msg) {
        AppraisalText.text = Msg;
        AppraisalText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Switches every entry in Colliders; an empty array leaves nothing to change.
    /// </summary>
    public void EnableColliders () {
        for (int a=0; a <Colliders.Length ; a++) {
            Colliders[a].enabled = true;
        }
    }

    public void DisableColliders () {
        for (int a=0; a <Colliders.Length ; a++) {
            Colliders[a].enabled = false;
        }
    }
}
