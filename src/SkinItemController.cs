/*
 * One cell in the skin grid. It shows its skin, dims it when locked and, on click, either marks
 * itself as the pending choice or asks SkinManager for the unlock rules popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinItemController : MonoBehaviour
{

    public Image SkinImage;
    public GameObject SelectedImage;

    public int SkinIndex;

    public string RuleToUnlock;

    private bool isUnlocked;

    public bool IsUnlocked
    {
        get
        {
            return isUnlocked;
        }
        set
        {
            isUnlocked = value;
            // Locked skins are drawn at 30% opacity.
            if (value)
            {
                SkinImage.color = new Color(1, 1, 1, 1);
            }
            else
            {                
                SkinImage.color = new Color(1, 1, 1, 0.3f);
            }
        }
    }

    public void OnSkinClicked()
    {
        if (IsUnlocked)
        {
            ShowSelectedImage();
            // This only records the choice; SkinManager.SkinOKButtonClick commits it and saves it.
            SkinManager.instance.SelectedSkin = SkinIndex;
            SoundManager.instance.PlaySkinSelectSound();
        }
        else
        {
            SkinManager.instance.ShowUnlockRulesPopUp(SkinIndex);
        }
    }

    public void ShowSelectedImage()
    {
        // Every cell is cleared first, so only one selection mark shows.
        SkinManager.instance.HideAllSelectedImage();
        SelectedImage.SetActive(true);        
    }

    public void HideSelectedImage()
    {
        SelectedImage.SetActive(false);
    }

}
