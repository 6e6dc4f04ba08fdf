/*
 * Plays game audio through five AudioSource channels and keeps one stored sound on/off switch.
 * Awake publishes the component through the static instance and reads the stored switch into
 * IsSound. Start then mutes or unmutes every channel to match. OnSoundButtonClick flips the
 * switch, stores it as 0 or 1 and applies the mute state again. The play methods differ in how
 * they treat a busy channel: background and UI clips replace what is playing, while the FX and
 * extra channels drop a new clip until the current one ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened SoundManager; other code reaches the play methods
    /// through it.
    /// </summary>
    public static SoundManager instance;

    [Header("AudioSource")]
    public AudioSource BGAudioSource = null;
    public AudioSource FXAudioSource = null;
    public AudioSource UIAudioSource = null;
    public AudioSource ExtraAudioSource = null;
    public AudioSource ExtraAudioSource2 = null;//certain sounds car is not in action
   

    //bool for mini panels
    public bool IsSound;

    [Header("Background AudioClip")]
    public AudioClip GamePlayBGSoundClip; // Sound Name is By player , FXAudioSource

    [Header("Fx AudioClip")]
    public AudioClip PlayButtonSoundClip;


    [Header("Extra2 AudioClip bit special ")]
    public AudioClip GoalSoundClip;

    [Header("Extra AudioClip")]
    public AudioClip ButtonSoundClip;
    public AudioClip NotificationSoundClip;
    public AudioClip FlameSoundClip;
    public AudioClip TapSoundClip;
    public AudioClip SkinSelectSoundClip;




    #region unity calls

    void Awake()
    {
        instance = this;
        // Must run before Start, because SetVolumeSettings there reads IsSound.
        getSoundPlayerPrefs();
    }
    // Start is called before the first frame update
    void Start()
    {
        SetVolumeSettings();
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    #region player pref
    private void getSoundPlayerPrefs()
    {
        // A missing key means nothing has been stored yet, so sound defaults to on; any stored
        // value other than 0 also counts as on.
        if (PlayerPrefs.HasKey(PlayerPrefsManager.IS_SOUND))
        {
            if (PlayerPrefs.GetInt(PlayerPrefsManager.IS_SOUND) == 0)
            {
                IsSound = false;
            }
            else
            {
                IsSound = true;
            }
        }
        else
        {
            IsSound = true;
        }
    }
    #endregion

    #region on button click
    ///this method called for on button click from setting panel
    private void SetVolumeSettings()
    {

        // Muting leaves clips running silently, so turning sound back on lets whatever is current
        // be heard again without replaying it.
        if (IsSound)
        {
            BGAudioSource.mute = false;
            FXAudioSource.mute = false;
            UIAudioSource.mute = false;
            ExtraAudioSource.mute = false;
            ExtraAudioSource2.mute = false;
        }
        else
        {
            BGAudioSource.mute = true;
            FXAudioSource.mute = true;
            UIAudioSource.mute = true;
            ExtraAudioSource.mute = true;
            ExtraAudioSource2.mute = true;
        }
    }

    public void OnSoundButtonClick()
    {
        if (IsSound)
        {
            IsSound = false;
            // The stored 0 or 1 is what getSoundPlayerPrefs reads on the next Awake.
            PlayerPrefs.SetInt(PlayerPrefsManager.IS_SOUND, 0);
        }
        else
        {
            IsSound = true;
            PlayerPrefs.SetInt(PlayerPrefsManager.IS_SOUND, 1);
        }

        // Applies the new switch to all five channels straight away.
        SetVolumeSettings();

    }

    #endregion

    #region Play 3 types of Audio clips 

    public void PlayBGSound(AudioClip SoundClip)
    {
        BGAudioSource.clip = SoundClip;
        BGAudioSource.Play();
    }

    public void PlayFxSound(AudioClip SoundClip)
    {
        // A clip requested while FX is still playing is dropped, not queued.
        if (!FXAudioSource.isPlaying)
        {
            FXAudioSource.clip = SoundClip;
            FXAudioSource.Play();
        }


    }

    public void PlayUISound(AudioClip SoundClip)
    {
        // The UI channel always switches to the newest clip and cuts off any clip still playing.
        if (UIAudioSource.isPlaying)
        {
            UIAudioSource.Stop();
        }
        UIAudioSource.clip = SoundClip;
        UIAudioSource.Play();
    }

    public void PlayExtraSound(AudioClip SoundClip)
    {
        if (!ExtraAudioSource.isPlaying)
        {
            ExtraAudioSource.clip = SoundClip;
            ExtraAudioSource.Play();
        }
    }
    public void PlayExtra2Sound(AudioClip SoundClip)
    {
        if (!ExtraAudioSource.isPlaying)
        {
            ExtraAudioSource.clip = SoundClip;
            ExtraAudioSource.Play();
        }

    }
    public void PlayExtra2SoundWithForce(AudioClip SoundClip)
    {
        if (!ExtraAudioSource2.isPlaying)
        {
            ExtraAudioSource2.Stop();
        }
        // The clip is always replaced and started from the beginning, whatever the channel was
        // doing.
        ExtraAudioSource2.clip = SoundClip;
        ExtraAudioSource2.Play();


    }

    #endregion

    #region specific sounds

    public void PlayBasketSound()
    {
        PlayFxSound(GoalSoundClip);
    }

    public IEnumerator BasketSoundPlay()
    {
        float delay = GoalSoundClip.length;

        // Waits half the goal clip's length before replaying it; for a 1.2 s clip that is 0.6 s.
        yield return new WaitForSeconds(delay * 0.5f);
        // The stop is needed because PlayFxSound ignores the request while FX is still playing.
        FXAudioSource.Stop();
        PlayFxSound(GoalSoundClip);
        yield return null;
    }

    public void PlayFlameSound()
    {
        PlayExtraSound(FlameSoundClip);
    }

    public void PlayUIButtonSound()
    {
        PlayUISound(ButtonSoundClip);
    }

    public void PlayGamePlayButtonSound()
    {
        PlayUISound(PlayButtonSoundClip);
    }

    public void PlayNotificationSound()
    {
        PlayExtraSound(NotificationSoundClip);
    }

    public void PlayTapSound()
    {
        PlayExtra2SoundWithForce(TapSoundClip);
    }

    public void PlaySkinSelectSound()
    {
        PlayUISound(SkinSelectSoundClip);
    }

    #endregion
}
