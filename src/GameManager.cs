/*
 * Runs one round of a tap-to-bounce basketball game. Start raises gravity to 3.5 times its
 * captured value and launches the ball. Each tap sets a fixed velocity toward the side whose goal
 * pillar is showing, and FixedUpdate wraps the ball across the horizontal limits and scales its
 * shadow. Goal stops the perfect timer, which grows or resets the perfect streak and so the points
 * per goal (1, 2, 4 or 8); it then adds those points, flips the side and restarts a countdown that
 * gets shorter as the score rises. When the countdown ends, OnTimeOut either offers one second
 * chance or ends the game and loads the Home scene, while lifetime counters held in static fields
 * are saved through PlayerPrefsManager and unlock ball skins at fixed thresholds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// setBallPosition uses the left and right limits as wrap-around edges, and LateUpdate accepts
    /// a tap only while the ball is below the top limit.
    /// </summary>
    public GameObject BallLeftLimit, BallRightLimit,BallTopLimit;
    [Header("Particles")]
    public GameObject ParticalParent;
    /// <summary>
    /// SetParticleSet replaces these three references with the current skin's entries, and the Show
    /// methods switch on exactly one of the three.
    /// </summary>
    public ParticleSystem FireParticle, DarkSmokeParticle,LightSmokeParticle;

    [Header("For Shadow")]
    public GameObject BallObj,ShadowObj;

    /// <summary>
    /// This class only ever clears this flag, doing so on each tap, goal and second-chance prompt.
    /// </summary>
    [Header("ToDetectGoal")]
    public bool UpTriggerFlag;

    /// <summary>
    /// Backing value for GoalScore; assign through the property so the side flip, timer length and
    /// score text follow.
    /// </summary>
    private int goalScore;
    /// <summary>
    /// Points the next goal adds: 1 with no streak, then 2, 4 and 8 as PerfectCount reaches 1, 2
    /// and 3 or more.
    /// </summary>
    int countIcrValue;
    /// <summary>
    /// Current run of consecutive perfect goals; the PerfectCount setter derives the multiplier,
    /// effects and texts from it.
    /// </summary>
    private int perfectCount;

    /// <summary>
    /// Index 0 of each side's pillar array is the default pillar, and the other entries are random
    /// alternatives. Awake walks both arrays with LeftPiller.Length, so RightPiller must have at
    /// least as many entries.
    /// </summary>
    [Header("GoalPillers")]
    public GameObject[] LeftPiller;
    public GameObject[] RightPiller;
    /// <summary>
    /// The pillar that received the last goal, set by Goal before the streak is updated because the
    /// PerfectCount setter and SetAppraisalText read its NetPillerScript.
    /// </summary>
    public GameObject CurrentGoalPiller;
    public GameObject CurrentPiller;

    /// <summary>
    /// isGameOn gates tapping and the perfect timer, isGamePause freezes both and the countdown,
    /// and isGameOver makes Goal ignore further goals.
    /// </summary>
    [Header("Game Control")]
    public bool isGameOver = false;
    public bool isGameOn = false;
    public bool isGamePause = false;
    public bool is2ndChance = false,isPowerMode=false;
    public bool isHighScore;
    /// <summary>
    /// These counters cycle 0, 1, 2 and decide when a side shows a random pillar; see CurrenSide
    /// for the full trace.
    /// </summary>
    public int RightPillerCount = 1, LeftPillerCount = 0;
    public bool isStartPerfectTimer = false;
    /// <summary>
    /// Seconds since StartPerfectTimer; only Update advances it, and only while the game is on and
    /// not paused.
    /// </summary>
    public float PerfectTimer = 0.0f;
    /// <summary>
    /// Gravity read in Awake before Start scales it, and restored in OnDisable, so a reloaded scene
    /// does not multiply an already scaled value.
    /// </summary>
    public static Vector3 GravityValue;
    public GameObject[] Net;

    [Header("Score UI Texts")]
    public Text IncreamentValueText;
    public Text PerfectCountText;
    public Text GoalScoreText,HighScoreText;
    public GameObject RefTextStopPos;
    public GameObject GoalScoreScaleParent;
    public Text AppraisalTextForAll;

    /// <summary>
    /// CurrentSkinIndex indexes Skin, DarkSkin, all three particle lists and BGTintColor, so each
    /// of those arrays needs an entry at that index.
    /// </summary>
    [Header("Game Values")]
    public static int CurrentSkinIndex = 0;
    public int GoalCountOfGame;
    /// <summary>
    /// These lifetime counters are static, so they survive scene loads; each Save method writes one
    /// of them under its own PlayerPrefsManager key.
    /// </summary>
    public static int TotalGoalCount, HighestPerfectCount, TotalPerfectCount, TotalGameCount, GoalAtZeroCount,TotalTapCount;

    [Header("Skins/Particles Effect")]
    public Sprite[] Skin;
    public Sprite[] DarkSkin;
    public ParticleSystem[] SkinPowerParticleList;
    public ParticleSystem[] SkinDarkSmokeParticleList;
    public ParticleSystem[] LightSmokeParticleList;
    public Color[] BGTintColor;
    /// <summary>
    /// The countdown fills TimerImage from 1 down to 0 and switches it from StartColor to
    /// AlertColor halfway through.
    /// </summary>
    [Header("Timer Bar")]
    public Image TimerImage;
    public GameObject TimerBarParent;
    public Color StartColor;
    public Color AlertColor;
    public Text TimeOverText;
    /// <summary>
    /// GameTimer counts up inside StartTimer. TimerDuration starts at 5 seconds and is lowered by
    /// SetTimerDuration as the score grows.
    /// </summary>
    public float GameTimer = 0.0f;
    float TimerDuration = 5.0f;

    /// <summary>
    /// PlayBGColorAnimation tints the background material and then fades it back to
    /// BGOriginalColor. TargetBGColor is the current skin's tint used in power mode.
    /// </summary>
    [Header("BG Images Effect")]
    public Image BGImage;
    public Color BGOriginalColor;
    public Color TargetBGColor;

    public GameObject SecondChanceButton;
    public Image SecondChanceBallImage,SecondChanceFrame;
    [Header("Pause/Play")]
    public Button PauseButton;
    public Sprite PauseSprite,PlaySprite;
    public GameObject PauseScreen;
    public Button PlayPauseButton,HomeButton;

    /// <summary>
    /// Streaks 1 to 8 use entries 0 to 7 in order, and longer streaks draw a random entry from
    /// index 3 to the end.
    /// </summary>
    public string[] AppriciationMsgs;

    /// <summary>
    /// At game over the time-out text and the score group are moved toward these reference objects'
    /// positions.
    /// </summary>
    [Header("GameOver Objects")]
    public GameObject RefTimeOutTextPos;
    public GameObject RefScoreScalablePos;
    public Text BestScoreText;

    /// <summary>
    /// The side of the court whose pillar is currently shown; taps push the ball toward it.
    /// </summary>
    public enum Side
    {
        LeftSide,
        RightSide
    }
    Side currentSide;
    public int CountIcrValue
    {
        get { return countIcrValue; }
        set { countIcrValue = value; }
    }
    /// <summary>
    /// Setting the streak drives everything tied to it. For example, three perfect goals in a row
    /// add 2, 4 and then 8 points, and the third enters power mode with fire; a non-perfect goal
    /// sets 0, so it adds 1 point and schedules power mode off. Every assignment, zero included,
    /// refreshes the increment text and replays the score pop.
    /// </summary>
    public int PerfectCount
    {
        get { return perfectCount; }
        set
        {
            perfectCount = value;
            // A broken streak fades the background from the power tint only if power mode was on.
            // TurnPowerOff runs 0.2 s later, so isPowerMode is still true for the rest of this
            // call.
            if (value == 0)
            {
                if (isPowerMode)
                {
                    StartCoroutine("PlayBGColorAnimation", TargetBGColor);
                }
                Invoke("TurnPowerOff", 0.2f);
                CountIcrValue = 1;
                ShowLightSmokeParticle();
                PerfectCountText.text = string.Empty;
            }
            else if (value == 1)
            {
                CountIcrValue = 2;
                ShowLightSmokeParticle();
            }
            else if (value == 2)
            {
                CountIcrValue = 4;
                ShowDarkSmokeParticle();
            }
            else if(value ==3)
            {
                CountIcrValue = 8;
                isPowerMode = true;
                Vibrate();
                ShowFireParticle();
            }
            else
            {
                // A streak past 3 normally arrives with power mode already on and only vibrates.
                // Power mode is re-entered here when it was switched off without resetting the
                // streak, as TimeOutOption1 does.
                if (!isPowerMode)
                {
                    CountIcrValue = 8;
                    isPowerMode = true;
                    ShowFireParticle();
                }
                Vibrate();
            }

            if (value != 0)
            {
                PerfectCountText.text = "PERFECT X" + value.ToString();

                SetAppraisalText();

                // StopCoroutine by name stops every running copy started by that name, so only the
                // newest background tint is driving the material.
                StopCoroutine("PlayBGColorAnimation");
                if (!isPowerMode)
                {
                    StartCoroutine("PlayBGColorAnimation", Color.white);
                    // Without power mode, a perfect goal also plays the first child particle of
                    // the scored pillar's burn effect.
                    CurrentGoalPiller.GetComponent<NetPillerScript>().BurnParticle.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                }
                else
                {
                    StartCoroutine("PlayBGColorAnimation", TargetBGColor);
                }
                // Both checks read the current streak, so their skins need 10 and 30 perfect goals
                // in a single run.
                CheckForUnlock5();
                CheckForUnlock12();
                if (value > HighestPerfectCount)
                {
                    HighestPerfectCount = value;
                    SaveHighestPerfectCount();
                }
            }
            else
            {
                PerfectCountText.text = string.Empty;
            }
            // The shown increment is the multiplier for the next goal, because Goal adds
            // CountIcrValue only after this setter has updated it.
            IncreamentValueText.text = "+" + CountIcrValue;
            StartCoroutine("PlayGoalScoreAnimation");
        }
    }
    /// <summary>
    /// Only the PerfectCount setter calls this, and only for a non-zero streak. It copies the
    /// scored pillar's appraisal-text start and stop positions into the shared text, then shows a
    /// message with the multiplier, for example "…!\n+4" at a streak of 2.
    /// </summary>
    public void SetAppraisalText()
    {
        if (perfectCount == 1)
        {
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStartPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStartPos;
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStopPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStopPos;
            AppraisalTextForAll.text = AppriciationMsgs[0] + "!" + "\n+" + CountIcrValue;
            AppraisalTextForAll.gameObject.SetActive(true);
        }
        else if (perfectCount == 2)
        {
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStartPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStartPos;
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStopPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStopPos;
            AppraisalTextForAll.text = AppriciationMsgs[1] + "!" + "\n+" + CountIcrValue;
            AppraisalTextForAll.gameObject.SetActive(true);
        }
        else if (perfectCount == 3)
        {
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStartPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStartPos;
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStopPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStopPos;
            AppraisalTextForAll.text = AppriciationMsgs[2] + "!" + "\n+" + CountIcrValue;
            AppraisalTextForAll.gameObject.SetActive(true);
        }
        else if (perfectCount == 4)
        {
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStartPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStartPos;
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStopPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStopPos;
            AppraisalTextForAll.text = AppriciationMsgs[3] + "!" + "\n+" + CountIcrValue;
            AppraisalTextForAll.gameObject.SetActive(true);
        }
        else if (perfectCount == 5)
        {
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStartPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStartPos;
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStopPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStopPos;
            AppraisalTextForAll.text = AppriciationMsgs[4] + "!" + "\n+" + CountIcrValue;
            AppraisalTextForAll.gameObject.SetActive(true);
        }
        else if (perfectCount == 6)
        {
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStartPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStartPos;
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStopPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStopPos;
            AppraisalTextForAll.text = AppriciationMsgs[5] + "!" + "\n+" + CountIcrValue;
            AppraisalTextForAll.gameObject.SetActive(true);
        }
        else if (perfectCount == 7)
        {
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStartPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStartPos;
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStopPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStopPos;
            AppraisalTextForAll.text = AppriciationMsgs[6] + "!" + "\n+" + CountIcrValue;
            AppraisalTextForAll.gameObject.SetActive(true);
        }
        else if (perfectCount == 8)
        {
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStartPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStartPos;
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStopPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStopPos;
            AppraisalTextForAll.text = AppriciationMsgs[7] + "!" + "\n+" + CountIcrValue;
            AppraisalTextForAll.gameObject.SetActive(true);
        }
        else
        {
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStartPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStartPos;
            AppraisalTextForAll.GetComponent<AnimationScript>().TextStopPos = CurrentGoalPiller.GetComponent<NetPillerScript>().AppraisalText.GetComponent<AnimationScript>().TextStopPos;
            // Random.Range with integer bounds excludes the upper bound, so this picks from index
            // 3 to Length - 1.
            AppraisalTextForAll.text = AppriciationMsgs[UnityEngine.Random.Range(3,AppriciationMsgs.Length)] + "!" + "\n+" + CountIcrValue;
            AppraisalTextForAll.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Runs directly or through a 0.2 s Invoke from the PerfectCount setter; it only clears the
    /// flag and leaves the skin and particles unchanged.
    /// </summary>
    public void TurnPowerOff()
    {
        isPowerMode = false;
    }
    /// <summary>
    /// A non-zero assignment flips the side and resets the timer length through OnGoalScore. Zero
    /// only updates the text.
    /// </summary>
    public int GoalScore
    {
        get { return goalScore; }
        set
        {
            goalScore = value;
            OnGoalScore(value);
        }
    }
    /// <summary>
    /// Setting a side hides the old pillar and shows one on the new side, and it advances the
    /// opposite side's counter modulo 3. From the starting values (right 1, left 0) the picks run:
    /// right random, left random, right 0, left 0, right 0, left 0, then right random again. So
    /// each side shows a random pillar on one visit in three, drawn from index 1 upward, which
    /// needs arrays of more than one entry.
    /// </summary>
    public Side CurrenSide
    {
        get { return currentSide; }
        set
        {
            currentSide = value;
            int Count = 0;
            if (value == Side.RightSide)
            {

                if (CurrentPiller != null)
                {
                    CurrentPiller.GetComponent<AnimationScript>().HidePiller();
                }
                if (RightPillerCount == 1)
                {
                    Count = UnityEngine.Random.Range(1, RightPiller.Length);
                }
                else
                {
                    Count = 0;
                }

                RightPiller[Count].GetComponent<AnimationScript>().ShowPiller();
                CurrentPiller = RightPiller[Count];

                LeftPillerCount++;
                if (LeftPillerCount == 3)
                {
                    LeftPillerCount = 0;
                }
            }
            else
            {
                if (CurrentPiller != null)
                {
                    CurrentPiller.GetComponent<AnimationScript>().HidePiller();
                }
                if (LeftPillerCount == 1)
                {
                    Count = UnityEngine.Random.Range(1, LeftPiller.Length);
                }
                else
                {
                    Count = 0;
                }

                LeftPiller[Count].GetComponent<AnimationScript>().ShowPiller();
                CurrentPiller = LeftPiller[Count];

                RightPillerCount++;
                if (RightPillerCount == 3)
                {
                    RightPillerCount = 0;
                }
            }
        }
    }
    /// <summary>
    /// Stores gravity before Start scales it, places every pillar at its start position and
    /// publishes this object as instance.
    /// </summary>
    private void Awake()
    {
        GravityValue= Physics.gravity;

        for (int i = 0; i < LeftPiller.Length; i++)
        {
            LeftPiller[i].transform.position = LeftPiller[i].GetComponent<AnimationScript>().PillerStartPos.transform.position;
            RightPiller[i].transform.position = RightPiller[i].GetComponent<AnimationScript>().PillerStartPos.transform.position;
        }
        instance = this;
    }
    /// <summary>
    /// Runs each time the manager is enabled and counts that as one game played, which can unlock
    /// skins 2 and 14 straight away. It also resets the timer bar and background tint and applies
    /// the selected skin's sprite, particles and tint. Ads are requested only when ad removal is
    /// not unlocked.
    /// </summary>
    private void OnEnable()
    {
        TotalGameCount++;
        SaveTotalGameCount();
        CheckForUnlock2();
        CheckForUnlock14();
        SaveCurrentPlayedSkin();
        TimerImage.color = StartColor;
        TimerImage.fillAmount = 1;
        // The background material keeps whatever tint PlayBGColorAnimation last wrote, so it is
        // reset to the original color here.
        BGImage.GetComponent<Image>().material.color = BGOriginalColor;
        SetBallNormalSkin();
        SetParticleSet();
        SetBGTintColor();
        if (!UnlockManager.isNoAdUnlocked)
        {
            AdManager.Instance.RequestAd();
            AdManager.Instance.RequestRewardedVideo();
        }
    }
    /// <summary>
    /// Puts back the gravity captured in Awake, undoing the 3.5x scaling from ApplyCustomGravity.
    /// </summary>
    private void OnDisable()
    {
        Physics.gravity = GravityValue;
    }
    // Use this for initialization
    void Start()
    {
        // Order matters: gravity is scaled first, then setting RightSide shows the first pillar,
        // the multiplier starts at 1 and the ball is launched half a second later.
        ApplyCustomGravity();
        CurrenSide = Side.RightSide;
        CountIcrValue = 1;
        StartCoroutine("InitializeGame");
    }
    /// <summary>
    /// After 0.5 s the game turns on and the ball gets physics with an upward velocity of 16.
    /// TapControl later sets velocity directly in the same way.
    /// </summary>
    public IEnumerator InitializeGame()
    {
        yield return new WaitForSeconds(0.5f);
        isGameOn = true;

        BallObj.GetComponent<Rigidbody>().isKinematic = false;
        BallObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 16.0f, 0.0f);
        yield return null;
    }
    // Update is called once per frame
    void Update()
    {
        // The perfect timer runs only between StartPerfectTimer and StopPerfectTimer and stands
        // still while paused. Escape loads Home at any time, even mid-game.
        if (isGameOn && !isGamePause)
        {
            if (isStartPerfectTimer)
            {
                PerfectTimer += Time.deltaTime;
            }
        }
        ApplyBallPhysicsMotion();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Home");
        }
    }
    /// <summary>
    /// Resets and starts the window that StopPerfectTimer measures to judge whether a goal was
    /// perfect.
    /// </summary>
    public void StartPerfectTimer()
    {
        PerfectTimer = 0.0f;
        isStartPerfectTimer = true;
    }
    /// <summary>
    /// A goal 0.15 s or less after StartPerfectTimer counts as perfect. For example, 0.12 s extends
    /// the streak and the lifetime perfect total, while 0.2 s resets the streak to 0 and so the
    /// multiplier to 1.
    /// </summary>
    public void StopPerfectTimer()
    {
        isStartPerfectTimer = false;
        Debug.Log("PerfectTimer :" + PerfectTimer);
       
        if (PerfectTimer <= 0.15f)
        {
            PerfectCount++;
            TotalPerfectCount++;
            SaveTotalPerfectCount();
            CheckForUnlock6();
        }
        else
        {
            PerfectCount = 0;
        } 
    }
    /// <summary>
    /// Input is read only while the game is on and not paused. A mouse press with the ball at or
    /// above the top limit does not move the ball but unlocks skin 15.
    /// </summary>
    private void LateUpdate()
    {
        if (isGameOn && !isGamePause)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (BallObj.transform.position.y < BallTopLimit.transform.position.y)
                {
                    TotalTapCount++;
                    SaveTotalTapCount();
                    SoundManager.instance.PlayTapSound();
                    TapControl();
                    CheckForUnlock13();
                }
                else
                {
                    CheckForUnlock15();
                }
            }
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // TapControl sets an absolute velocity, so calling it more than once in a frame
                // leaves the same velocity as one call.
                if (BallObj.transform.position.y < BallTopLimit.transform.position.y)
                {
                    TapControl();
                    TotalTapCount++;
                    SaveTotalTapCount();
                    SoundManager.instance.PlayTapSound();
                    TapControl();
                    CheckForUnlock13();
                }
            }
        }
        ParticalParent.transform.position = BallObj.transform.position;
    }
    void ApplyCustomGravity()
    {
        // With Unity's default gravity of (0, -9.81, 0) this gives about (0, -34.3, 0), and it
        // scales whatever was captured in Awake.
        Physics.gravity = GravityValue*3.5f;
    }
    void ApplyBallPhysicsMotion()
    {
        // Spins the ball about z by -4 degrees per frame for each unit of horizontal speed, for
        // example -13.2 degrees per frame at the tap speed of 3.3.
        BallObj.transform.Rotate(new Vector3(0, 0, BallObj.GetComponent<Rigidbody>().velocity.x * -4));
    }
    /// <summary>
    /// Wrap and shadow updates run once per physics step, in step with the rigidbody.
    /// </summary>
    void FixedUpdate()
    {
        setBallPosition();
        ManageBallShadow();
    }
    /// <summary>
    /// Crossing either limit moves the ball onto the opposite limit while keeping y, z and
    /// velocity. The physics step that follows FixedUpdate carries it back inside, so it does not
    /// bounce straight back.
    /// </summary>
    public void setBallPosition()
    {
        if (BallObj.transform.position.x >= BallRightLimit.transform.position.x)
        {
            BallObj.transform.position = new Vector3(BallLeftLimit.transform.position.x, BallObj.transform.position.y, BallObj.transform.position.z);
        }
        else if (BallObj.transform.position.x <= BallLeftLimit.transform.position.x)
        {
            BallObj.transform.position = new Vector3(BallRightLimit.transform.position.x, BallObj.transform.position.y, BallObj.transform.position.z);
        }
    }
    /// <summary>
    /// Velocity is replaced, not added, so every tap gives the same jump whether the ball was
    /// rising or falling. With gravity at -34.3 the ball rises 13.5² / (2 × 34.3) ≈ 2.65 units in
    /// about 0.39 s while drifting 3.3 units per second toward the current side.
    /// </summary>
    public void TapControl()
    {
        UpTriggerFlag = false;
        if (CurrenSide == Side.LeftSide)
        {
            BallObj.GetComponent<Rigidbody>().velocity = new Vector3(-3.3f, 13.5f, 0);
        }
        else
        {
            BallObj.GetComponent<Rigidbody>().velocity = new Vector3(3.3f, 13.5f, 0.0F);
        }
        LightSmokeParticle.Play();
    }

    /// <summary>
    /// The shadow follows the ball's x but keeps its own y and z, so the distance measures height
    /// above it. It eases toward scale 1 within 0.6 units, 0.6 up to 5, 0.45 up to 7 and 0.35
    /// beyond. Inside FixedUpdate, Time.deltaTime is the fixed step, so with 0.02 s each step
    /// closes 20% of the gap.
    /// </summary>
    private void ManageBallShadow()
    {
        ShadowObj.transform.position = new Vector3(BallObj.transform.position.x, ShadowObj.transform.position.y, ShadowObj.transform.position.z);
        if (Vector3.Distance(ShadowObj.transform.position, BallObj.transform.position) > 0.6f)
        {
            if (Vector3.Distance(ShadowObj.transform.position, BallObj.transform.position) > 7.0f)
            {
                ShadowObj.transform.localScale = Vector3.Lerp(ShadowObj.transform.localScale, new Vector3(0.35f, 0.35f, 0.35f), Time.deltaTime * 10);
            }
            else if (Vector3.Distance(ShadowObj.transform.position, BallObj.transform.position) > 5.0f)
            {
                ShadowObj.transform.localScale = Vector3.Lerp(ShadowObj.transform.localScale, new Vector3(0.45f, 0.45f, 0.45f), Time.deltaTime * 10);
            }
            else
            {
                ShadowObj.transform.localScale = Vector3.Lerp(ShadowObj.transform.localScale, new Vector3(0.6f, 0.6f, 0.6f), Time.deltaTime * 10);
            }
        }
        else
        {
            ShadowObj.transform.localScale = Vector3.Lerp(ShadowObj.transform.localScale, Vector3.one, Time.deltaTime * 10);
        }
    }
    /// <summary>
    /// Each scoring goal moves play to the other side, which also swaps the visible pillar through
    /// CurrenSide.
    /// </summary>
    void OnGoalScore(int Value)
    {
        if (Value != 0)
        {
            if (CurrenSide == Side.LeftSide)
            {
                CurrenSide = Side.RightSide;
            }
            else
            {
                CurrenSide = Side.LeftSide;
            }
            SetTimerDuration(Value);
        }
        GoalScoreText.text = Value.ToString();
    }
    /// <summary>
    /// Maps the score to a countdown length that shrinks from 5 s to 2.3 s. For example, a score of
    /// 130 falls under 150 and gives 3.2 s, and 700 or more gives 2.3 s.
    /// </summary>
    void SetTimerDuration(int Value)
    {
        if (Value < 25)
        {
            TimerDuration = 5;
        }
        else if (Value < 50)
        {
            TimerDuration = 4.5f;
        }
        else if (Value < 75)
        {
            TimerDuration = 4.0f;
        }
        else if (Value < 100)
        {
            TimerDuration = 3.8f;
        }
        else if (Value < 125)
        {
            TimerDuration = 3.5f;
        }
        else if (Value < 150)
        {
            TimerDuration = 3.2f;
        }
        else if (Value < 175)
        {
            TimerDuration = 3.0f;
        }
        else if (Value < 180)
        {
            TimerDuration = 2.9f;
        }
        else if (Value < 200)
        {
            TimerDuration = 2.8f;
        }
        else if (Value < 225)
        {
            TimerDuration = 2.7f;
        }
        else if (Value < 250)
        {
            TimerDuration = 2.6f;
        }
        else if (Value < 500)
        {
            TimerDuration = 2.5f;
        }
        else if (Value < 700)
        {
            TimerDuration = 2.4F;
        }
        else
        {
            TimerDuration = 2.3F;
        }
    }
    /// <summary>
    /// Steps run in a set order: the new timer is started before points are added, so it reads the
    /// TimerDuration chosen at the previous goal. CurrentGoalPiller is set before StopPerfectTimer
    /// because the streak setter uses it, and StopPerfectTimer runs before the score update so this
    /// goal gets the updated multiplier.
    /// </summary>
    public void Goal(GameObject GoalPiller)
    {
        UpTriggerFlag = false;
        if (!isGameOver)
        {
            StopCoroutine("StartTimer");
            // True when the goal comes after the countdown has already run out but before
            // OnTimeOut ran. Stopping StartTimer above cancels that pending time-out, which
            // rescues the run.
            if (TimerDuration - GameTimer <= 0)
            {
                // This class never resets GoalAtZeroCount; it is saved only when it beats the
                // stored best, and skin 10 unlocks when it equals exactly 5.
                GoalAtZeroCount++;
                Debug.Log("GoalAtZeroCount "+ GoalAtZeroCount);
                if (GoalAtZeroCount > UnlockManager.GoalAtZeroCountValue)
                {
                    UnlockManager.GoalAtZeroCountValue = GoalAtZeroCount;
                    SaveGoalAtZeroValue();
                }
            }
            StartCoroutine("StartTimer");

            SoundManager.instance.PlayBasketSound();
            CurrentGoalPiller = GoalPiller;
            StopPerfectTimer();
            GoalScore += CountIcrValue;
            GoalCountOfGame++;

            TotalGoalCount++;
            SaveTotalGoalCount();
            CheckForUnlock3();
            CheckForUnlock4();
            CheckForUnlock16();
            CheckForHighScore();
            CheckForUnlock10();
            CheckForUnlock1();
        }
    }
    /// <summary>
    /// Compares against HomeScreenManager.HighScore and writes a new best to storage at once, so it
    /// stays saved even if the round ends by leaving the scene.
    /// </summary>
    public void CheckForHighScore()
    {
        if (HomeScreenManager.HighScore < GoalScore)
        {
            HomeScreenManager.HighScore = GoalScore;
            PlayerPrefsManager.SetInt(PlayerPrefsManager.HIGHSCORE, GoalScore);
            isHighScore = true;
        }
    }
    /// <summary>
    /// Medium-streak look: only dark smoke is active. The ball skin is not changed here.
    /// </summary>
    public void ShowDarkSmokeParticle()
    {
        DarkSmokeParticle.gameObject.SetActive(true);
        FireParticle.gameObject.SetActive(false);
        LightSmokeParticle.gameObject.SetActive(false);
    }
    /// <summary>
    /// Power-mode look: the flame sound plays, the ball switches to its dark skin and only the fire
    /// particle is active.
    /// </summary>
    public void ShowFireParticle()
    {
        SoundManager.instance.PlayFlameSound();
        setBallPowerSkin();
        DarkSmokeParticle.gameObject.SetActive(false);
        FireParticle.gameObject.SetActive(true);
        LightSmokeParticle.gameObject.SetActive(false);

    }
    /// <summary>
    /// Default look: normal ball skin with only light smoke active. Time-out and streak reset both
    /// return here.
    /// </summary>
    public void ShowLightSmokeParticle()
    {
        SetBallNormalSkin();
        DarkSmokeParticle.gameObject.SetActive(false);
        FireParticle.gameObject.SetActive(false);
        LightSmokeParticle.gameObject.SetActive(true);
    }
    /// <summary>
    /// Pops the score group from scale 1 toward 2 over at most 0.2 s, stopping early at 1.92. It
    /// then starts the increment text animation and eases back to 1 over 0.15 s. Lerp works from
    /// the current scale with a growing t, so motion is fast at first and lands on the target when
    /// t reaches 1.
    /// </summary>
    public IEnumerator PlayGoalScoreAnimation()
    {
        GoalScoreScaleParent.transform.localScale = Vector3.one;
        float Duration = 0.2f;
        float Timer = 0.0f;
        while (Timer < Duration)
        {
            Timer += Time.deltaTime;
            GoalScoreScaleParent.transform.localScale = Vector3.Lerp(GoalScoreScaleParent.transform.localScale, new Vector3(2, 2, 2), Timer / Duration);
            if (GoalScoreScaleParent.transform.localScale.x >= 1.92f)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        StartCoroutine("PlayIncreamentCountAnimation");
        Duration = 0.15f;
        Timer = 0.0f;
        while (Timer < Duration)
        {
            Timer += Time.deltaTime;
            GoalScoreScaleParent.transform.localScale = Vector3.Lerp(GoalScoreScaleParent.transform.localScale, Vector3.one, Timer / Duration);
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }
    /// <summary>
    /// Sends the "+n" text from the score position at half scale and full opacity to
    /// RefTextStopPos's position and scale over 0.5 s. It then holds 0.1 s and fades alpha to 0
    /// over 0.2 s, keeping the RGB unchanged.
    /// </summary>
    public IEnumerator PlayIncreamentCountAnimation()
    {
        IncreamentValueText.transform.position = GoalScoreText.transform.position;
        IncreamentValueText.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        IncreamentValueText.GetComponent<Text>().color = new Color(IncreamentValueText.GetComponent<Text>().color.r, IncreamentValueText.GetComponent<Text>().color.g, IncreamentValueText.GetComponent<Text>().color.b, 1.0f);
        float Duration = 0.5f;
        float Timer = 0.0f;
        while (Timer < Duration)
        {
            Timer += Time.deltaTime;
            IncreamentValueText.transform.localScale = Vector3.Lerp(IncreamentValueText.transform.localScale, RefTextStopPos.transform.localScale, Timer / Duration);
            IncreamentValueText.transform.position = Vector3.Lerp(IncreamentValueText.transform.position, RefTextStopPos.transform.position, Timer / Duration);
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.1f);
        Duration = 0.2f;
        Timer = 0.0f;
        Color RefEndColor = new Color(IncreamentValueText.GetComponent<Text>().color.r, IncreamentValueText.GetComponent<Text>().color.g, IncreamentValueText.GetComponent<Text>().color.b, 0.0f);
        while (Timer < Duration)
        {
            Timer += Time.deltaTime;
            IncreamentValueText.GetComponent<Text>().color = Color.Lerp(IncreamentValueText.GetComponent<Text>().color, RefEndColor, Timer / Duration);
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }
    /// <summary>
    /// The Show methods toggle whichever systems these fields point to, so this must run before any
    /// effect is shown, as OnEnable does.
    /// </summary>
    public void SetParticleSet()
    {
        LightSmokeParticle = LightSmokeParticleList[CurrentSkinIndex];
        DarkSmokeParticle = SkinDarkSmokeParticleList[CurrentSkinIndex];
        FireParticle = SkinPowerParticleList[CurrentSkinIndex];
    }
    public void SetBallNormalSkin()
    {
        BallObj.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Skin[CurrentSkinIndex];
    }
    public void setBallPowerSkin()
    {
        BallObj.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = DarkSkin[CurrentSkinIndex];
    }
    public void SetBGTintColor()
    {
        TargetBGColor = BGTintColor[CurrentSkinIndex];
    }
    /// <summary>
    /// Sets the tint at once, holds 0.3 s, then lerps back to the original color. The window is 25
    /// s in power mode and 10 s otherwise, judged when the coroutine starts. Because each frame
    /// lerps from the current color, the fade is mostly done long before the window ends; at Timer
    /// = 1 s of 10, each frame already closes 10% of the remaining gap.
    /// </summary>
    public IEnumerator PlayBGColorAnimation(Color TColor)
    {
        BGImage.GetComponent<Image>().material.color = TColor;
        float Timer = 0.0f;  float ColorDuration = 0.1f;

        if (isPowerMode)
        {
            ColorDuration = 25;
        }
        else
        {
            ColorDuration = 10;
        }

        yield return new WaitForSeconds(0.3f);

        Timer = 0.0f;
        while (Timer < ColorDuration)
        {
            Timer += Time.deltaTime;
            BGImage.GetComponent<Image>().material.color = Color.Lerp(BGImage.GetComponent<Image>().material.color, BGOriginalColor, Timer / ColorDuration);
            yield return new WaitForEndOfFrame();
        }
        BGImage.GetComponent<Image>().material.color = BGOriginalColor;
        yield return null;
    }
    /// <summary>
    /// One countdown per goal. It first cancels any pending return to Home, the second-chance
    /// prompt and the blink, then counts GameTimer up to TimerDuration, standing still while
    /// paused. For a 4 s duration, the bar turns AlertColor and starts blinking at 2 s. After
    /// expiry it waits 0.5 s before turning the game off and 1.3 s more before OnTimeOut; a goal in
    /// that window stops this coroutine and starts a new one.
    /// </summary>
    public IEnumerator StartTimer()
    {
        CancelInvoke("GotoHomeScreen");
        StopSecondChanceTimer();
        StopTimerBlinkAnimation();
        TimerImage.color = StartColor;
        isGameOn = true;
        TimeOverText.gameObject.SetActive(false);
        PauseButton.gameObject.SetActive(true);
        BestScoreText.gameObject.SetActive(false);
        HighScoreText.gameObject.SetActive(false);
        GameTimer = 0.0f;
        // Copied once, so a TimerDuration change made after this point only affects the next
        // countdown.
        float Duration = TimerDuration;
        bool isHalfTimer = false;
        while (GameTimer < Duration)
        {
            if (!isGamePause)
            {
                GameTimer += Time.deltaTime;
                float FillValue = 1 - (GameTimer / Duration);
                TimerImage.fillAmount = FillValue;
                yield return new WaitForEndOfFrame();
                if (GameTimer >= Duration / 2f)
                {
                    if (!isHalfTimer)
                    {
                        isHalfTimer = true;
                        StartCoroutine("PlayTimerBlinkAnimation");
                        TimerImage.color = AlertColor;
                    }
                }
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }
        }
        StopTimerBlinkAnimation();
        PauseButton.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        isGameOn = false;
        TimeOverText.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.3f);
        OnTimeOut();
    }
    /// <summary>
    /// Loops until stopped: the bar grows toward (1.2, 1.05) for up to 0.1 s, shrinks back over 0.1
    /// s, then waits one frame plus 0.3 s.
    /// </summary>
    public IEnumerator PlayTimerBlinkAnimation()
    {
        while (true)
        {
            TimerBarParent.transform.localScale = Vector3.one;
            float Duration = 0.1f;
            float Timer = 0.0f;
            while (Timer < Duration)
            {
                Timer += Time.deltaTime;
                TimerBarParent.transform.localScale = Vector3.Lerp(TimerBarParent.transform.localScale, new Vector3(1.2f, 1.05f, 1.0f), Timer / Duration);
                if (TimerBarParent.transform.localScale.x >= 1.198f)
                {
                    break;
                }
                yield return new WaitForEndOfFrame();

            }
            Duration = 0.1f;
            Timer = 0.0f;
            while (Timer < Duration)
            {
                Timer += Time.deltaTime;
                TimerBarParent.transform.localScale = Vector3.Lerp(TimerBarParent.transform.localScale, new Vector3(1, 1, 1.0f), Timer / Duration);
                yield return new WaitForEndOfFrame();

            }
            yield return null;

            yield return new WaitForSeconds(0.3f);
        }
    }
    /// <summary>
    /// Resetting the scale after stopping keeps the bar from being left mid-pulse.
    /// </summary>
    public void StopTimerBlinkAnimation()
    {
        StopCoroutine("PlayTimerBlinkAnimation");
        TimerBarParent.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// A second chance is offered only if none was used yet and either ad removal is unlocked or
    /// one of the two ad types is ready; otherwise the game ends.
    /// </summary>
    public void OnTimeOut()
    {
        if (!is2ndChance)
        {
            if (!UnlockManager.isNoAdUnlocked)
            {
                if (AdManager.Instance._ad != null || AdManager.Instance.rewardBasedVideo.IsLoaded())
                {
                    TimeOutOption1();
                }
                else
                {
                    TimeOutOption2();
                }
            }
            else
            {
                TimeOutOption1();
            }
        }
        else
        {
            TimeOutOption2();
        }
    }
    /// <summary>
    /// Second-chance offer: it hides the pillar, drops the effects and power mode, and shows the
    /// current skin on the button image. The streak is not reset, so it carries on if play resumes.
    /// </summary>
    public void TimeOutOption1()
    {
        Debug.Log("ASK FOR 2ND CHANCE");
        TimeOverText.gameObject.SetActive(true);
        CurrentPiller.GetComponent<AnimationScript>().HidePiller();
        ShowLightSmokeParticle();
        TurnPowerOff();
        SecondChanceBallImage.sprite = Skin[CurrentSkinIndex];
        Vibrate();
        StartCoroutine("SecondChanceTimerAnimation");
	}
    /// <summary>
    /// Game over: isGameOver makes Goal ignore further goals, the best score is shown, the score
    /// and time-out text move into place, and Home loads after 3 s.
    /// </summary>
    public void TimeOutOption2()
    {
        isGameOver = true;
        BestScoreText.text = "BEST " + HomeScreenManager.HighScore;
        BestScoreText.gameObject.SetActive(true);
        StartCoroutine("GameOverScoreMoveAnimation");
        StartCoroutine("GameOverTextAnimation");
        CurrentPiller.GetComponent<AnimationScript>().HidePiller();
        PerfectCountText.text = "";
        ShowLightSmokeParticle();
        TurnPowerOff();
        Vibrate();
        Invoke("GotoHomeScreen", 3f);
    }
    public IEnumerator GameOverTextAnimation()
    {
        TimeOverText.gameObject.SetActive(true);
        float Duration = 0.8f;
        float Timer = 0.0f;

        while (Timer < Duration)
        {
            Timer += Time.deltaTime;
            TimeOverText.gameObject.transform.position = Vector3.Lerp(TimeOverText.gameObject.transform.position, RefTimeOutTextPos.transform.position, Timer / Duration);
            TimeOverText.gameObject.transform.localScale = Vector3.Lerp(TimeOverText.gameObject.transform.localScale, RefTimeOutTextPos.transform.localScale, Timer / Duration);
            yield return new WaitForEndOfFrame();

        }

        yield return null;

    }
    /// <summary>
    /// Lerps the score group from its current position toward RefScoreScalablePos over 0.4 s.
    /// </summary>
    public IEnumerator GameOverScoreMoveAnimation()
    {
        float Duration = 0.4f;
        float Timer = 0.0f;

        while (Timer < Duration)
        {
            Timer += Time.deltaTime;

            GoalScoreScaleParent.transform.position = Vector3.Lerp(GoalScoreScaleParent.transform.position, RefScoreScalablePos.transform.position, Timer / Duration);
            yield return new WaitForEndOfFrame();

        }
        yield return null;
    }
    /// <summary>
    /// Waits 2 s, then shows the second-chance button and drains its ring over 5 s. If nothing
    /// stops it, it loads Home, about 7 s after it started.
    /// </summary>
    public IEnumerator SecondChanceTimerAnimation()
    {
        yield return new WaitForSeconds(2f);
        Debug.Log("SecondChanceButton ACTIVATED");
        SecondChanceButton.SetActive(true);
        UpTriggerFlag = false;
        SecondChanceFrame.fillAmount = 1;
        float Timer = 0.0f, Duration = 5.0f;
        while (Timer < Duration)
        {
            Timer += Time.deltaTime;
            float FillValue = 1 - (Timer / Duration);
            SecondChanceFrame.fillAmount = FillValue;
            yield return new WaitForEndOfFrame();
        }
        GotoHomeScreen();
    }
    public void StopSecondChanceTimer()
    {
        StopCoroutine("SecondChanceTimerAnimation");
        SecondChanceButton.SetActive(false);
    }
    public void GotoHomeScreen()
    {
        SceneManager.LoadScene("Home");
    }
    /// <summary>
    /// With ads, AdCountNo alternates which video is tried first: 0 prefers _ad, then the rewarded
    /// video; 1 prefers the rewarded video, then _ad. An interstitial is the fallback either way.
    /// These branches do not grant the second chance; OnSucessAdsFor2ndChance does, and with ad
    /// removal it is granted at once.
    /// </summary>
    public void On2ndChanceButtonClick()
    {
        SoundManager.instance.PlayUIButtonSound();
        if (!UnlockManager.isNoAdUnlocked)
        {
            if (AdManager.Instance.AdCountNo == 0)
            {
                if (AdManager.Instance._ad != null)
                {
                    AdManager.Instance.PlayAd();
                }
                else if (AdManager.Instance.rewardBasedVideo.IsLoaded())
                {
                    AdManager.Instance.ShowRewardVideoAd();
                }
                else
                {
                    AdManager.Instance.ShowInterstitialAd();
                }
                AdManager.Instance.AdCountNo = 1;
            }
            else
            {
                if (AdManager.Instance.rewardBasedVideo.IsLoaded())
                {
                    AdManager.Instance.ShowRewardVideoAd();
                }
                else if (AdManager.Instance._ad != null)
                {
                    AdManager.Instance.PlayAd();
                }
                else
                {
                    AdManager.Instance.ShowInterstitialAd();
                }
                AdManager.Instance.AdCountNo = 0;
            }
        }
        else
        {
            OnSucessAdsFor2ndChance();
        }
    }
    /// <summary>
    /// Marks the second chance as used, so the next time-out ends the game. Play resumes 0.5 s
    /// later through ResetForSecondChance. No countdown is started here; the bar stays full until
    /// the next goal starts StartTimer.
    /// </summary>
    public void OnSucessAdsFor2ndChance()
    {
        isGameOver = false;
        StopCoroutine("SecondChanceTimerAnimation");
        SecondChanceButton.SetActive(false);
        Invoke("ResetForSecondChance", 0.5f);
        PauseButton.gameObject.SetActive(true);
        is2ndChance = true;
    }
    /// <summary>
    /// Ends the game the same way a time-out with no second chance would.
    /// </summary>
    public void OnFailAdsFor2ndChance()
    {
        StopCoroutine("SecondChanceTimerAnimation");
        SecondChanceButton.SetActive(false);
        TimeOutOption2();
    }
    /// <summary>
    /// Re-shows the pillar hidden by TimeOutOption1 and turns the game back on with a full bar in
    /// the start color.
    /// </summary>
    public void ResetForSecondChance()
    {
        HighScoreText.gameObject.SetActive(false);
        CurrentPiller.GetComponent<AnimationScript>().ShowPiller();
        TimerImage.color = StartColor;
        TimerImage.fillAmount = 1;
        isGameOn = true;
        TimeOverText.gameObject.SetActive(false);
    }
    /// <summary>
    /// Vibrates only when the vibrate setting is on.
    /// </summary>
    public void Vibrate()
    {
        if (SettingManager.isVibrateOn)
        {
            Handheld.Vibrate();
        }
    }
    /// <summary>
    /// Toggles pause. Pausing swaps both buttons to the play sprite and opens the pause screen;
    /// resuming from here swaps the sprites back but leaves the screen's visibility unchanged.
    /// </summary>
    public void PauseGameClick()
    {
        SoundManager.instance.PlayUIButtonSound();
        if (!isGamePause)
        {
            isGamePause = true;
            PauseButton.GetComponent<Image>().sprite = PlaySprite;
            PlayPauseButton.GetComponent<Image>().sprite = PlaySprite;
            PauseScreen.SetActive(true);
        }
        else
        {
            isGamePause = false;
            PauseButton.GetComponent<Image>().sprite = PauseSprite;
            PlayPauseButton.GetComponent<Image>().sprite = PauseSprite;
        }
    }
    public void OnPlayPauseButtonClick()
    {
        StartCoroutine("PlayPause");
    }
    /// <summary>
    /// Resume from the pause screen: the buttons slide out, the screen hides after 0.3 s and play
    /// resumes 0.2 s later, so the countdown and perfect timer stay frozen until the screen is
    /// gone.
    /// </summary>
    public IEnumerator PlayPause()
    {
        SoundManager.instance.PlayUIButtonSound();
        PlayPauseButton.GetComponent<AnimationScript>().MoveHideAnimation();
        HomeButton.GetComponent<AnimationScript>().MoveHideAnimation();
        PauseButton.GetComponent<Image>().sprite = PauseSprite;
        PlayPauseButton.GetComponent<Image>().sprite = PauseSprite;
        yield return new WaitForSeconds(0.3f);
        PauseScreen.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        isGamePause = false;
    }
    public void OnHomeScreenButtonClick()
    {
        StartCoroutine("OnHomeButton");
    }
    /// <summary>
    /// Same exit animation as PlayPause, but it ends by loading Home instead of resuming.
    /// </summary>
    public IEnumerator OnHomeButton()
    {
        SoundManager.instance.PlayUIButtonSound();
        PlayPauseButton.GetComponent<AnimationScript>().MoveHideAnimation();
        HomeButton.GetComponent<AnimationScript>().MoveHideAnimation();
        yield return new WaitForSeconds(0.3f);
        PauseScreen.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        GotoHomeScreen();
    }
    /// <summary>
    /// Each unlock check returns early if the skin is already unlocked, so it is saved and
    /// announced only once. It stores 1 under "UnlockedSkinList" plus the skin index and sets
    /// UnlockManager.isSkinUnlocked. This one needs a score of 100 in a single game.
    /// </summary>
    public void CheckForUnlock1()
    {
        if (!UnlockManager.UnlockedSkinList[1])
        {
            if (GoalScore >= 100)
            {
                UnlockManager.UnlockedSkinList[1] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 1, 1);
                Debug.Log("Skin 1 Unlocked");
                NotificationManager.Instance.ShowUnlockNotification(1);
                UnlockManager.isSkinUnlocked = true;
            }
        }
    }
    /// <summary>
    /// Runs from OnEnable, so playing a 100th game unlocks skin 2 as the scene starts.
    /// </summary>
    public void CheckForUnlock2()
    {
        if (!UnlockManager.UnlockedSkinList[2])
        {
            if (TotalGameCount >= 100)
            {
                UnlockManager.UnlockedSkinList[2] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 2, 1);
                Debug.Log("Skin 2 Unlocked");
                NotificationManager.Instance.ShowUnlockNotification(2);
                UnlockManager.isSkinUnlocked = true;
            }
        }
    }
    /// <summary>
    /// Skins 3, 4 and 16 use the lifetime goal total with thresholds of 500, 1000 and 10000; Goal
    /// checks them right after saving the total.
    /// </summary>
    public void CheckForUnlock3()
    {
        if (!UnlockManager.UnlockedSkinList[3])
        {
            if (TotalGoalCount >= 500)
            {
                UnlockManager.UnlockedSkinList[3] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 3, 1);
                Debug.Log("Skin 3 Unlocked");
                NotificationManager.Instance.ShowUnlockNotification(3);
                UnlockManager.isSkinUnlocked = true;
            }
        }
    }
    public void CheckForUnlock4()
    {
        if (!UnlockManager.UnlockedSkinList[4])
        {
            if (TotalGoalCount >= 1000)
            {
                UnlockManager.UnlockedSkinList[4] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 4, 1);
                Debug.Log("Skin 4 Unlocked");
                NotificationManager.Instance.ShowUnlockNotification(4);
                UnlockManager.isSkinUnlocked = true;
            }
        }
    }
    public void CheckForUnlock5()
    {
        if (!UnlockManager.UnlockedSkinList[5])
        {
            if (PerfectCount >= 10)
            {
                UnlockManager.UnlockedSkinList[5] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 5, 1);
                Debug.Log("Skin 5 Unlocked");
                NotificationManager.Instance.ShowUnlockNotification(5);
                UnlockManager.isSkinUnlocked = true;
            }
        }
    }
    /// <summary>
    /// Needs 1000 lifetime perfect goals; StopPerfectTimer checks it after each perfect goal.
    /// </summary>
    public void CheckForUnlock6()
    {
        if (!UnlockManager.UnlockedSkinList[6])
        {
            if (TotalPerfectCount >= 1000)
            {
                UnlockManager.UnlockedSkinList[6] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 6, 1);
                Debug.Log("Skin 6 Unlocked");
                NotificationManager.Instance.ShowUnlockNotification(6);
                UnlockManager.isSkinUnlocked = true;
            }
        }
    }
    /// <summary>
    /// Uses equality, so the unlock fires only while the goals-at-zero count is exactly 5.
    /// </summary>
    public void CheckForUnlock10()
    {
        if (!UnlockManager.UnlockedSkinList[10])
        {
            if (GoalAtZeroCount == 5)
            {
                UnlockManager.UnlockedSkinList[10] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 10, 1);
                Debug.Log("Skin 10 Unlocked");
                NotificationManager.Instance.ShowUnlockNotification(10);
                UnlockManager.isSkinUnlocked = true;
            }
        }
    }
    public void CheckForUnlock12()
    {
        if (!UnlockManager.UnlockedSkinList[12])
        {
            if (PerfectCount >= 30)
            {
                UnlockManager.UnlockedSkinList[12] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 12, 1);
                Debug.Log("Skin 12 Unlocked");
                NotificationManager.Instance.ShowUnlockNotification(12);
                UnlockManager.isSkinUnlocked = true;
            }
        }
    }
    /// <summary>
    /// Needs 20000 lifetime taps; every accepted tap checks it.
    /// </summary>
    public void CheckForUnlock13()
    {
        if (!UnlockManager.UnlockedSkinList[13])
        {
            if (TotalTapCount >= 20000)
            {
                UnlockManager.UnlockedSkinList[13] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 13, 1);
                Debug.Log("Skin 13 Unlocked");
                NotificationManager.Instance.ShowUnlockNotification(13);
                UnlockManager.isSkinUnlocked = true;
            }
        }
    }
    public void CheckForUnlock14()
    {
        if (!UnlockManager.UnlockedSkinList[14])
        {
            if (TotalGameCount >= 500)
            {
                UnlockManager.UnlockedSkinList[14] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 14, 1);
                Debug.Log("Skin 14 Unlocked");
                NotificationManager.Instance.ShowUnlockNotification(14);
                UnlockManager.isSkinUnlocked = true;
            }
        }
    }
    /// <summary>
    /// No threshold: the first mouse press while the ball is at or above the top limit unlocks skin
    /// 15.
    /// </summary>
    public void CheckForUnlock15()
    {
        if (!UnlockManager.UnlockedSkinList[15])
        {
            UnlockManager.UnlockedSkinList[15] = true;
            PlayerPrefsManager.SetInt("UnlockedSkinList" + 15, 1);
            Debug.Log("Skin 15 Unlocked");
            NotificationManager.Instance.ShowUnlockNotification(15);
            UnlockManager.isSkinUnlocked = true;
        }
    }
    public void CheckForUnlock16()
    {
        if (!UnlockManager.UnlockedSkinList[16])
        {
            if (TotalGoalCount >= 10000)
            {
                UnlockManager.UnlockedSkinList[16] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 16, 1);
                Debug.Log("Skin 16 Unlocked");
                NotificationManager.Instance.ShowUnlockNotification(16);
                UnlockManager.isSkinUnlocked = true;
            }
        }
    }
    /// <summary>
    /// Writes the current game's score under the high-score key without comparing it to the stored
    /// best; CheckForHighScore does that comparison itself.
    /// </summary>
    public void SaveHighScore()
    {
        PlayerPrefsManager.SetInt(PlayerPrefsManager.HIGHSCORE, GoalScore);
    }
    public void SaveTotalGameCount()
    {
        PlayerPrefsManager.SetInt(PlayerPrefsManager.TOTAL_GAME_COUNT, TotalGameCount);
    }
    public void SaveTotalGoalCount()
    {
        PlayerPrefsManager.SetInt(PlayerPrefsManager.TOTAL_GOAL_COUNT, TotalGoalCount);
    }
    public void SaveTotalPerfectCount()
    {
        PlayerPrefsManager.SetInt(PlayerPrefsManager.TOTAL_PERFECT_COUNT, TotalPerfectCount);
    }
    /// <summary>
    /// Records the first game played with each skin under "PlayedSkinList" plus its index; the
    /// guard skips the write on later games.
    /// </summary>
    public void SaveCurrentPlayedSkin()
    {
        if (!UnlockManager.PlayedSkinList[CurrentSkinIndex])
        {
            UnlockManager.PlayedSkinList[CurrentSkinIndex] = true;
            PlayerPrefsManager.SetInt("PlayedSkinList" + CurrentSkinIndex, 1);
        }
    }
    public void SaveTotalTapCount()
    {
        PlayerPrefsManager.SetInt(PlayerPrefsManager.TOTAL_TAP_COUNT, TotalTapCount);
    }
    public void SaveHighestPerfectCount()
    {
        PlayerPrefsManager.SetInt(PlayerPrefsManager.HIGHEST_PERFECT_COUNT, HighestPerfectCount);
    }
    /// <summary>
    /// Goal calls this only when GoalAtZeroCount beats UnlockManager.GoalAtZeroCountValue, so the
    /// stored value only ever rises.
    /// </summary>
    public void SaveGoalAtZeroValue()
    {
        PlayerPrefsManager.SetInt(PlayerPrefsManager.GOAL_AT_ZERO_COUNT, GoalAtZeroCount);
    }
    /// <summary>
    /// Set in Awake, so it holds the last GameManager to awaken and stays null until one has.
    /// </summary>
    public static GameManager instance = null;
}
