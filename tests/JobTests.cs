/*
 * Plays the game through the Play helpers with string commands: a screen or object name and its
 * method, "wait" with seconds of game time, a key such as "C", or "gizmos" with an object name.
 * After each step the tests check the listed screens, the saved PlayerPrefs and GameConstants
 * values, the lines the host printed, and the state of objects found in the scene. Some tests set
 * unlock counts or clear prefs before running, so their expectations hold no matter what earlier
 * tests saved. Order inside a test matters, because each command acts on the screen or round that
 * the one before it left open.
 */
using System;
using System.IO;
using System.Linq;
using HWRWeaponSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test for each job of the game, played through the host as a user plays it.</summary>
public class JobTests : Play
{
    [Fact]
    public void MainMenuOpensEachScreenInItsPlace()
    {
        // After each click only the newly opened clone should be listed, so the previous screen
        // must be gone.
        Run("MainMenu.Btn_Play");
        Assert.Equal(new[] { "ModeSelection(Clone)" }, Screens());
        Run("ModeSelection.Btn_Back", "MainMenu.Btn_Settings");
        Assert.Equal(new[] { "SettingsMenu(Clone)" }, Screens());
        Run("SettingMenu.Btn_Back", "MainMenu.Btn_Exit");
        Assert.Equal(new[] { "ExitMenu(Clone)" }, Screens());
    }

    [Fact]
    public void RateUsAndMoreGamesShowAnAdThenOpenTheStore()
    {
        Run("MainMenu.Btn_RateUs", "MainMenu.Btn_MoreGames");
        // Each button shows an interstitial first, then plays the click sound, then opens its
        // store address; because both clicks are checked in order, the three lines appear twice.
        AssertPrintedInOrder("AdMob interstitial shown", "Sound: btnClick", "OpenURL: " + GameConstants.rateUs,
            "AdMob interstitial shown", "Sound: btnClick", "OpenURL: " + GameConstants.moreGames);
    }

