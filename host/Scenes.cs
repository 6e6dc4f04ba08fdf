/*
 * Builds each scene's object tree in code and wires the scripts' fields and button actions by
 * hand. Register maps scene names to builder methods, and Engine.LoadScene runs the matching
 * builder. The small helpers create objects at a local position, add components, and give images
 * and clips a named placeholder asset. Creation order matters: every new object is appended to
 * Engine.Objects, and LoadScene enables scripts in that order. For this reason Home and Play call
 * Common before their own scripts. Objects built inactive get no Awake or OnEnable until they are
 * shown.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes from code, with every field the scripts read set as the Inspector would
/// hold it. Art and sound are blank placeholders named after what they stand for.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This is the key under which Play is registered.
    /// </summary>
    public const string GamePlay = "Dunk Hit";

    public static void Register()
    {
        // Engine.LoadScene indexes this dictionary directly, so a name that is not registered here
        // throws KeyNotFoundException.
        SceneManager.Scenes["Splash"] = Splash;
        SceneManager.Scenes["Home"] = Home;
        SceneManager.Scenes[GamePlay] = Play;
    }

    /// <summary>
    /// x and y are local to the parent; with no parent they are world coordinates, and z is always
    /// 0.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    /// <summary>
    /// The new() constraint is needed because AddComponent builds the component with new T().
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component, new()
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>
    /// Builders run while Engine.Loaded is false, so SetActive sends no messages here; it only
    /// marks the object inactive, so that LoadScene skips its scripts and those of its children.
    /// </summary>
    static GameObject Hidden(GameObject obj)
    {
        obj.SetActive(false);
        return obj;
    }

    static Sprite Art(string name)
    {
        // The sprite carries only a name, and that name is what Show prints.
        return new Sprite { name = name };
    }

    static Sprite[] Skins(string prefix)
    {
        // Makes 18 sprites, prefix0 to prefix17, one per skin index; the same count is used for
        // the particle sets, skin cells, unlock buttons and MaxValue entries.
        return Enumerable.Range(0, 18).Select(i => Art(prefix + i)).ToArray();
    }

    static Image Img(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        Image image = Add<Image>(name, parent, x, y);
        // The sprite is named after its object, so the "show" output identifies it.
        image.sprite = Art(name);
        return image;
    }

    static Text Txt(string name, GameObject parent = null, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Btn(string name, GameObject parent, Action onClick)
    {
        // Every button is built on an Img, so it shows a sprite named after the button; onClick
        // may be null here and set later.
        Button button = Img(name, parent).gameObject.AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    static IAPButton Purchase(Button button, string productId)
    {
        IAPButton purchase = button.gameObject.AddComponent<IAPButton>();
        purchase.productId = productId;
        // This overwrites any earlier action, so clicking the button starts the purchase.
        button.onClick = purchase.Purchase;
        return purchase;
    }

    /// <summary>
    /// A button that slides between two positions as it is shown and hidden.
    /// </summary>
    static AnimationScript Slide(GameObject obj, float fromY, float toY)
    {
        AnimationScript anim = obj.AddComponent<AnimationScript>();
        // The two markers are root objects at the button's world x, with the given y values; for
        // Slide(Resume, -12, 0) they sit at (x, -12) and (x, 0).
        anim.MoveStartPos = Obj(obj.name + "Start", null, obj.transform.position.x, fromY);
        anim.MoveStopPos = Obj(obj.name + "Stop", null, obj.transform.position.x, toY);
        anim.MoveDuration2 = 0.2f;
        // The object starts at the start marker, its hidden position.
        obj.transform.position = anim.MoveStartPos.transform.position;
        return anim;
    }

    static void Splash()
    {
        Image logo = Img("Logo");
        // Alpha 0 makes the logo start fully transparent.
        logo.color = new Color(1, 1, 1, 0);
        Add<SplashScreen>("SplashScreen").LogoImage = logo;
    }

    /// <summary>
    /// Sound and notifications come first: the other scripts call them from Awake and OnEnable.
    /// </summary>
    static void Common()
    {
        // Five separate AudioSources on one object, one per channel field.
        GameObject sound = Obj("SoundManager");
        SoundManager sounds = sound.AddComponent<SoundManager>();
        sounds.BGAudioSource = sound.AddComponent<AudioSource>();
        sounds.FXAudioSource = sound.AddComponent<AudioSource>();
        sounds.UIAudioSource = sound.AddComponent<AudioSource>();
        sounds.ExtraAudioSource = sound.AddComponent<AudioSource>();
        sounds.ExtraAudioSource2 = sound.AddComponent<AudioSource>();
        sounds.GamePlayBGSoundClip = Clip("GamePlayBG");
        sounds.PlayButtonSoundClip = Clip("PlayButton");
        sounds.GoalSoundClip = Clip("Goal");
        sounds.ButtonSoundClip = Clip("Button");
        sounds.NotificationSoundClip = Clip("Notification");
        sounds.FlameSoundClip = Clip("Flame");
        sounds.TapSoundClip = Clip("Tap");
        sounds.SkinSelectSoundClip = Clip("SkinSelect");

        Add<AdManager>("AdManager");

        GameObject notification = Obj("Notification");
        // Slide sets 0.2 seconds and this overrides it to 0.3; the notification moves between y 12
        // and y 8.
        Slide(notification, 12, 8).MoveDuration2 = 0.3f;
        notification.AddComponent<NotificationManager>().SkinImage = Add<Image>("NotificationSkin", notification);
    }

    static AudioClip Clip(string name)
    {
        // A non-zero length gives each placeholder clip a duration.
        return new AudioClip { name = name, length = 0.3f };
    }

    static void Home()
    {
        Common();
        HomeScreenManager home = Add<HomeScreenManager>("HomeScreenManager");
        UnlockManager unlock = Add<UnlockManager>("UnlockManager");
        // There are 18 entries, one per skin index from 0 to 17.
        unlock.MaxValue = new[] { 0, 100, 100, 500, 1000, 10, 1000, 0, 3, 7, 5, 10, 30, 20000, 500, 0, 10000, 17 };
        IAPManager iap = Add<IAPManager>("IAPManager");
        // A restored purchase reported by the listener is routed to UnlockManager.UnlockOnRestore.
        Add<IAPListener>("IAPListener").onPurchaseComplete = unlock.UnlockOnRestore;

        home.HighScoreText = Txt("HighScore");
        home.TapBallImage = Btn("TapBall", null, home.OnBallPlayButtonClick).image;
        home.DefaultSprite = Art("Skin0");
        home.SkinSprite = Skins("Skin");
        // The Skins button is built inline, and its UnlockIndication child starts hidden.
        home.UnlockIndication = Hidden(Img("UnlockIndication", Btn("Skins", null, home.OnSkinButtonClick).gameObject).gameObject);
        // Purchase replaces the null action, so clicking NoAds starts a purchase; its success and
        // failure callbacks go to IAPManager.
        IAPButton noAds = Purchase(Btn("NoAds", null, null), "com.norveria.noads");
        noAds.onPurchaseComplete = product => iap.OnNoAdsSuccess();
        noAds.onPurchaseFailed = product => iap.OnNoAdsFailed();
        home.NoAdsButton = noAds.gameObject;

        SettingManager settings = Add<SettingManager>("SettingManager");
        Btn("Settings", null, settings.OnSettingButtonClick);
        settings.SettingPanel = Obj("SettingPanel");
        // A y scale of 0 leaves the panel active but counts as invisible to Show, together with
        // the Vibrate and Sound buttons under it.
        settings.SettingPanel.transform.localScale = new Vector3(1, 0, 1);
        settings.SettingPanel.AddComponent<AnimationScript>();
        settings.VibrateButton = Btn("Vibrate", settings.SettingPanel, settings.OnVibrateButtonClick);
        settings.VibrateOnSprite = Art("VibrateOn");
        settings.VibrateOffSprite = Art("VibrateOff");
        settings.SoundButton = Btn("Sound", settings.SettingPanel, settings.OnSoundButtonClick);
        settings.SoundOnButtonSprite = Art("SoundOn");
        settings.SoundOffButtonSprite = Art("SoundOff");

        GameObject panel = Obj("SkinPanel");
        SkinManager skins = panel.AddComponent<SkinManager>();
        home.SkinPanelManager = panel;
        // The field is given the same list that UnlockManager holds statically.
        skins.UnlockRulesList = UnlockManager.UnlockRulesList;
        skins.TotalUnlockedText = Txt("TotalUnlocked", panel);
        skins.ProgressBarImage = Img("ProgressBar", panel);
        skins.SkinScrollRect = Add<ScrollRect>("SkinScroll", panel);
        skins.SkinScrollRect.verticalScrollbar = Add<Scrollbar>("SkinScrollbar", panel);
        skins.SkinItem = new SkinItemController[18];
        for (int i = 0; i < 18; i++)
        {
            // The cell starts with no action, because the SkinItemController whose handler it
            // calls is added only after the button exists.
            Button cell = Btn("Skin" + i, panel, null);
            SkinItemController item = cell.gameObject.AddComponent<SkinItemController>();
            cell.onClick = item.OnSkinClicked;
            item.SkinImage = cell.image;
            // The selected marker starts hidden under each cell.
            item.SelectedImage = Hidden(Img("Selected" + i, cell.gameObject).gameObject);
            skins.SkinItem[i] = item;
        }
        Btn("SkinOK", panel, skins.SkinOKButtonClick);

        GameObject popUp = Obj("UnlockPopUp", panel);
        skins.UnlockRulesPopUp = popUp;
        SkinUnlockRulePopUp rule = popUp.AddComponent<SkinUnlockRulePopUp>();
        AnimationScript popUpAnimation = popUp.AddComponent<AnimationScript>();
        popUpAnimation.isPopUp = true;
        popUpAnimation._transform = popUp.transform;
        popUpAnimation.ShowDuration2 = 0.2f;
        popUpAnimation.HideDuration2 = 0.2f;
        rule.SkinImage = Img("PopUpSkin", popUp);
        rule.UnlockRuleText = Txt("UnlockRule", popUp);
        rule.ProgressParent = Obj("Progress", popUp);
        rule.MinMaxText = Txt("MinMax", rule.ProgressParent);
        rule.ProgressBarImage = Img("PopUpProgressBar", rule.ProgressParent);
        rule.UnlockButton = new Button[18];
        for (int i = 0; i < 18; i++)
        {
            // The copy is needed because the loop variable is shared by all iterations; lambdas
            // capturing i would all see 18 once the loop ends, while each one here keeps its own
            // index.
            int index = i;
            rule.UnlockButton[i] = Btn("Unlock" + i, popUp, null);
            // Each unlock button starts a purchase of its own product, and a completed purchase
            // unlocks the skin with the matching index.
            Purchase(rule.UnlockButton[i], "com.norveria.unlockskin" + i).onPurchaseComplete = product => unlock.UnlockSkinOnPurchase(index);
        }
        Btn("PopUpClose", popUp, skins.HideUnlockRulesPopUp);
        // The pop-up and then the whole skin panel are deactivated, so none of their scripts get
        // Awake or OnEnable until the panel is shown.
        Hidden(popUp);
        Hidden(panel);
    }

    static void Play()
    {
        // The camera is created before Common, so it comes first in Engine.Objects, at y 2.
        Add<Camera>("Main Camera", null, 0, 2);
        Common();
        GameManager game = Add<GameManager>("GameManager");
        // Limits at x -3.5 and 3.5, with a top limit at y 7.
        game.BallLeftLimit = Obj("BallLeftLimit", null, -3.5f, 0);
        game.BallRightLimit = Obj("BallRightLimit", null, 3.5f, 0);
        game.BallTopLimit = Obj("BallTopLimit", null, 0, 7);

        game.BallObj = Obj("Ball3D");
        // A kinematic body is skipped by the gravity step in Engine.Frame, so the ball moves only
        // where the scripts set it.
        game.BallObj.AddComponent<Rigidbody>().isKinematic = true;
        game.BallObj.AddComponent<Collider>();
        game.BallObj.AddComponent<BallScript>();
        Add<SpriteRenderer>("BallSprite", game.BallObj);
        // The shadow is a separate root object at y -1 rather than a child of the ball.
        SpriteRenderer shadow = Add<SpriteRenderer>("Shadow", null, 0, -1);
        shadow.sprite = Art("Shadow");
        game.ShadowObj = shadow.gameObject;

        game.ParticalParent = Obj("Particles");
        game.LightSmokeParticleList = Particles("LightSmoke", game.ParticalParent, false);
        game.SkinDarkSmokeParticleList = Particles("DarkSmoke", game.ParticalParent, true);
        game.SkinPowerParticleList = Particles("Fire", game.ParticalParent, true);
        game.Skin = Skins("Skin");
        game.DarkSkin = Skins("DarkSkin");
        // One tint per skin, running from (0, 0.5, 1) at i = 0 to (1, 0.5, 0) at i = 17; i = 9
        // gives about (0.53, 0.5, 0.47).
        game.BGTintColor = Enumerable.Range(0, 18).Select(i => new Color(i / 17f, 0.5f, 1 - i / 17f)).ToArray();

        // Each side gets two hoops.
        game.LeftPiller = new[] { Hoop("LeftPiller0", -1), Hoop("LeftPiller1", -1) };
        game.RightPiller = new[] { Hoop("RightPiller0", 1), Hoop("RightPiller1", 1) };

        game.BGImage = Img("Background");
        game.BGOriginalColor = new Color(0.2f, 0.3f, 0.5f);
        // The score sits under a parent at y 9.
        game.GoalScoreScaleParent = Obj("ScoreParent", null, 0, 9);
        game.GoalScoreText = Txt("Score", game.GoalScoreScaleParent, "0");
        game.IncreamentValueText = Txt("Increment");
        game.RefTextStopPos = Obj("IncrementStop", null, 0, 10);
        game.PerfectCountText = Txt("PerfectCount");
        game.HighScoreText = Txt("HighScoreText");
        game.AppraisalTextForAll = Txt("Appraisal");
        AnimationScript appraisal = game.AppraisalTextForAll.gameObject.AddComponent<AnimationScript>();
        appraisal.isTextMoveWithScale = true;
        appraisal.TextDuration = 0.3f;
        Hidden(appraisal.gameObject);
        game.AppriciationMsgs = new[] { "GOOD", "GREAT", "SUPER", "AWESOME", "AMAZING", "BRILLIANT", "INCREDIBLE", "UNSTOPPABLE", "LEGENDARY" };

        game.TimerBarParent = Obj("TimerBarParent", null, 0, 8);
        game.TimerImage = Img("TimerBar", game.TimerBarParent);
        game.StartColor = new Color(0.3f, 1, 0.3f);
        game.AlertColor = new Color(1, 0.2f, 0.2f);
        // Hidden returns the GameObject, so GetComponent is needed to get the Text back.
        game.TimeOverText = Hidden(Txt("TimeOver", null, "TIME OUT").gameObject).GetComponent<Text>();
        game.RefTimeOutTextPos = Obj("TimeOverStop", null, 0, 4);
        game.RefScoreScalablePos = Obj("ScoreStop", null, 0, 5);
        game.BestScoreText = Hidden(Txt("Best").gameObject).GetComponent<Text>();

        // The button is created with its action, then hidden; its two child images are inactive
        // along with it.
        Button secondChance = Btn("SecondChance", null, game.On2ndChanceButtonClick);
        game.SecondChanceButton = Hidden(secondChance.gameObject);
        game.SecondChanceBallImage = Img("SecondChanceBall", secondChance.gameObject);
        game.SecondChanceFrame = Img("SecondChanceFrame", secondChance.gameObject);

        game.PauseButton = Btn("Pause", null, game.PauseGameClick);
        // The pause sprite is the placeholder Img made for the button, named "Pause".
        game.PauseSprite = game.PauseButton.image.sprite;
        game.PlaySprite = Art("PlayIcon");
        game.PauseScreen = Obj("PauseScreen");
        game.PlayPauseButton = Btn("Resume", game.PauseScreen, game.OnPlayPauseButtonClick);
        // Resume slides between y -12 and y 0, and Home below it between y -12 and y -2.
        Slide(game.PlayPauseButton.gameObject, -12, 0).isMoveAnimation = true;
        game.HomeButton = Btn("Home", game.PauseScreen, game.OnHomeScreenButtonClick);
        Slide(game.HomeButton.gameObject, -12, -2).isMoveAnimation = true;
        // Hiding the pause screen also hides the Resume and Home buttons under it.
        Hidden(game.PauseScreen);
    }

    /// <summary>
    /// A particle set for each skin; the looping ones play while shown, and start hidden.
    /// </summary>
    static ParticleSystem[] Particles(string prefix, GameObject parent, bool loop)
    {
        ParticleSystem[] list = Enumerable.Range(0, 18).Select(i => Add<ParticleSystem>(prefix + i, parent)).ToArray();
        foreach (ParticleSystem particles in list)
        {
            particles.loop = loop;
            // The non-looping LightSmoke set stays active from the start.
            particles.gameObject.SetActive(!loop);
        }
        return list;
    }

    /// <summary>
    /// A hoop on the left (-1) or right (1) side: posts slide between x = 8 and x = 3, with the
    /// net, the ring that the ball can hit, and the up and down goal triggers.
    /// </summary>
    static GameObject Hoop(string name, int side)
    {
        // The hoop starts at x = side * 8, so at -8 or 8, on its start marker at y 3.
        GameObject hoop = Obj(name, null, side * 8, 3);
        AnimationScript slide = hoop.AddComponent<AnimationScript>();
        slide.Duration = 0.4f;
        slide.PillerStartPos = Obj(name + "Start", null, side * 8, 3);
        // The stop marker is at x = side * 3, so the hoop slides 5 units inward.
        slide.PillerStopPos = Obj(name + "Stop", null, side * 3, 3);
        NetPillerScript net = hoop.AddComponent<NetPillerScript>();
        // Each part gets a Renderer, so Show can report its material colour.
        net.NetObj = Add<Renderer>("Net", hoop).gameObject;
        // The Cloth on the net is what Show reports as "net swinging" when its x acceleration is
        // non-zero.
        net.NetObj.AddComponent<Cloth>();
        net.NetInsideObj = Add<Renderer>("NetInside", hoop).gameObject;
        net.RingJointObj = Add<Renderer>("RingJoint", hoop).gameObject;
        net.PillerObj = Add<Renderer>("Post", hoop).gameObject;
        net.RingObj = Add<Renderer>("Ring", hoop).gameObject;
        net.JointObj1 = Add<Renderer>("Joint1", hoop).gameObject;
        net.JointObj2 = Add<Renderer>("Joint2", hoop).gameObject;
        net.RingObj.AddComponent<DetectSpringEffect>();
        net.BurnParticle = Add<ParticleSystem>("Burst", hoop);
        Add<ParticleSystem>("BurstInner", net.BurnParticle.gameObject);
        net.ParentObj = hoop;
        // The three reference points are root objects at the stop x, at y 3.2, 3 and 2.8.
        net.RefUpPos = Obj(name + "Up", null, side * 3, 3.2f);
        net.RefCenterPos = Obj(name + "Center", null, side * 3, 3);
        net.RefDownPos = Obj(name + "Down", null, side * 3, 2.8f);
        net.AppraisalText = Add<TextMesh>("AppraisalText", hoop);
        AnimationScript text = net.AppraisalText.gameObject.AddComponent<AnimationScript>();
        // The text markers are local to the hoop, at 1 and 2.5 units above it.
        text.TextStartPos = Obj("AppraisalStart", hoop, 0, 1);
        text.TextStopPos = Obj("AppraisalStop", hoop, 0, 2.5f);
        // The array keeps the order ring collider, up trigger, down trigger.
        net.Colliders = new[] { net.RingObj.AddComponent<Collider>(), Trigger("UpTrigger", hoop, true), Trigger("DownTrigger", hoop, false) };
        return hoop;
    }

    static Collider Trigger(string name, GameObject hoop, bool up)
    {
        // The up trigger sits at local y 0.3 and the down trigger at y -0.3.
        DetectGoal goal = Add<DetectGoal>(name, hoop, 0, up ? 0.3f : -0.3f);
        goal.isUpTrigger = up;
        goal.isDownTrigger = !up;
        // PillerObj is the hoop root, which is what the host's "enter" command compares with
        // GameManager.CurrentPiller.
        goal.PillerObj = hoop;
        return goal.gameObject.AddComponent<Collider>();
    }
}
