/*
 * Runs the settings panel: it opens and closes it through AnimationScript and toggles vibration
 * and sound. Vibration state is kept in three places that the IsVibrate setter holds in step: the
 * private field, the static isVibrateOn that other scripts can read, and the button sprite. It is
 * loaded from PlayerPrefs on enable and written back on each toggle. Sound state lives in
 * SoundManager and is only mirrored here in the button sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour
{

    public static SettingManager Instance;
    /// <summary>
    /// Static copy of the vibration setting, readable without an instance.
    /// </summary>
    public static bool isVibrateOn;

    public Button VibrateButton;
    public Sprite VibrateOnSprite;
    public Sprite VibrateOffSprite;

    public Button SoundButton;
    public Sprite SoundOnButtonSprite;
    public Sprite SoundOffButtonSprite;

    public GameObject SettingPanel;

    /// <summary>
    /// Tracks whether the panel is showing, so the same button alternates between the open and
    /// close animations.
    /// </summary>
    public bool isSettingOpen;

    private bool isVibrate;

    private void Awake()
    {
        Instance = this;
    }

    public bool IsVibrate
    {
        get
        {
            return isVibrate;
        }
        set
        {
            isVibrate = value;
            isVibrateOn = value;
            SetVibrateValue(value);
        }
    }

    public void SetVibrateValue(bool value)
    {
        if (value)
        {
            VibrateButton.GetComponent<Image>().sprite = VibrateOnSprite;
        }
        else
        {
            VibrateButton.GetComponent<Image>().sprite = VibrateOffSprite;
        }
    }


    public void OnSettingButtonClick()
    {
        SoundManager.instance.PlayUIButtonSound();

        if (isSettingOpen)
        {
            SettingPanel.GetComponent<AnimationScript>().SettingPanelOffAnimation();
            isSettingOpen = false;
        }
        else
        {
            SettingPanel.GetComponent<AnimationScript>().SettingPanelOnAnimation();
            isSettingOpen = true;
        }
    }

    public void CloseSettingPanel()
    {
        if (isSettingOpen)
        {
            SettingPanel.GetComponent<AnimationScript>().SettingPanelOffAnimation();
            isSettingOpen = false;
        }
        
    }

    public void OnVibrateButtonClick()
    {
        SoundManager.instance.PlayUIButtonSound();

        // The toggle reads the static copy, which the setter keeps equal to isVibrate; the saved
        // value is 1 for on and 0 for off.
        if (isVibrateOn)
        {
            IsVibrate = false;
            PlayerPrefsManager.SetInt(PlayerPrefsManager.VIBRATE, 0);
        }
        else
        {
            IsVibrate = true;
            PlayerPrefsManager.SetInt(PlayerPrefsManager.VIBRATE, 1);
        }
    }



    public void OnSoundButtonClick()
    {
        SoundManager.instance.OnSoundButtonClick();
        // The sprite is set after SoundManager toggles, so it shows the new state.
        setSoundButtonSprite();
        SoundManager.instance.PlayUIButtonSound();

    }

    public void setSoundButtonSprite() {
        if (SoundManager.instance.IsSound)
        {
            SoundButton.image.sprite = SoundOnButtonSprite;
        }
        else
        {
            SoundButton.image.sprite = SoundOffButtonSprite;
        }
    }

    private void OnEnable()
    {
        // With no saved value, vibration defaults to on; any saved value other than 0 also counts
        // as on.
        if (PlayerPrefsManager.HasKey(PlayerPrefsManager.VIBRATE))
        {
            if (PlayerPrefsManager.GetInt(PlayerPrefsManager.VIBRATE) == 0)
            {
                IsVibrate = false;
            }
            else
            {
                IsVibrate = true;
            }
        }
        else
        {
            IsVibrate = true;
        }
    }

    void Start()
    {
        setSoundButtonSprite();
    }


}
