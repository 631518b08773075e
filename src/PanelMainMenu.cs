/*
 * Drives the main menu screen. On Start it activates Google Play Games, logs the screen to
 * analytics, registers the achievement table if Achieve isn't initialized yet, creates a top
 * banner ad, requests a Chartboost interstitial and plays the menu's entry tweens. Entry and exit
 * animations are chosen by tween group, 1 for showing and 2 for hiding. Scale tweens are searched
 * under this object and position tweens under BottomPanel. The sound and music toggles write their
 * new state to both SoundManager and PlayerData, and the music toggle also broadcasts TOGGLE_MUSIC
 * to listeners.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;
using Achievements;
using ChartboostSDK;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class PanelMainMenu : MonoBehaviour
{
    /// <summary>
    /// The child TweenPositions of this object in groups 1 and 2 slide in on ShowMenu and out on
    /// HideMenu. It must be assigned, because both methods read it without a check.
    /// </summary>
    public GameObject BottomPanel;
    public UILabel DebugText;
    public GoogleAnalyticsV3 googleAnalytics;
    /// <summary>
    /// Starts true. HideMenu and Hidden clear it and Shown sets it again; ShowMenu leaves it
    /// unchanged.
    /// </summary>
    public bool IsShown = true;

    /// <summary>
    /// Created lazily by ShowBanner and released in OnDestroy. A non-null value means a banner has
    /// already been created and requested.
    /// </summary>
    private BannerView _bannerView;
    // Use this for initialization
    void Start()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();
        googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName("Main Menu"));
        // Achieve.Instance is a singleton, so once Initialized is set, later runs of Start skip
        // defining the same properties and achievements again.
        if (!Achieve.Instance.Initialized)
        {
            SetupAchievements();
        }

        // Order on entry: banner first, then the interstitial request, then the entry tweens.
        ShowBanner();

        Chartboost.showInterstitial(CBLocation.HomeScreen);

        ShowMenu();

    }

    /// <summary>
    /// Hides and then destroys the ad banner together with this panel, so the banner does not
    /// outlive the menu.
    /// </summary>
    void OnDestroy()
    {
        if (this._bannerView != null)
        {
            this._bannerView.Hide();
            this._bannerView.Destroy();
        }
    }
    private void ShowBanner()
    {
        // The null guard makes repeated calls reuse the existing banner instead of stacking new
        // ones, such as the calls from the interstitial handlers.
        if (this._bannerView == null)
        {
            // Create a 320x50 banner at the top of the screen.
            this._bannerView = new BannerView("ca-app-pub-0000000000000000/0000000000", AdSize.Banner, AdPosition.Top);

            // The request carries a single targeting keyword, "unity".
            AdRequest request = new AdRequest.Builder().AddKeyword("unity").Build();

            // Register for ad events.
            this._bannerView.AdFailedToLoad += gamFailedToLoad;
            // Both handlers are attached before LoadAd so that a load result is delivered to them.
            // Both handlers have empty bodies.
            this._bannerView.AdLoaded += gamLoaded;
            this._bannerView.LoadAd(request);
            // Show is called straight after LoadAd, without waiting for the AdLoaded event.
            this._bannerView.Show();
        }
    }
    private void gamLoaded(object sender, System.EventArgs e)
    {
    }

    private void gamFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
    }
    /// <summary>
    /// Registers 27 progress properties: 6 each for score, clean rounds, combos and rounds, plus 3
    /// for the multiplier. Each property gets exactly one achievement. Every property starts at 0
    /// with a "&gt;" comparison against a target that rises along its series, so cup_score1 to
    /// cup_score6 use 1000, 2000, 5000, 10000, 20000 and 40000.
    /// </summary>
    private void SetupAchievements()
    {
        // Each one-element array names the only property its achievement refers to. These strings
        // must match the defineProperty names below exactly.
        string[] score1Props = { "cup_score1" };
        string[] score2Props = { "cup_score2" };
        string[] score3Props = { "cup_score3" };
        string[] score4Props = { "cup_score4" };
        string[] score5Props = { "cup_score5" };
        string[] score6Props = { "cup_score6" };
        string[] combo1Props = { "cup_combo1" };
        string[] combo2Props = { "cup_combo2" };
        string[] combo3Props = { "cup_combo3" };
        string[] combo4Props = { "cup_combo4" };
        string[] combo5Props = { "cup_combo5" };
        string[] combo6Props = { "cup_combo6" };
        string[] round1Props = { "cup_round1" };
        string[] round2Props = { "cup_round2" };
        string[] round3Props = { "cup_round3" };
        string[] round4Props = { "cup_round4" };
        string[] round5Props = { "cup_round5" };
        string[] round6Props = { "cup_round6" };
        string[] multiplier1Props = { "cup_multiplier1" };
        string[] multiplier2Props = { "cup_multiplier2" };
        string[] multiplier3Props = { "cup_multiplier3" };
        string[] clean1Props = { "cup_clean1" };
        string[] clean2Props = { "cup_clean2" };
        string[] clean3Props = { "cup_clean3" };
        string[] clean4Props = { "cup_clean4" };
        string[] clean5Props = { "cup_clean5" };
        string[] clean6Props = { "cup_clean6" };
        // All properties are defined here before any achievement refers to them further down.
        Achieve.Instance.defineProperty("cup_score1", 0, ">", 1000, "ACHIEVEMENT_ID_CUP_SCORE_1", null);
        Achieve.Instance.defineProperty("cup_score2", 0, ">", 2000, "ACHIEVEMENT_ID_CUP_SCORE_2", null);
        Achieve.Instance.defineProperty("cup_score3", 0, ">", 5000, "ACHIEVEMENT_ID_CUP_SCORE_3", null);
        Achieve.Instance.defineProperty("cup_score4", 0, ">", 10000, "ACHIEVEMENT_ID_CUP_SCORE_4", null);
        Achieve.Instance.defineProperty("cup_score5", 0, ">", 20000, "ACHIEVEMENT_ID_CUP_SCORE_5", null);
        Achieve.Instance.defineProperty("cup_score6", 0, ">", 40000, "ACHIEVEMENT_ID_CUP_SCORE_6", null);

        // Clean-round targets are 2, 5, 10, 15, 20 and 25.
        Achieve.Instance.defineProperty("cup_clean1", 0, ">", 2, "ACHIEVEMENT_ID_CUP_CLEAN_1", null);
        Achieve.Instance.defineProperty("cup_clean2", 0, ">", 5, "ACHIEVEMENT_ID_CUP_CLEAN_2", null);
        Achieve.Instance.defineProperty("cup_clean3", 0, ">", 10, "ACHIEVEMENT_ID_CUP_CLEAN_3", null);
        Achieve.Instance.defineProperty("cup_clean4", 0, ">", 15, "ACHIEVEMENT_ID_CUP_CLEAN_4", null);
        Achieve.Instance.defineProperty("cup_clean5", 0, ">", 20, "ACHIEVEMENT_ID_CUP_CLEAN_5", null);
        Achieve.Instance.defineProperty("cup_clean6", 0, ">", 25, "ACHIEVEMENT_ID_CUP_CLEAN_6", null);

        // The multiplier series has three tiers, with targets 2, 4 and 6.
        Achieve.Instance.defineProperty("cup_multiplier1", 0, ">", 2, "ACHIEVEMENT_ID_CUP_MULTIPLIER_1", null);
        Achieve.Instance.defineProperty("cup_multiplier2", 0, ">", 4, "ACHIEVEMENT_ID_CUP_MULTIPLIER_2", null);
        Achieve.Instance.defineProperty("cup_multiplier3", 0, ">", 6, "ACHIEVEMENT_ID_CUP_MULTIPLIER_3", null);

        // Combo targets rise in steps of 5, from 5 up to 30.
        Achieve.Instance.defineProperty("cup_combo1", 0, ">", 5, "ACHIEVEMENT_ID_CUP_COMBO_1", null);
        Achieve.Instance.defineProperty("cup_combo2", 0, ">", 10, "ACHIEVEMENT_ID_CUP_COMBO_2", null);
        Achieve.Instance.defineProperty("cup_combo3", 0, ">", 15, "ACHIEVEMENT_ID_CUP_COMBO_3", null);
        Achieve.Instance.defineProperty("cup_combo4", 0, ">", 20, "ACHIEVEMENT_ID_CUP_COMBO_4", null);
        Achieve.Instance.defineProperty("cup_combo5", 0, ">", 25, "ACHIEVEMENT_ID_CUP_COMBO_5", null);
        Achieve.Instance.defineProperty("cup_combo6", 0, ">", 30, "ACHIEVEMENT_ID_CUP_COMBO_6", null);

        // Round targets are 5, 8, 12, 18, 22 and 30.
        Achieve.Instance.defineProperty("cup_round1", 0, ">", 5, "ACHIEVEMENT_ID_CUP_ROUND_1", null);
        Achieve.Instance.defineProperty("cup_round2", 0, ">", 8, "ACHIEVEMENT_ID_CUP_ROUND_2", null);
        Achieve.Instance.defineProperty("cup_round3", 0, ">", 12, "ACHIEVEMENT_ID_CUP_ROUND_3", null);
        Achieve.Instance.defineProperty("cup_round4", 0, ">", 18, "ACHIEVEMENT_ID_CUP_ROUND_4", null);
        Achieve.Instance.defineProperty("cup_round5", 0, ">", 22, "ACHIEVEMENT_ID_CUP_ROUND_5", null);
        Achieve.Instance.defineProperty("cup_round6", 0, ">", 30, "ACHIEVEMENT_ID_CUP_ROUND_6", null);

        //SCORES
        Achieve.Instance.defineAchievement("ScoreKiller1", score1Props);
        Achieve.Instance.defineAchievement("ScoreKiller2", score2Props);
        Achieve.Instance.defineAchievement("ScoreKiller3", score3Props);
        Achieve.Instance.defineAchievement("ScoreKiller4", score4Props);
        Achieve.Instance.defineAchievement("ScoreKiller5", score5Props);
        Achieve.Instance.defineAchievement("ScoreKiller6", score6Props);

        //COMBOS
        Achieve.Instance.defineAchievement("HitKiller1", combo1Props);
        Achieve.Instance.defineAchievement("HitKiller2", combo2Props);
        Achieve.Instance.defineAchievement("HitKiller3", combo3Props);
        Achieve.Instance.defineAchievement("HitKiller4", combo4Props);
        Achieve.Instance.defineAchievement("HitKiller5", combo5Props);
        Achieve.Instance.defineAchievement("HitKiller6", combo6Props);

        //ROUNDS
        Achieve.Instance.defineAchievement("RoundKiller1", round1Props);
        Achieve.Instance.defineAchievement("RoundKiller2", round2Props);
        Achieve.Instance.defineAchievement("RoundKiller3", round3Props);
        Achieve.Instance.defineAchievement("RoundKiller4", round4Props);
        Achieve.Instance.defineAchievement("RoundKiller5", round5Props);
        Achieve.Instance.defineAchievement("RoundKiller6", round6Props);

        //MULTIPLIER
        Achieve.Instance.defineAchievement("MultiplierKiller1", multiplier1Props);
        Achieve.Instance.defineAchievement("MultiplierKiller2", multiplier2Props);
        Achieve.Instance.defineAchievement("MultiplierKiller3", multiplier3Props);

        //CLEAN ROUNDS
        Achieve.Instance.defineAchievement("CleanKiller1", clean1Props);
        Achieve.Instance.defineAchievement("CleanKiller2", clean2Props);
        Achieve.Instance.defineAchievement("CleanKiller3", clean3Props);
        Achieve.Instance.defineAchievement("CleanKiller4", clean4Props);
        Achieve.Instance.defineAchievement("CleanKiller5", clean5Props);
        Achieve.Instance.defineAchievement("CleanKiller6", clean6Props);
        // Set only after every definition has been made, so that the guard in Start skips this
        // method when the menu loads again.
        Achieve.Instance.Initialized = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsShown)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {

            }
        }

    }
    /// <summary>
    /// Replays every group-1 tween from its start: scale tweens anywhere under this panel, and
    /// position tweens only under BottomPanel. Calling ResetToBeginning before PlayForward makes
    /// the entry animation run in full even if it has already played. IsShown is not changed here.
    /// </summary>
    public void ShowMenu()
    {
        TweenScale[] scaleTweens;
        // Without the includeInactive argument, GetComponentsInChildren skips inactive objects, so
        // tweens on disabled children are neither reset nor played.
        scaleTweens = gameObject.GetComponentsInChildren<TweenScale>();

        for (int i = 0; i < scaleTweens.Length; i++)
        {
            if (scaleTweens[i].tweenGroup == 1)
            {
                scaleTweens[i].ResetToBeginning();
                scaleTweens[i].PlayForward();
            }
        }

        TweenPosition[] positionTweens;
        positionTweens = BottomPanel.gameObject.GetComponentsInChildren<TweenPosition>();
        for (int i = 0; i < positionTweens.Length; i++)
        {
            if (positionTweens[i].tweenGroup == 1)
            {
                positionTweens[i].ResetToBeginning();
                positionTweens[i].PlayForward();
            }
        }
    }
    /// <summary>
    /// Mirrors ShowMenu with group 2, playing the exit tweens forward from their start. IsShown is
    /// cleared at once, before the tweens finish.
    /// </summary>
    public void HideMenu()
    {
        IsShown = false;
        TweenScale[] scaleTweens;
        scaleTweens = gameObject.GetComponentsInChildren<TweenScale>();

        for (int i = 0; i < scaleTweens.Length; i++)
        {
            if (scaleTweens[i].tweenGroup == 2)
            {
                scaleTweens[i].ResetToBeginning();
                scaleTweens[i].PlayForward();
            }
        }

        TweenPosition[] positionTweens;
        positionTweens = BottomPanel.gameObject.GetComponentsInChildren<TweenPosition>();
        for (int i = 0; i < positionTweens.Length; i++)
        {
            if (positionTweens[i].tweenGroup == 2)
            {
                positionTweens[i].ResetToBeginning();
                positionTweens[i].PlayForward();
            }
        }
    }
    /// <summary>
    /// Hidden and Shown only set IsShown and play no tween.
    /// </summary>
    public void Hidden()
    {
        IsShown = false;
    }
    public void Shown()
    {
        IsShown = true;
    }
    /// <summary>
    /// The negated current flag is saved first and then applied, so PlayerData and SoundManager end
    /// with the same value. For example, with sound on, false is saved and IsSoundActive becomes
    /// false. No event is broadcast for sound.
    /// </summary>
    public void ToggleSound()
    {
        PlayerData.Instance.SetSound(!SoundManager.Instance.IsSoundActive);
        SoundManager.Instance.IsSoundActive = !SoundManager.Instance.IsSoundActive;
    }

    /// <summary>
    /// The flag is flipped before it is saved and broadcast. The TOGGLE_MUSIC listeners in
    /// RootUICamera and UIMusicController read IsMusicActive inside their handlers, so they see the
    /// new value.
    /// </summary>
    public void ToggleMusic()
    {
        SoundManager.Instance.IsMusicActive = !SoundManager.Instance.IsMusicActive;
        PlayerData.Instance.SetMusic(SoundManager.Instance.IsMusicActive);
        Messenger.Broadcast(GameEvent.TOGGLE_MUSIC);
    }
    /// <summary>
    /// Turns on every UIButton in the active children; buttons under inactive objects are not found
    /// and keep their state.
    /// </summary>
    public void EnableButtons()
    {
        UIButton[] buttons;
        buttons = gameObject.GetComponentsInChildren<UIButton>();

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].isEnabled = true;
        }
    }
    /// <summary>
    /// Counterpart of EnableButtons, turning off every UIButton found in the active children.
    /// </summary>
    public void DisableButtons()
    {
        UIButton[] buttons;
        buttons = gameObject.GetComponentsInChildren<UIButton>();

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].isEnabled = false;
        }
    }

   
    /// <summary>
    /// The dismissed, load-failed and closed interstitial callbacks all do the same two things.
    /// They restore the banner, which creates nothing if one already exists, and replay the entry
    /// tweens. The displayed callback does nothing.
    /// </summary>
    private void InterstitialDissmised(CBLocation obj)
    {
        ShowBanner();
        ShowMenu();
    }

    private void InterstitialLoadFailed(CBLocation arg1, CBImpressionError arg2)
    {
        ShowBanner();
        ShowMenu();
    }

    private void InterstitialDisplayed(CBLocation obj)
    {

    }

    private void InterstitialClosed(CBLocation obj)
    {
        ShowBanner();
        ShowMenu();
    }
}