    [Fact]
    public void SettingsToggleTheSavedSoundAndMusicFlags()
    {
        // Settings is opened a second time, so the menu checked below is a fresh one that reads
        // the flags back from PlayerPrefs; the off sprites can only appear if the toggles were
        // saved.
        Run("MainMenu.Btn_Settings", "SettingMenu.Btn_Sound", "SettingMenu.Btn_Music", "SettingMenu.Btn_Back", "MainMenu.Btn_Settings");
        SettingMenu menu = Find<SettingMenu>();
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.Key_Sound));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.Key_Music));
        Assert.Equal("sound_off", menu.soundBtn.GetComponent<Image>().sprite.name);
        Assert.Equal("music_off", menu.musicBtn.GetComponent<Image>().sprite.name);
        Assert.Equal(0f, Find<SoundManager>()._music.volume);
        ClearPrinted();
        // Turning sound back on must not print a click for that same press; the music and back
        // presses that follow do print one, because sound is on by then.
        Run("SettingMenu.Btn_Sound");
        Assert.DoesNotContain("Sound:", Printed);
        Run("SettingMenu.Btn_Music", "SettingMenu.Btn_Back");
        Assert.Contains("Sound: btnClick", Printed);
        Assert.Equal("sound_on", menu.soundBtn.GetComponent<Image>().sprite.name);
        Assert.Equal(1f, Find<SoundManager>()._music.volume);
        Assert.Equal(new[] { "MainMenu(Clone)" }, Screens());
    }

    [Fact]
    public void ExitDialogNoReturnsAndYesEndsTheHost()
    {
        // Feeds the host's console one command per line: No goes back to the main menu, Yes sets
        // Engine.quitting, and the trailing Btn_Play must never open ModeSelection.
        Console.SetIn(new StringReader("MainMenu.Btn_Exit\nExitMenu.Btn_No\nMainMenu.Btn_Exit\nExitMenu.Btn_Yes\nMainMenu.Btn_Play\n"));
        Host.Main();
        Assert.True(Engine.quitting);
        AssertPrintedInOrder("[screens] ExitMenu(Clone)", "[screens] MainMenu(Clone)", "[screens] ExitMenu(Clone)");
        Assert.DoesNotContain("ModeSelection(Clone)", Printed);
    }

    [Fact]
    public void ModeSelectionSavesTheModeAndOpensItsScreen()
    {
        // The modes are stored as numbers: time trial 0, survival 1, classic 2; survival skips
        // level selection and goes straight to the free missiles screen.
        Run("MainMenu.Btn_Play", "ModeSelection.Btn_TimeTrail");
        Assert.Equal(0, GameConstants.ModeSelected);
        Assert.Equal(new[] { "LevelSelection(Clone)" }, Screens());
        Run("LevelSelection.Btn_Back", "ModeSelection.Btn_SurvivalMode");
        Assert.Equal(1, GameConstants.ModeSelected);
        Assert.Equal(new[] { "GetFreeMissiles(Clone)" }, Screens());
        Run("GetFreeMissiles.Btn_Back", "ModeSelection.Btn_ClassicMode");
        Assert.Equal(2, GameConstants.ModeSelected);
        Assert.Equal(new[] { "LevelSelection(Clone)" }, Screens());
        Run("LevelSelection.Btn_Back", "ModeSelection.Btn_Back");
        Assert.Equal(new[] { "MainMenu(Clone)" }, Screens());
    }

    [Theory]
    [InlineData("Btn_TimeTrail")]
    [InlineData("Btn_ClassicMode")]
    public void LevelSelectionOpensOnlyUnlockedLevels(string mode)
    {
        // Only the mode under test gets three unlocked levels and the other keeps one, so seeing
        // three unlocked can only come from the selected mode's own counter.
        GameConstants.UnlockedLevels_TimeTrail = mode == "Btn_TimeTrail" ? 3 : 1;
        GameConstants.UnlockedLevels_ClassicMode = mode == "Btn_ClassicMode" ? 3 : 1;
        Run("MainMenu.Btn_Play", "ModeSelection." + mode);
        // Levels 1 to 3 are expected to show the unlocked sprite and levels 4 to 15 the locked
        // one.
        Assert.Equal(Enumerable.Range(1, 15).Select(i => i <= 3 ? "unlocked" : "locked"),
            Enumerable.Range(1, 15).Select(i => GameObject.Find("Level" + i).GetComponent<Image>().sprite.name));
        ClearPrinted();
        // A locked level logs its number and shows an ad but leaves LevelSelected at 1, while an
        // unlocked level stores its number and opens the free missiles screen.
        Run("Level4.LevelClicked");
        AssertPrintedInOrder("Level Locked : 4", "AdMob interstitial shown");
        Assert.Equal(1, GameConstants.LevelSelected);
        Run("Level3.LevelClicked");
        Assert.Equal(3, GameConstants.LevelSelected);
        Assert.Equal(new[] { "GetFreeMissiles(Clone)" }, Screens());
    }

    [Fact]
    public void FreeMissilesAreEarnedByAFinishedVideo()
    {
        Run("MainMenu.Btn_Play", "ModeSelection.Btn_SurvivalMode");
        int before = GameConstants.ExtraMissiles;
        // A finished rewarded video adds AdsManager.rewardedMissiles to the saved count, and the
        // screen text shows the new total.
        Run("GetFreeMissiles.Btn_WatchVideo");
        Assert.Equal(before + AdsManager.rewardedMissiles, GameConstants.ExtraMissiles);
        Assert.Equal(GameConstants.ExtraMissiles.ToString(), Find<GetFreeMissiles>()._missileCount.text);
        Run("GetFreeMissiles.Btn_Back", "ModeSelection.Btn_SurvivalMode", "GetFreeMissiles.Btn_Next");
        Assert.Equal(new[] { "LoadingPannel(Clone)" }, Screens());
    }

    [Fact]
    public void LoadingPanelTurnsItsSpinnerAndLoadsTheRound()
    {
        Run("MainMenu.Btn_Play", "ModeSelection.Btn_SurvivalMode", "GetFreeMissiles.Btn_Next");
        Transform spinner = Find<SelfRotaion>().transform;
        // The spinner reads -10 degrees about z just after the panel opens and -20 after a 0.02 s
        // wait, by which time the loaded level has changed from 0 to 1.
        Assert.Equal(Quaternion.Euler(0, 0, -10), spinner.localRotation);
        Assert.Equal(0, Application.loadedLevel);
        Run("wait 0.02");
        Assert.Equal(Quaternion.Euler(0, 0, -20), spinner.localRotation);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void RoundPlacesThePlayerAndSpawnsTheFirstWaveAfterASecond()
    {
        GameConstants.UnlockedLevels_ClassicMode = 2;
        // In classic level 2, after 0.9 s the player stands at Start2 and no enemy exists yet; 0.2
        // s later, past the one-second mark, five enemies appear with z between 29 and 30.
        Run("MainMenu.Btn_Play", "ModeSelection.Btn_ClassicMode", "Level2.LevelClicked", "GetFreeMissiles.Btn_Next", "wait 0.9");
        Assert.True(GameConstants.isGameStarts);
        Assert.Equal(GameObject.Find("Start2").transform.position, GameObject.Find("Player").transform.position);
        Assert.Empty(Enemies());
        Run("wait 0.2");
        Assert.Equal(5, Enemies().Length);
        Assert.Equal(5, Find<EnemyCount>().enemyGenerated);
        Assert.All(Enemies(), e => Assert.InRange(e.transform.position.z, 29f, 30f));
        MyEnemy runner = Find<MyEnemy>();
        float distance = DistanceToPlayer(runner);
        Run("wait 1");
        // Over one second the ground enemy closes about 2 units on the player, compared to one
        // decimal place.
        Assert.Equal(distance - 2, DistanceToPlayer(runner), 1);
    }

    [Fact]
    public void DragonAttacksAndFallsAfterTwoHits()
    {
        StartRound("Btn_ClassicMode");
        MyDragon dragon = Find<MyDragon>();
        // Right after the round starts, the dragon's attack plays its sound, switches on its flame
        // aimed straight at the player, and brings player health below 100.
        Assert.Contains("Sound: enemyAttack", Printed);
        Assert.True(dragon.particleFlame.activeSelf);
        Assert.Equal(Quaternion.LookRotation(GameObject.Find("Player").transform.position - dragon.particleFlame.transform.position), dragon.particleFlame.transform.rotation);
        Assert.True(Find<InGameController>()._playerHealth.value < 100);
        Run("wait 3");
        Assert.False(dragon.particleFlame.activeSelf);
        // Each hit takes 50 health, so the first hit leaves 50 and the second brings it to 0.
        FireUntil(() => dragon._sldrenemyHealth.value < 100);
        Assert.Equal(50, dragon._sldrenemyHealth.value);
        ClearPrinted();
        FireUntil(() => dragon._sldrenemyHealth.value == 0);
        Assert.Contains("Sound: enemyDie", Printed);
        // On death, gravity and the collider are switched on so the body falls; 3 s later the kill
        // is logged with count 5, and the dragon compares equal to null because it has been
        // destroyed.
        Assert.True(dragon.GetComponent<Rigidbody>().useGravity);
        Assert.True(dragon.GetComponent<BoxCollider>().enabled);
        Run("wait 3");
        Assert.Contains("EnemyKilled5", Printed);
        Assert.True(dragon == null);
    }

    [Fact]
    public void GroundEnemyRunsAtThePlayerAttacksAndDiesOfOneHit()
    {
        StartRound("Btn_TimeTrail");
        MyEnemy runner = Find<MyEnemy>();
        Run("wait 16");
        // After 16 s the runner has stopped between 4.9 and 5 units from the player and has done
        // damage.
        Assert.InRange(DistanceToPlayer(runner), 4.9f, 5f);
        Assert.True(Find<InGameController>()._playerHealth.value < 100);
        ClearPrinted();
        // A single missile kills the runner, and 3 s after the kill two enemies are left.
        Run("FireMissile.Btn_FireMissile", "wait 1");
        AssertPrintedInOrder("Missile hit GroundEnemy(Clone)", "EnemyKilled1");
        Run("wait 3");
        Assert.Equal(2, Enemies().Length);
    }

    [Fact]
    public void WeaponsFindTheTankAfterASecondAndHitTheNearestEnemy()
    {
        // A missile fired 0.5 s into the round hits nothing, since the weapons have not found the
        // tank yet; a second later a bullet kills the nearest ground enemy, and a missile after
        // that hits the next one.
        Run("MainMenu.Btn_Play", "ModeSelection.Btn_TimeTrail", "Level1.LevelClicked", "GetFreeMissiles.Btn_Next", "wait 0.5", "FireMissile.Btn_FireMissile");
        Assert.DoesNotContain("hit", Printed);
        Run("wait 1", "FireMissile.Btn_FireBullet", "wait 1", "FireMissile.Btn_FireMissile");
        AssertPrintedInOrder("Player", "Bullet hit GroundEnemy(Clone)", "EnemyKilled1", "Missile hit GroundEnemy(Clone)");
    }

    [Fact]
    public void RoundEndsInGameOverWhenHealthRunsOut()
    {
        StartRound("Btn_ClassicMode");
        // Left alone for 60 s in classic mode, the attacks drain health to 0, and the log shows
        // health 0, then the player death sound, then the game over sound.
        Run("wait 60");
        Assert.True(GameConstants.isGameOver);
        Assert.Equal(0, Find<InGameController>()._playerHealth.value);
        AssertPrintedInOrder("PlayerHealth0", "Sound: plyrDie", "Sound: gameOver");
        Assert.Contains("GameOverPanel", Screens());
    }

    [Fact]
    public void RoundEndsInMissionCompleteWhenAllEnemiesAreKilled()
    {
        StartRound("Btn_ClassicMode");
        // Firing until every enemy is dead must complete the mission without setting game over.
        FireUntil(() => GameConstants.isGameCompleted);
        Assert.False(GameConstants.isGameOver);
        Assert.Contains("Sound: gameCompleted", Printed);
        Assert.Contains("MissionSuccessPanel", Screens());
    }

    [Fact]
    public void PauseStopsTheAttacksAndHomeAndRestartReload()
    {
        StartRound("Btn_ClassicMode");
        MyDragon dragon = Find<MyDragon>();
        Run("CommanButtons.Btn_Pause");
        Assert.True(GameConstants.isGamePaused);
        Assert.Contains("PausePanel", Screens());
        float health = Find<InGameController>()._playerHealth.value;
        // While paused, 30 s of waiting must leave player health unchanged.
        Run("wait 30");
        Assert.Equal(health, Find<InGameController>()._playerHealth.value);
        Run("CommanButtons.Btn_Resume");
        Assert.False(GameConstants.isGamePaused);
        Assert.DoesNotContain("PausePanel", Screens());
        // Restart reloads level 1 and destroys the old dragon, and a second later the new round
        // has started; Home then clears isGameStarts and returns to the main menu.
        Run("CommanButtons.Btn_Restart", "wait 1");
        Assert.True(dragon == null);
        Assert.True(GameConstants.isGameStarts);
        Assert.Equal(1, Application.loadedLevel);
        Run("CommanButtons.Btn_Home");
        Assert.False(GameConstants.isGameStarts);
        Assert.Equal(new[] { "MainMenu(Clone)" }, Screens());
    }

    [Fact]
    public void InRoundLoadingPanelFillsItsBarAndLoadsTheScene()
    {
        StartRound("Btn_SurvivalMode");
        // The in-round loading panel replaces the pause panel and sits beside the health bar;
        // within 3 s its bar and text reach 100, and LoadLevel 0 loads scene 0.
        Run("CommanButtons.Btn_Pause", "loading2.SetButtons");
        Assert.Equal(new[] { "PlayerHealth", "LoadingPanel" }, Screens());
        Assert.True(GameObject.Find("LoadingBar").activeSelf);
        Run("wait 3");
        Assert.Equal("100", GameObject.Find("LoadingText").GetComponent<Text>().text);
        Assert.Equal(100, GameObject.Find("LoadingBar").GetComponent<Slider>().value);
        Run("loading2.LoadLevel 0");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void GameConstantsDefaultsAndOneInstanceKeptAcrossLoads()
    {
        // With prefs cleared, the defaults are sound and music on, mode 0, level 1, one unlocked
        // level per mode and no extra missiles.
        PlayerPrefs.DeleteAll();
        Assert.True(GameConstants.SoundEnabled && GameConstants.MusicEnabled);
        Assert.Equal(new[] { 0, 1, 1, 1, 0 }, new[] { GameConstants.ModeSelected, GameConstants.LevelSelected,
            GameConstants.UnlockedLevels_TimeTrail, GameConstants.UnlockedLevels_ClassicMode, GameConstants.ExtraMissiles });
        GameConstants instance = GameConstants.instance;
        StartRound("Btn_SurvivalMode");
        // The instance taken before the round is still alive and is still the static instance
        // after the scene load, so only one copy is kept.
        Assert.True(instance);
        Assert.Same(instance, GameConstants.instance);
    }

    [Fact]
    public void SoundManagerStaysOneAndKeyCClearsThePrefs()
    {
        // Only one SoundManager exists and the screen is kept awake; pressing C deletes the saved
        // prefs, so ModeSelected falls back to its default of 0.
        Assert.Single(Object.FindObjectsOfType<SoundManager>());
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        GameConstants.ModeSelected = 2;
        Run("C");
        Assert.Equal(0, GameConstants.ModeSelected);
    }

    [Fact]
    public void AdsShowThroughTheirStandInsAndAFailedLoadIsLogged()
    {
        AdsManager ads = Find<AdsManager>();
        string id = ads.admobInterstitialId;
        // With the AdMob id cleared for the first settings opening, that load fails and logs its
        // reason; across both openings exactly one "AdMob interstitial shown" line appears.
        ads.admobInterstitialId = null;
        Run("MainMenu.Btn_Settings", "SettingMenu.Btn_Back", "MainMenu.Btn_Settings");
        ads.admobInterstitialId = id;
        Assert.Single(Printed.Split("AdMob interstitial shown").Skip(1));
        Assert.Contains("Admob interstitial failed to load: No ad unit id was given", Printed);
        // Watching the video goes through Unity Ads with the rewardedVideo placement, and going
        // home from a round shows a Chartboost interstitial at the Default location.
        Run("SettingMenu.Btn_Back", "MainMenu.Btn_Play", "ModeSelection.Btn_SurvivalMode", "GetFreeMissiles.Btn_WatchVideo", "GetFreeMissiles.Btn_Next", "wait 1", "CommanButtons.Btn_Home");
        AssertPrintedInOrder("Unity Ads video shown: rewardedVideo", "Chartboost interstitial shown: Default");
    }

    [Fact]
    public void GizmosDrawYellowSpheresAndBlueOnTheSelected()
    {
        StartRound("Btn_SurvivalMode");
        ClearPrinted();
        // Drawing gizmos for Start1 gives a yellow sphere at (1500, 0, 0) and a blue one at (100,
        // 0, 0), both with radius 1; the expected text is built from Color's and Vector3's own
        // ToString.
        Run("gizmos Start1");
        Assert.Contains($"Gizmos: sphere {Color.yellow} at {new Vector3(1500, 0, 0)}, radius 1", Printed);
        Assert.Contains($"Gizmos: sphere {Color.blue} at {new Vector3(100, 0, 0)}, radius 1", Printed);
    }
}
