/*
 * Fills the skin selection panel each time it is enabled. It links each SkinItemController to its
 * sprite, unlock flag and rule, marks the current skin, and shows the unlocked total as text and a
 * progress bar. The choice stays in SelectedSkin until the OK button copies it into
 * GameManager.CurrentSkinIndex, saves it, and has HomeScreenManager close the panel and repaint
 * the tap ball.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinManager : MonoBehaviour
{

    public static SkinManager instance;

    public int SelectedSkin;
    public Sprite[] SkinSpriteList;
    public SkinItemController[] SkinItem;
    public bool[] UnlockedSkinList;
    public string[] UnlockRulesList;

    public ScrollRect SkinScrollRect;
    public Text TotalUnlockedText;

    public Image ProgressBarImage;

    public GameObject UnlockRulesPopUp;

    public int UnlockedCount;

    private void Awake()
    {
        instance = this;
        // HomeScreenManager.instance must be set before this Awake runs, since the sprite array is
        // taken from it.
        SkinSpriteList = HomeScreenManager.instance.SkinSprite;
    }

    private void OnEnable()
    {
        // Arrays are reference types, so this shares UnlockManager's static array, and setting
        // entry 0 in AssignSkinValues also writes into it.
        UnlockedSkinList = UnlockManager.UnlockedSkinList;
        AssignSkinValues();
        CalculatedTotalUnlockedCount();
        // The scroll position is set 0.05 seconds later through Invoke rather than in this call.
        Invoke("SetScrollValue", 0.05f);
    }

    void SetScrollValue()
    {
        SkinScrollRect.verticalScrollbar.value = 1;
    }

    public void AssignSkinValues ()
    {

        // Skin 0 is always unlocked. UnlockedSkinList, SkinSpriteList and UnlockRulesList must
        // each be at least as long as SkinItem.
        UnlockedSkinList[0] = true;

        for (int a = 0; a < SkinItem.Length; a++)
        {
            SkinItem[a].SkinIndex = a;
            SkinItem[a].SkinImage.sprite = SkinSpriteList[a];
            SkinItem[a].IsUnlocked = UnlockedSkinList[a];
            SkinItem[a].RuleToUnlock = UnlockRulesList[a];

            if (GameManager.CurrentSkinIndex == a)
            {
                SkinItem[a].ShowSelectedImage();
                SelectedSkin = a;
            }
        }        
    }

    public void HideAllSelectedImage ()
    {
        for (int a=0; a< SkinItem.Length; a++)
        {
            SkinItem[a].HideSelectedImage();
        }
    }

    public void SkinOKButtonClick()
    {
        SoundManager.instance.PlayUIButtonSound();
        GameManager.CurrentSkinIndex = SelectedSkin;
        HomeScreenManager.instance.HideSkinPanel();
        HomeScreenManager.instance.AssignSkinToTapBall();
        PlayerPrefsManager.SetInt(PlayerPrefsManager.SELECTED_SKIN, SelectedSkin);
    }

    public void CalculatedTotalUnlockedCount  () {
        UnlockedCount = 0;
        for (int a=0 ; a< UnlockedSkinList.Length ; a++) {
            if (UnlockedSkinList[a]) {
                UnlockedCount++;
            }
        }
        // For example, 3 of 12 unlocked shows "3/12"; the count covers the whole flag array, not
        // only the cells.
        TotalUnlockedText.text = UnlockedCount + "/" + UnlockedSkinList.Length;

        SetProgressBarValue();
    }

    public void SetProgressBarValue() {
        // The float cast avoids integer division, so 3 / 12 gives a fill of 0.25 instead of 0.
        ProgressBarImage.fillAmount = (float)UnlockedCount / UnlockedSkinList.Length;
    }

    public void ShowUnlockRulesPopUp (int SkinIndex) {

        SoundManager.instance.PlayUIButtonSound();

        UnlockRulesPopUp.GetComponent<SkinUnlockRulePopUp>().SkinIndex = SkinIndex;

        UnlockRulesPopUp.SetActive(true);
    }

    public void HideUnlockRulesPopUp () {

  
            if (UnlockRulesPopUp.activeSelf)
            {
                UnlockRulesPopUp.GetComponent<AnimationScript>().HidePopUp();
            }

       
    }

}
