/*
 * Checks level unlocking after a win, enemy totals and first-wave sizes per mode, wave succession,
 * and silent effects with sound off, by driving rounds through Play's typed commands. The base
 * constructor clears prefs and round flags, so each test seeds unlocked levels or the sound flag
 * before StartRound.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on: unlocking, enemy totals, waves and the sound flag.</summary>
public class RuleTests : Play
{
    /// <summary>
    /// Example: in Classic with 3 unlocked, winning level 3 unlocks and selects 4, while winning
    /// level 1 keeps 3 unlocked and selects 2; at 15 nothing grows.
    /// </summary>
    [Theory]
    [InlineData("Btn_TimeTrail", 1, 1, 2, 2)]
    [InlineData("Btn_ClassicMode", 3, 3, 4, 4)]
    [InlineData("Btn_ClassicMode", 3, 1, 3, 2)]
    [InlineData("Btn_TimeTrail", 15, 15, 15, 15)]
    [InlineData("Btn_SurvivalMode", 1, 1, 1, 1)]
    public void NextAfterAWinUnlocksOnlyFromTheHighestLevel(string mode, int unlocked, int played, int unlockedAfter, int selectedAfter)
    {
        GameConstants.UnlockedLevels_TimeTrail = GameConstants.UnlockedLevels_ClassicMode = unlocked;
        StartRound(mode, played);
        // As a win leaves it.
        GameConstants.isGameCompleted = true;
        Run("CommanButtons.Btn_Next", "wait 1");
        Assert.Equal(unlockedAfter, mode == "Btn_TimeTrail" ? GameConstants.UnlockedLevels_TimeTrail : GameConstants.UnlockedLevels_ClassicMode);
        Assert.Equal(selectedAfter, GameConstants.LevelSelected);
        // Next must respawn the player at the selected level's start marker.
        Assert.Equal(GameObject.Find("Start" + selectedAfter).transform.position, GameObject.Find("Player").transform.position);
        Assert.False(GameConstants.isGameCompleted);
    }

    [Theory]
    [InlineData("Btn_TimeTrail", 3, 9, 3)]
    [InlineData("Btn_SurvivalMode", 1, 1000, 5)]
    [InlineData("Btn_ClassicMode", 3, 15, 5)]
    public void EnemyTotalsAndWavesFollowModeAndLevel(string mode, int level, int total, int wave)
    {
        GameConstants.UnlockedLevels_TimeTrail = GameConstants.UnlockedLevels_ClassicMode = level;
        StartRound(mode, level);
        // enemyCount is the round's total; Enemies counts tagged objects alive in the first wave.
        Assert.Equal(total, Find<EnemyCount>().enemyCount);
        Assert.Equal(wave, Enemies().Length);
    }

    [Fact]
    public void ClearedWaveBringsTheNext()
    {
        GameConstants.UnlockedLevels_TimeTrail = 2;
        StartRound("Btn_TimeTrail", 2);
        // Six generated at level 2 means a second wave of three spawned after the first three
        // kills.
        FireUntil(() => Find<EnemyCount>().enemyGenerated == 6);
        Assert.Contains("EnemyKilled3", Printed);
        Assert.DoesNotContain("EnemyKilled4", Printed);
        Assert.False(GameConstants.isGameCompleted);
    }

    [Fact]
    public void EffectsAreSilentWhileSoundIsOff()
    {
        GameConstants.SoundEnabled = false;
        StartRound("Btn_ClassicMode");
        FireUntil(() => GameConstants.isGameCompleted);
        // Plays through a win, then Next and a minute's wait until game over, so no "Sound:" line
        // may appear anywhere in it.
        Run("CommanButtons.Btn_Next", "wait 60");
        Assert.True(GameConstants.isGameOver);
        Assert.DoesNotContain("Sound:", Printed);
    }
}
