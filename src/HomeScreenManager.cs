/*
 * Sets up the home screen each time its scene loads. Awake restores the saved skin choice once per
 * app run, shows the saved high score, and paints the tap ball with the current skin. Start shows
 * a banner ad unless the no-ads unlock is owned, and it shows an interstitial on every home visit
 * after the first. Escape shows an interstitial on the first press and quits on the second. The
 * skin panel is opened here, but the choice is committed by SkinManager, which calls back into
 * HideSkinPanel and AssignSkinToTapBall.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HomeScreenManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; SkinManager and NotificationManager reach the skin sprites and the panel
    /// methods through it.
    /// </summary>
    public static HomeScreenManager instance;
    public GameObject SkinPanelManager;

    /// <summary>
    /// Static, so it keeps its value across scene reloads: the saved skin is read only on the first
    /// Awake of the app run.
    /// </summary>
    public static bool isOnceDone;
    /// <summary>
    /// Static and false on the first Start, so the first home visit shows no interstitial and each
    /// later visit shows one.
    /// </summary>
    public static bool IsOnce;

    [Header("Game Score Parameters")]
    public static int HighScore;
    public Text HighScoreText;

    public Image TapBallImage;

    public Sprite DefaultSprite;
    public Sprite[] SkinSprite;

    public GameObject UnlockIndication;

    public GameObject NoAdsButton;

    /// <summary>
    /// Counts Escape presses: 1 shows an interstitial, 2 resets to 0 and quits.
    /// </summary>
    public int EscCount;

    private void Awake()
    {
        instance = this;
        if (!isOnceDone) {
            isOnceDone = true;
            SetLastSelectedSkin();
        }
        else {
        }
        SetHighScore();
        AssignSkinToTapBall();
    }

    public void ShowInterstitial_Ad () {
        AdManager.Instance.ShowInterstitialAd();
    }



    void Start()
    {
       
        if (!UnlockManager.isNoAdUnlocked)
        {
            AdManager.Instance.ShowBannerAd();
            if (IsOnce)
            {
                ShowInterstitial_Ad();
            }
            else
            {
                IsOnce = true;
            }
        }
    }

    public void ShowBannerAdOnStart()
    {
        Debug.Log("UnlockManager.isNoAdUnlocked " + UnlockManager.isNoAdUnlocked);

        if (!UnlockManager.isNoAdUnlocked)
        {
            AdManager.Instance.ShowBannerAd();
        }
    }

    private void Update()
    {
        // Escape is ignored while the skin panel is active.
        if (Input.GetKeyDown(KeyCode.Escape) && !SkinPanelManager.gameObject.activeSelf)
        {
            {
                EscCount++;
                if (EscCount == 1)
                {
                    ShowInterstitial_Ad();
                }
                else
                {
                    EscCount = 0;
                    Application.Quit();
                }
            }
        }
    }

    public void SetLastSelectedSkin () {

        if (PlayerPrefsManager.HasKey(PlayerPrefsManager.SELECTED_SKIN)) {
            GameManager.CurrentSkinIndex = PlayerPrefsManager.GetInt(PlayerPrefsManager.SELECTED_SKIN);
        }
        else {
        }
    }

    public void AssignSkinToTapBall () {

        // Index 0 uses DefaultSprite rather than SkinSprite[0]; any other index must be within
        // SkinSprite.
        if (GameManager.CurrentSkinIndex != 0) {
            TapBallImage.sprite = SkinSprite[GameManager.CurrentSkinIndex];
        }
        else {
            TapBallImage.sprite = DefaultSprite;
        }
    }

    public void SetHighScore () {
       
        // HighScore is static, so when no value is saved it keeps its current value, which is 0 on
        // first launch.
        if (PlayerPrefsManager.HasKey(PlayerPrefsManager.HIGHSCORE)) {
            HighScore = PlayerPrefsManager.GetInt(PlayerPrefsManager.HIGHSCORE);
        }

        HighScoreText.text = HighScore.ToString();
    }

    public void OnBallPlayButtonClick () {
        SoundManager.instance.PlayGamePlayButtonSound();
        GotoGamePlay();
    }


    public void GotoGamePlay () {
        SceneManager.LoadScene("Dunk Hit");
    }

    public void ShowUnlockedIndication () {
        UnlockIndication.SetActive(true);
    }

    public void HideUnlockedIndication () {
        UnlockIndication.SetActive(false);
    }

    public void OnSkinButtonClick () {
        // Opening the panel clears the pending-unlock flag and its indicator.
        UnlockManager.isSkinUnlocked = false;
        HideUnlockedIndication();
        SkinPanelManager.SetActive(true);
        SoundManager.instance.PlayUIButtonSound();
    }

    public void HideSkinPanel () {
        SkinPanelManager.SetActive(false);
    }

    private void OnDisable()
    {
        // The banner is hidden whenever this object is disabled, including when the scene is
        // unloaded for gameplay.
        AdManager.Instance.HideBannerAd();
    }
}
