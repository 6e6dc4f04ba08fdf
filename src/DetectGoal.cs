/*
 * Acts as one of two trigger zones on a pillar, upper or lower by flag, that together decide
 * whether a ball scored. Triggers are ignored until the pillar's NetPillerScript reports
 * IsGoalEnable, which the show animation turns on. Entering the upper zone sets
 * GameManager.UpTriggerFlag and starts the perfect timer; entering the lower zone then counts a
 * goal only if that flag is already set, otherwise the net just swings.
 */
using UnityEngine;

public class DetectGoal : MonoBehaviour {
    /// <summary>
    /// Set one of these per instance; if both are set, isUpTrigger wins.
    /// </summary>
    public bool isUpTrigger;
    public bool isDownTrigger;

    public GameObject PillerObj;

    void Start() {

    }

    void Update() {

    }

    public void OnTriggerEnter(Collider Obj) {
        if(PillerObj.GetComponent<NetPillerScript>().IsGoalEnable){
            if(isUpTrigger) {
                // Perfect
                GameManager.instance.UpTriggerFlag = true;
                GameManager.instance.StartPerfectTimer();
            } else if(isDownTrigger) {
                if(GameManager.instance.UpTriggerFlag){
                    // Goal
                    GameManager.instance.Goal(PillerObj);
                    if(GameManager.instance.isPowerMode){
                        PillerObj.GetComponent<NetPillerScript>().BlackColorAnimate();
                    }
                    // Closing IsGoalEnable right after the goal keeps another pass through the
                    // lower zone from scoring until something sets it true again, such as the
                    // pillar show animation.
                    PillerObj.GetComponent<NetPillerScript>().IsGoalEnable = false;
                    PillerObj.GetComponent<NetPillerScript>().SwingTheNet();
                }else{
                    // Only swing the net
                    PillerObj.GetComponent<NetPillerScript>().SwingTheNet();
                }
            }
        }
    }

    public void OnTriggerExit(Collider Obj) {
        if(isUpTrigger) {
        } else if(isDownTrigger) {
        }
    }

}
