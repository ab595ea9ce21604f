/*
 * Wraps several ad and analytics SDKs in one MonoBehaviour and runs a once-per-day rewarded video
 * plus a one-time coin reward for the Chartboost more-apps page. Awake restores saved state from
 * PlayerPrefs, pushes button visibility to MenuManager and initialises each SDK. Static Show and
 * Play methods start ads, and SDK callbacks on this instance restore music and grant coins through
 * UserData. Which AdColony callback branch runs depends on the static _gameOverAd flag, which the
 * last Play method set. Update enables the daily button by comparing _lastAdTime with today's
 * local date.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using System.Globalization;



public sealed class AdsController : MonoBehaviour
{
    /// <summary>
    /// Callback shape for both AdColony completions; the bool is the SDK's ad_was_shown value,
    /// passed through unchanged.
    /// </summary>
    public delegate void AdcolonyFinishedDelegate(bool shown);
    public AdcolonyFinishedDelegate OnAddColonyGameOverFinish = null;
    public AdcolonyFinishedDelegate OnAddColonyButtonFinish = null;
    
    /// <summary>
    /// Local time of the last completed daily-button video. DateTime.MinValue means none is
    /// recorded, so the date check treats the button as available.
    /// </summary>
    private DateTime _lastAdTime = DateTime.MinValue;
    /// <summary>
    /// Counts PlayGameOverVideo calls, including calls where no video was available;
    /// OnVideoFinished resets it once it passes 4.
    /// </summary>
    public static int _gameOverAddCounter = 0;
    /// <summary>
    /// Update flips this back to true when the local date changes.
    /// </summary>
    private static bool _adColonyButtonActive = false;
    private static bool _moreGamesCoinUsed = false;
    private static bool _adChartboostCoins = false;

    /// <summary>
    /// True when the latest AdColony request came from the game-over path and false for the daily
    /// button; OnVideoFinished branches on it.
    /// </summary>
    private static bool _gameOverAd = false;

    static String LastAdTimeText = String.Empty;

    void Awake()
    {

      _moreGamesCoinUsed = PlayerPrefs.GetInt("_moreGamesCoinUsed") == 1;
      // Requires MenuManager.Instance to exist before this Awake runs.
      MenuManager.Instance.MoreGamesVideoButtonEnabled = !_moreGamesCoinUsed;

      // PlayerPrefs returns an empty string for a missing key, so a first run takes the MinValue
      // branch. OnVideoFinished writes this value in the round-trip "O" format, and ParseExact
      // throws FormatException on any other text.
      LastAdTimeText = PlayerPrefs.GetString("AddColonyTimeTicks");
      if (LastAdTimeText != String.Empty)
      {
        _lastAdTime = DateTime.ParseExact(LastAdTimeText, "O", CultureInfo.InvariantCulture);
      }
      else
      {
        _lastAdTime = DateTime.MinValue;
      }

      // Only disables the button when the last video was today; an earlier date is left to Update,
      // which enables the button on the first frame.
      if (_lastAdTime.Date == DateTime.Now.Date)
      {
        _adColonyButtonActive = false;
        MenuManager.Instance.DailyVideoButtonEnabled = _adColonyButtonActive;
      }

       AdColonyInit(); 
       ChartboostInit();
       VungleInit();
       FlurryInit();
       UpsightInit();
    }

  
    void Update()
    {
      if (!_adColonyButtonActive)
      {
        // Example: a video finished at 23:50 disables the button; at local midnight the dates
        // differ, and the next frame re-enables it.
        if (_lastAdTime.Date != DateTime.Now.Date)
        {
          _adColonyButtonActive = true;
          MenuManager.Instance.DailyVideoButtonEnabled = _adColonyButtonActive;
        }
      }
    }

    void ChartboostInit()
    {
        Chartboost.init(PluginsConfiguration.chartboostAndroidId, PluginsConfiguration.chartboostAndroidSignature, PluginsConfiguration.chartboostIOSId, PluginsConfiguration.chartboostIOSSiganture, true);

        // OnInterstitialCached shows any cached interstitial at once, so caching is how an
        // interstitial gets requested.
        Chartboost.didCacheInterstitialEvent += OnInterstitialCached;
        Chartboost.didFinishMoreAppsEvent += OnMoreAppsClose;
        Chartboost.didFailToCacheMoreAppsEvent += OnMoreAppsFailedToLoad;

        Chartboost.cacheMoreApps();
    }

    public static void ShowMoreApps()
    {
        // Clears the reward flag, so closing this plain more-apps page never pays coins.
        _adChartboostCoins = false;
        Audio.EnableMusic(false);
        Chartboost.showMoreApps();
    }

    public static void ShowMoreAppsForCoins()
    {
      // The reward is one-time: once OnMoreAppsClose sets and stores _moreGamesCoinUsed, further
      // calls do nothing.
      if (!_moreGamesCoinUsed)
      {
        _adChartboostCoins = true;
        Chartboost.showMoreApps();
      }
    }

    void OnMoreAppsClose(string reason)
    {
        Audio.EnableMusic(true);
        // Pays 500 coins only when the page was opened for coins and closed with the "click"
        // reason; other reasons only restore music.
        if (_adChartboostCoins && reason == "click")
        {
          _moreGamesCoinUsed = true;
          PlayerPrefs.SetInt("_moreGamesCoinUsed", _moreGamesCoinUsed ? 1 : 0);
          MenuManager.Instance.MoreGamesVideoButtonEnabled = !_moreGamesCoinUsed;

          UserData.coins += 500;
          UserData.Save();
        }
    }

    void OnMoreAppsFailedToLoad()
    {
      MenuManager.SetText("Connection Error");
        Audio.EnableMusic(true);
    }

    public static void ShowGameOverAdvertisment()
    {
        // Only requests caching; the interstitial appears when OnInterstitialCached fires.
        Chartboost.cacheInterstitial(CBLocation.GameOver);
    }

    void OnInterstitialCached(CBLocation LocationInfo)
    {
      // Shows the GameOver location whatever location the event reports, and pauses the HUD when
      // gameplay is running.
      Chartboost.showInterstitial(CBLocation.GameOver);

      if (GameManager.Instance.State == GameManager.EGameState.Run)
        NGuiHud.Instance.OnPause();
    }

    void AdColonyInit()
    {
      AdColony.OnVideoFinished = OnVideoFinished;
      AdColony.Configure( PluginsConfiguration.AdColonyAppVersion,
                          PluginsConfiguration.AdColonyAndroidAppId,
                          new string[] { PluginsConfiguration.AdColonyAndroidZoneIdGameOver,PluginsConfiguration.AdColonyAndroidZoneIdButton });
    }


    static void PlayAVideo(string zoneID)
    {
      // Music is muted only when a video actually starts; OnVideoFinished turns it back on.
      if (AdColony.IsVideoAvailable(zoneID))
      {
        AdColony.ShowVideoAd(zoneID);
        Audio.EnableMusic(false);
      }
      else
      {
        MenuManager.SetText("Connection Error");
      }
    }

    public static void PlayGameOverVideo()
    {
        // The counter and flag are set before availability is checked, so a failed attempt still
        // counts toward the fallback.
        _gameOverAddCounter++;
        _gameOverAd = true;
        
        PlayAVideo(PluginsConfiguration.AdColonyAndroidZoneIdGameOver);
    }

    public static void PlayButtonVideo()
    {
      if (_adColonyButtonActive)
      {
        _gameOverAd = false;
        PlayAVideo(PluginsConfiguration.AdColonyAndroidZoneIdButton);
      }
    }

    void OnVideoFinished(bool ad_was_shown)
    {
      Audio.EnableMusic(true);

      if (_gameOverAd)
      {
        // Example: on the fifth counted game-over video the counter is 5. If AdColony reports no
        // ad shown, a Chartboost interstitial is requested instead, and the counter returns to 0
        // either way.
        if (_gameOverAddCounter > 4)
        {
            if (!ad_was_shown)
            {
                ShowGameOverAdvertisment();
            }

            _gameOverAddCounter = 0;
        }

        if (OnAddColonyGameOverFinish != null)
            OnAddColonyGameOverFinish(ad_was_shown);
      }
      else
      {
        if (OnAddColonyButtonFinish != null)
          OnAddColonyButtonFinish(ad_was_shown);

        if (ad_was_shown)
        {
          _adColonyButtonActive = false;
          MenuManager.Instance.DailyVideoButtonEnabled = _adColonyButtonActive;

          _lastAdTime = DateTime.Now;

          // Storing the time with "O" lets Awake parse it back exactly after a restart.
          PlayerPrefs.SetString("AddColonyTimeTicks", _lastAdTime.ToString("O"));

          UserData.coins += 1000;
          UserData.Save();
        }
      }
    }

    void VungleInit()
    {
        
        Vungle.init(PluginsConfiguration.vungleAndroidId, PluginsConfiguration.vungleIOSId);

        Vungle.onAdEndedEvent += OnVungleAdEnd;
    }

    void OnVungleAdEnd()
    {
        Audio.EnableMusic(true);
        // Pays 100 coins on every Vungle ad end, with no daily or one-time limit in this class.
        UserData.coins += 100;
        UserData.Save();
    }

    public static void VungleShowVideo()
    {
      if (Vungle.isAdvertAvailable())
      {
        Vungle.displayAdvert(false);
        Audio.EnableMusic(false);
      }
      else
      {
        MenuManager.SetText("Connection Error");
      }
        
    }

    void FlurryInit()
    {
        FlurryAndroid.onStartSession(PluginsConfiguration.flurryAndroidKey, true, true);
    }

    /// <summary>
    /// Static wrappers let callers log Flurry events without calling the Android plugin directly;
    /// isTimed defaults to an untimed event.
    /// </summary>
    public static void FlurryLogEvent(string eventName, bool isTimed = false)
    {
        FlurryAndroid.logEvent(eventName, isTimed);
    }

    public static void FlurryLogEvent(string eventName, Dictionary<string,string> dict, bool isTimed = false)
    {
        FlurryAndroid.logEvent(eventName, dict, isTimed);
    }

    public static void FlurryEndTimedEvent(string eventName, Dictionary<string, string> parameters)
    {
        FlurryAndroid.endTimedEvent(eventName, parameters);
    }

  void UpsightInit()
  {
      Upsight.init(PluginsConfiguration.UpsightAndroidAppToken , PluginsConfiguration.UpsightAndroidAppSecret  , PluginsConfiguration.UpsightAndroidGCMProjectNumber);
      Upsight.registerForPushNotifications();

      Upsight.requestAppOpen();
    }

  void OnApplicationPause(bool pauseStatus)
  {
    // Runs on resume, when pauseStatus is false, so each return to the app sends another app-open
    // request.
    if (pauseStatus == false)
    {
      Upsight.requestAppOpen();
    }
  }


}
