/*
 * Checks what the ad hub leaves behind after its static entry points are called and the stubbed
 * SDK callbacks are raised by hand, as the networks would. The observed results are the menu
 * button flags, the coins in UserData and PlayerPrefs, the menu text, the game state and the music
 * mute. Every test goes through Menu(), and some call Restart() before building a second menu.
 * PlayerPrefs values that start-up must see are written before Menu(). Every SDK answer is invoked
 * directly, so each assertion can follow its callback at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class AdsTests : Scene {

  [Fact]
  public void StartUpRestoresSavedStateAndStartsTheSdks() {
    PlayerPrefs.SetInt("_moreGamesCoinUsed", 1);
    Menu();
    Assert.False(MenuManager.Instance.MoreGamesVideoButtonEnabled);
    // The stub reports a zone available only when it was passed to Configure, so these checks
    // prove that start-up configured both zones.
    Assert.True(AdColony.IsVideoAvailable(PluginsConfiguration.AdColonyAndroidZoneIdGameOver));
    Assert.True(AdColony.IsVideoAvailable(PluginsConfiguration.AdColonyAndroidZoneIdButton));
    // The stub returns true only after Vungle.init has run.
    Assert.True(Vungle.isAdvertAvailable());
    Assert.NotNull(Chartboost.didFinishMoreAppsEvent);

    Restart();
    PlayerPrefs.DeleteAll();
    Menu();
    Assert.True(MenuManager.Instance.MoreGamesVideoButtonEnabled);
  }

  [Fact]
  public void DailyButtonComesBackOnlyOnAnotherDate() {
    PlayerPrefs.SetString("AddColonyTimeTicks", DateTime.Now.ToString("O"));
    Menu();
    Engine.Run(0.1f);
    Assert.False(MenuManager.Instance.DailyVideoButtonEnabled);

    Restart();
    PlayerPrefs.SetString("AddColonyTimeTicks", DateTime.Now.AddDays(-1).ToString("O"));
    Menu();
    Engine.Run(0.02f);
    Assert.True(MenuManager.Instance.DailyVideoButtonEnabled);
  }

  [Fact]
  public void MoreGamesPageMutesMusicUntilClosedAndGivesNoCoins() {
    Menu();
    AdsController.ShowMoreApps();
    Assert.True(MusicMuted);
    Chartboost.didFinishMoreAppsEvent("click");
    Assert.False(MusicMuted);
    Assert.Equal(0, UserData.coins);
  }

  [Fact]
  public void MoreGamesForCoinsPaysOnceEverOnClick() {
    Menu();
    AdsController.ShowMoreAppsForCoins();
    Chartboost.didFinishMoreAppsEvent("close");
    Assert.Equal(0, UserData.coins);
    Assert.True(MenuManager.Instance.MoreGamesVideoButtonEnabled);

    AdsController.ShowMoreAppsForCoins();
    Chartboost.didFinishMoreAppsEvent("click");
    Assert.Equal(500, UserData.coins);
    Assert.Equal(500, PlayerPrefs.GetInt("coins"));
    Assert.False(MenuManager.Instance.MoreGamesVideoButtonEnabled);

    Restart();
    Menu();
    Assert.False(MenuManager.Instance.MoreGamesVideoButtonEnabled);
    AdsController.ShowMoreAppsForCoins();
    AdsController.ShowMoreApps();
    Chartboost.didFinishMoreAppsEvent("click");
    // Still 500 after the restart: the reward is paid once ever, even when a for-coins request
    // comes before the click.
    Assert.Equal(500, UserData.coins);
  }

  [Fact]
  public void MoreGamesFailingToLoadSaysConnectionErrorAndBringsMusicBack() {
    Menu();
    AdsController.ShowMoreApps();
    Chartboost.didFailToCacheMoreAppsEvent();
    Assert.Equal("Connection Error", MenuManager.Instance.Text);
    Assert.False(MusicMuted);
  }

  [Fact]
  public void GameOverInterstitialPausesOnlyARunningGame() {
    Menu();
    AdsController.ShowGameOverAdvertisment();
    // In the Menu state the interstitial leaves the state unchanged.
    Assert.Equal(GameManager.EGameState.Menu, GameManager.Instance.State);

    GameManager.Instance.State = GameManager.EGameState.Run;
    AdsController.ShowGameOverAdvertisment();
    Assert.Equal(GameManager.EGameState.Pause, GameManager.Instance.State);
  }

  [Fact]
  public void FifthGameOverVideoNotShownBringsAnInterstitial() {
    AdsController ads = Menu();
    List<bool> told = new List<bool>();
    ads.OnAddColonyGameOverFinish = shown => told.Add(shown);
    GameManager.Instance.State = GameManager.EGameState.Run;
    // Four unshown videos in a row must leave a running game running.
    for (int i = 1; i <= 4; i++) {
      AdsController.PlayGameOverVideo();
      AdColony.OnVideoFinished(false);
    }
    Assert.Equal(GameManager.EGameState.Run, GameManager.Instance.State);

    AdsController.PlayGameOverVideo();
    AdColony.OnVideoFinished(true);
    Assert.Equal(GameManager.EGameState.Run, GameManager.Instance.State);
    // A shown video puts the counter back to 0, so unshown videos are counted only in a row.
    Assert.Equal(0, AdsController._gameOverAddCounter);

    // The counter is set straight to 4, so the next unshown video is the fifth. That pauses the
    // game and resets the counter.
    AdsController._gameOverAddCounter = 4;
    AdsController.PlayGameOverVideo();
    AdColony.OnVideoFinished(false);
    Assert.Equal(GameManager.EGameState.Pause, GameManager.Instance.State);
    Assert.Equal(0, AdsController._gameOverAddCounter);
    // Every finish reaches the listener with its shown flag: four unshown, one shown, one unshown.
    Assert.Equal(new[] { false, false, false, false, true, false }, told);
  }

  [Fact]
  public void DailyVideoPaysOncePerDayWhenShown() {
    AdsController ads = Menu();
    List<bool> told = new List<bool>();
    ads.OnAddColonyButtonFinish = shown => told.Add(shown);
    // One frame is played first so the scripts' Start has run before the button is pressed.
    Engine.Run(0.02f);
    AdsController.PlayButtonVideo();
    AdColony.OnVideoFinished(false);
    Assert.Equal(0, UserData.coins);
    Assert.True(MenuManager.Instance.DailyVideoButtonEnabled);

    AdsController.PlayButtonVideo();
    Assert.True(MusicMuted);
    AdColony.OnVideoFinished(true);
    Assert.Equal(1000, UserData.coins);
    Assert.Equal(1000, PlayerPrefs.GetInt("coins"));
    // The saved date is today's, which is what DailyButtonComesBackOnlyOnAnotherDate relies on to
    // keep the button hidden.
    Assert.Equal(DateTime.Now.Date, DateTime.ParseExact(PlayerPrefs.GetString("AddColonyTimeTicks"), "O", CultureInfo.InvariantCulture).Date);
    Assert.False(MenuManager.Instance.DailyVideoButtonEnabled);
    Assert.Equal(new[] { false, true }, told);

    Engine.Run(0.02f);
    AdsController.PlayButtonVideo();
    // After the day's reward, pressing again does not mute the music, which suggests no video is
    // started.
    Assert.False(MusicMuted);
    Assert.False(MenuManager.Instance.DailyVideoButtonEnabled);
  }

  [Fact]
  public void VideoThatCannotBeHadSaysConnectionError() {
    Menu();
    // Configure with no zone ids empties the stub's zone list, so every IsVideoAvailable check
    // returns false.
    AdColony.Configure(PluginsConfiguration.AdColonyAppVersion, PluginsConfiguration.AdColonyAndroidAppId);
    AdsController.PlayGameOverVideo();
    Assert.Equal("Connection Error", MenuManager.Instance.Text);

    MenuManager.SetText("");
    // Clearing started makes the stub's isAdvertAvailable return false.
    Vungle.started = false;
    AdsController.VungleShowVideo();
    Assert.Equal("Connection Error", MenuManager.Instance.Text);
    Assert.False(MusicMuted);
  }

  [Fact]
  public void VungleAdEndPaysAndBringsMusicBack() {
    Menu();
    AdsController.VungleShowVideo();
    Assert.True(MusicMuted);
    Vungle.onAdEndedEvent();
    Assert.False(MusicMuted);
    // A finished Vungle ad pays 100 coins and saves them.
    Assert.Equal(100, UserData.coins);
    Assert.Equal(100, PlayerPrefs.GetInt("coins"));
  }
}
