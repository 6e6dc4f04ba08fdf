/*
 * Shows a skin-unlocked notice. It plays a sound, sets the skin sprite, slides the panel in
 * through AnimationScript, waits one second and then slides it out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotificationManager : MonoBehaviour {

    public Image SkinImage;

    public static NotificationManager Instance;
    private int skinIndex;

    private void Awake () {
        Instance = this;
    }

    public int SkinIndex
    {
        get
        {
            return skinIndex;
        }
        set
        {
            skinIndex = value;
            // A destroyed HomeScreenManager compares equal to null under Unity's object equality,
            // so outside the home scene the sprite comes from GameManager's Skin array. The index
            // must be valid in whichever array is used.
            if (HomeScreenManager.instance != null)
            {
                SkinImage.sprite = HomeScreenManager.instance.SkinSprite[value];
            }
            else
            {
                SkinImage.sprite = GameManager.instance.Skin[value];
            }
        }
    }


    public void ShowUnlockNotification(int Index) {
        SoundManager.instance.PlayNotificationSound();
        StartCoroutine("ShowNotification" , Index);      
    }

    public IEnumerator ShowNotification (int Index) {

        SkinIndex = Index;
        yield return StartCoroutine(GetComponent<AnimationScript>().PlayMoveShowAnimation());

        yield return new WaitForSeconds(1);
        
        GetComponent<AnimationScript>().MoveHideAnimation();
        yield return null;
    }

}
