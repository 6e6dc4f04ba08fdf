/*
 * Fills the locked-skin popup. Setting SkinIndex shows that skin's sprite and unlock rule, a
 * progress bar built from UnlockManager's achieved and maximum values, and the unlock button for
 * that skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinUnlockRulePopUp : MonoBehaviour
{

    private int skinIndex;
    public Image SkinImage;
    public Text UnlockRuleText;
    public Text MinMaxText;
    public Image ProgressBarImage;
    public GameObject ProgressParent;
    public Button[] UnlockButton;

    public string RuleToUnlock = string.Empty;

    public int SkinIndex
    {
        get
        {            
            return skinIndex;
        }

        set
        {            
            skinIndex = value;
            SkinImage.sprite = SkinManager.instance.SkinSpriteList[value];                     
            RuleToUnlock = UnlockManager.UnlockRulesList[value];
            UnlockRuleText.text = RuleToUnlock;            
            
            AssignProgressBarValues(value);            
            ShowUnlockButtonOfSkin(value);

        }
    }

    public void AssignProgressBarValues (int Index) {

        // A maximum of 0 hides the progress bar, which also keeps the division below from dividing
        // by zero. For example, 7 of 20 shows "7/20" and a fill of 0.35.
        if (UnlockManager.Instance.MaxValue[Index] != 0)
        {
            int Achieved = UnlockManager.Instance.AchievedValue[Index];
            int Max = UnlockManager.Instance.MaxValue[Index];

            MinMaxText.text = Achieved + "/" + Max;
            ProgressBarImage.fillAmount = (float)Achieved / Max;
            ProgressParent.SetActive(true);
        }
        else
        {
            ProgressParent.SetActive(false);
        }

    }

    public void ShowUnlockButtonOfSkin (int Index) {
        // All buttons are hidden and then only the one at Index is shown, so UnlockButton needs an
        // entry for every skin index.
        for (int a=0 ; a< UnlockButton.Length; a++) {
            UnlockButton[a].gameObject.SetActive(false);
        }
        UnlockButton[Index].gameObject.SetActive(true);

    }

    private void OnEnable () {
    }

}
