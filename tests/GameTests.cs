/*
 * Runs the whole game from outside through Host, which turns text commands such as "tap play",
 * "wait 14", "tilt -1 0" and "quit" into play and returns the screen as text. The tests check that
 * text and the saved PlayerPrefs. xUnit builds a new GameTests for each test, so every test begins
 * with cleared saved values and no Host. A test first seeds PlayerPrefs and then calls Play, which
 * starts the program only on its first call, so the seeded values are already in place when the
 * menu is built.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's commands, as a player would, each test from empty
/// PlayerPrefs kept in a file of the tests' own.
/// </summary>
public class GameTests
{
    // From the menu to the end of the level intro.
    static readonly string[] toLevel = { "tap play", "wait 14" };

    /// <summary>
    /// Null until the first Play call. Creating it there rather than in the constructor lets a test
    /// save values such as Points, HighestLevel or owned balls, which the program then uses from
    /// its first screen on.
    /// </summary>
    Host host;
    string screen;

    public GameTests()
    {
        // Set before DeleteAll so that the clear, and every value a test saves, go to this temp
        // file. All tests share the file, which is why each one starts by emptying it.
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Starts the program on the first call, then runs the commands and returns the last screen.
    /// </summary>
    string Play(params string[] commands)
    {
        if (host == null)
        {
            host = new Host();
            screen = host.Screen();
        }
        // Commands run in order on the same Host, so state carries across calls within one test: a
        // later Play continues from where the earlier one stopped.
        foreach (string command in commands)
            screen = host.Run(command);
        return screen;
    }

    [Fact]
    public void MainMenuOpensWithItsAnimationsFadeAndSavedPoints()
    {
        PlayerPrefs.SetInt("Points", 1234);
        Play();
        Assert.Contains("Points: \"1234\"", screen);
        Assert.Contains("Menu: anim StartMenu", screen);
        Assert.Contains("AppName1: anim AppName1", screen);
        Assert.Contains("FireSupport: anim FireSupport", screen);
        Assert.Contains("Background: colour (1.00, 1.00, 1.00, 0.85)", Play("wait 1"));
    }

    [Fact]
    public void PlayShowsTheLoadingBarThenTheFirstLevel()
    {
        Play("tap play");
        Assert.Contains("== LoadingScreen ==", screen);
        Assert.Contains("Progress: bar 0.30", screen);
        Assert.Contains("== Level1 ==", Play("wait 0.1"));
    }

    [Fact]
    public void LevelSelectShowsEachLevelsStarsAndLoadsTheChosenLevel()
    {
        // Stars are saved under the level number plus one: "2" holds Level1's single star and "3"
        // holds Level2's two. HighestLevel uses the same offset (13 opens Level12).
        PlayerPrefs.SetInt("2", 1);
        PlayerPrefs.SetInt("3", 2);
        Play("tap levels");
        Assert.Contains("Menu: anim Shrink", screen);
        Assert.Contains("LevelMenu: anim LevelMenuTrigger", screen);
        // The second level's stars take slots 4 to 6.
        Assert.Contains("Star1: colour (1.00, 1.00, 1.00, 1.00) sprite Star", screen);
        Assert.DoesNotContain("Star2:", screen);
        Assert.Contains("Star4: colour (1.00, 1.00, 1.00, 1.00) sprite Star", screen);
        Assert.Contains("Star5:", screen);
        Assert.DoesNotContain("Star6:", screen);
        Play("tap levels-back");
        Assert.Contains("Menu: anim StartMenu", screen);
        Assert.Contains("LevelMenu: anim Reverse", screen);
        Assert.Contains("== Level2 ==", Play("tap level2", "wait 0.1"));
    }

    [Fact]
    public void ShopSellsABallAtExactlyItsPriceAndTheLevelBallWearsIt()
    {
        // This is exactly the price. The purchase leaves 0 saved points, yet the menu's Points
        // label keeps showing 10000 until shop-back closes the shop.
        PlayerPrefs.SetInt("Points", 10000);
        Assert.Contains("Shop: anim LevelMenuTrigger", Play("tap shop"));
        Play("tap ball0");
        Assert.Contains("\"New Special Ball Unlocked\"", screen);
        Assert.Contains("ball0: colour (1.00, 1.00, 1.00, 0.15); button; \"Purchased\"", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("Points"));
        Assert.Contains("Points: \"10000\"", screen);
        // The first tap on an unowned ball buys it and the second selects it, turning ball6, the
        // ball selected before, back to Purchased.
        Play("tap ball0");
        Assert.Contains("ball0: colour (0.87, 0.78, 0.38, 0.76); button; \"Selected\"", screen);
        Assert.Contains("ball6: colour (1.00, 1.00, 1.00, 0.15); button; \"Purchased\"", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentBall"));
        Assert.Contains("Points: \"0\"", Play("tap shop-back"));
        Assert.Contains("Ball: at (0.00, 0.50, 0.00); material Ball0", Play("tap play", "wait 0.1"));
    }

    [Fact]
    public void ShopRefusesTooFewPointsAndSwapsTheSelectedBall()
    {
        PlayerPrefs.SetInt("Points", 9999);
        PlayerPrefs.SetInt("Ball0", 0);
        PlayerPrefs.SetInt("Ball1", 1);
        PlayerPrefs.SetInt("Ball6", 1);
        PlayerPrefs.SetInt("CurrentBall", 6);
        Play("tap shop", "tap ball0");
        Assert.Contains("\"Not Enough Money\"", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("Ball0"));
        Assert.Equal(9999, PlayerPrefs.GetInt("Points"));
        Play("tap ball1");
        Assert.Contains("ball1: colour (0.87, 0.78, 0.38, 0.76); button; \"Selected\"", screen);
        Assert.Contains("ball6: colour (1.00, 1.00, 1.00, 0.15); button; \"Purchased\"", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentBall"));
    }

    [Fact]
    public void MusicAndSoundSwitchOffForTheWholeRunAndTheClickSounds()
    {
        // The music tap itself clicks (played 1). The sound tap raises the count to 2, so it still
        // clicks before sound is switched off. Both settings carry into the level but are never
        // saved: after quit neither key exists.
        Play("tap music");
        Assert.Contains("music: colour (0.96, 0.69, 0.28, 1.00); button", screen);
        Assert.Contains("AudioManager: Music off; Click on played 1", screen);
        Assert.Contains("AudioManager: Music off; Click off played 2", Play("tap sound"));
        Play(toLevel);
        Assert.Contains("AudioManager: Music off; Click off", screen);
        Assert.Contains("Roll off; Impact off", screen);
        Play("quit");
        Assert.False(PlayerPrefs.HasKey("Music"));
        Assert.False(PlayerPrefs.HasKey("Sound"));
    }

    [Fact]
    public void ResetClearsAllSavedProgress()
    {
        // Reset wipes points, stars and HighestLevel and puts CurrentBall back to 6, the ball that
        // is selected when nothing was bought.
        PlayerPrefs.SetInt("Points", 500);
        PlayerPrefs.SetInt("2", 3);
        PlayerPrefs.SetInt("HighestLevel", 5);
        Play("tap reset");
        Assert.Contains("Points: \"0\"", screen);
        Assert.DoesNotContain("sprite Star", screen);
        Assert.False(PlayerPrefs.HasKey("2"));
        Assert.False(PlayerPrefs.HasKey("HighestLevel"));
        Assert.Equal(6, PlayerPrefs.GetInt("CurrentBall"));
    }

    [Fact]
    public void LevelIntroTurnsTheCamerasAndFadesThenGivesControl()
    {
        Play("tap play", "wait 3");
        Assert.Contains("Intro Camera 1: at (2.00, 12.00, 9.00) turned 44", screen);
        Assert.Contains("ViewChange: colour (0.00, 0.00, 0.00, 0.09)", screen);
        Assert.Contains("pause: button (disabled)", screen);
        // A tap on the pause button during the intro does nothing, not even the click.
        Play("tap pause");
        Assert.DoesNotContain("Game Paused", screen);
        // "Click on" followed directly by a newline means the Click line has no played count, so
        // no click sounded.
        Assert.Contains("Click on\n", screen);
        Assert.Contains("Intro Camera 2: at (2.00, 12.00, 9.00) turned 240", Play("wait 7"));
        // The intro lasts about 13 s: "Go!" shows at 13.1 s and is gone, with pause enabled, by
        // 13.6 s. This is why toLevel waits 14.
        Assert.Contains("Display: \"Go!\"", Play("wait 3.1"));
        Play("wait 0.5");
        Assert.Contains("pause: button\n", screen);
        Assert.DoesNotContain("Display:", screen);
        Assert.DoesNotContain("Ball: at (0.00, 0.50, 0.00)", Play("tilt 0 1", "wait 0.5"));
    }

    [Fact]
    public void TiltRollsTheBallTheCameraFollowsAndTheEdgeIsGameOver()
    {
        Play(toLevel);
        // A full tilt to the left puts the ball at x -1 or less within half a second. The camera
        // follows its x while keeping y 6 and z -6.
        Play("tilt -1 0", "wait 0.5");
        Assert.Matches("Ball: at \\(-[1-9]", screen);
        Assert.Matches("Main Camera: at \\(-[0-9.]+, 6.00, -6.00\\)", screen);
        Assert.Contains("Roll on; Impact on", screen);
        Play("wait 2");
        Assert.Contains("Impact off played 1", screen);
        Assert.Contains("Display: \"Game Over!\"", screen);
    }

    [Fact]
    public void HoleSetsTheBallOnFireThenExplodesAndTheBallFalls()
    {
        Play(toLevel);
        // Tilting right reaches the fire hole within 0.8 s. The explosion is a clone of a prefab,
        // so its name ends in "(Clone)", as Instantiate names it.
        Play("tilt 1 0", "wait 0.8");
        Assert.Contains("Fire: light", screen);
        Assert.Contains("Fire on", screen);
        Play("wait 1");
        Assert.Contains("Explosion(Clone): anim Explosion", screen);
        Assert.Contains("HUD: anim GameOver", screen);
        Assert.Matches("Ball: at \\([0-9.]+, [0-9.]+, 0.00\\); hidden", screen);
        Assert.Contains("Explosion on played 1", screen);
        Assert.DoesNotContain("Fire:", screen);
        Assert.Contains("Display: \"Game Over!\"", Play("wait 1"));
        Assert.Matches("Ball: at \\([0-9.]+, -", screen);
    }

    [Fact]
    public void CoinsArePickedUpOnceEachAndCountedAboveLevel12()
    {
        PlayerPrefs.SetInt("HighestLevel", 13);
        Play(toLevel);
        Assert.Contains("== Level12 ==", screen);
        Play("tilt 0 1", "wait 1.2");
        Assert.DoesNotContain("Coin1:", screen);
        Assert.DoesNotContain("Coin2:", screen);
        Assert.Contains("Coin on played 2", screen);
        Play("wait 10");
        Assert.Contains("CoinLine: \"Coin Bonus x2\"", screen);
        // Two coins at 5000 each make the 10000 bonus, and the total is exactly 10000 above the
        // 12450 of the plain first finish in FinishWins.
        Assert.Contains("CoinScore: \"10000\"", screen);
        Assert.Contains("TotalScore: \"22450\"", screen);
    }

    [Fact]
    public void FinishWinsShowsTheScoreLineByLineAndSavesProgress()
    {
        Play(toLevel);
        Play("tilt 0.3 1", "wait 1.5");
        Assert.Contains("Display: \"You W i n!\"", screen);
        Assert.Contains("HUD: anim Win", screen);
        Assert.Contains("Fireworks: particles", screen);
        Assert.DoesNotContain("Score: \"SCORE\"", screen);
        Play("wait 2.5");
        Assert.Contains("Score: \"SCORE\"", screen);
        Assert.DoesNotContain("TimerLine:", screen);
        Assert.DoesNotContain("Fireworks:", screen);
        Play("wait 6");
        Assert.Contains("TimerScore: \"7450\"", screen);
        Assert.Contains("FirstTimeScore: \"5000\"", screen);
        Assert.Contains("SpecialBallScore: \"0\"", screen);
        // 7450 for the timer plus 5000 first-time plus 0 ball bonus makes 12450 and two stars.
        // Afterwards key "2" holds 2 and HighestLevel moves to 3.
        Assert.Contains("TotalScore: \"12450\"", screen);
        Assert.Contains("ScoreStar2:", screen);
        Assert.DoesNotContain("ScoreStar3:", screen);
        Assert.Equal(2, PlayerPrefs.GetInt("2"));
        Assert.Equal(3, PlayerPrefs.GetInt("HighestLevel"));
        Assert.Contains("Points: \"12450\"", Play("tap home"));
    }

    [Fact]
    public void ScoreGivesOneStarWithoutBonusesAndThreeWithTheBallBonus()
    {
        // A replay of a level already finished gets no first-time bonus.
        PlayerPrefs.SetInt("3", 1);
        PlayerPrefs.SetInt("HighestLevel", 4);
        // Key "3" being set makes this a replay of Level2, so the total is the timer's 7450 alone
        // and earns one star.
        Play("tap levels", "tap level2", "wait 14", "tilt 0.3 1", "wait 10");
        Assert.Contains("FirstTimeScore: \"0\"", screen);
        Assert.Contains("TotalScore: \"7450\"", screen);
        Assert.Contains("ScoreStar1:", screen);
        Assert.DoesNotContain("ScoreStar2:", screen);
        PlayerPrefs.SetInt("Ball5", 1);
        PlayerPrefs.SetInt("CurrentBall", 5);
        // HighestLevel is still 4, so play opens Level3. With Ball5 selected, 7450 + 30000 + 5000
        // = 42450 earns three stars, and Points adds the totals of both runs.
        Play("tap home", "tap play", "wait 14", "tilt 0.3 1", "wait 10");
        Assert.Contains("== Level3 ==", screen);
        Assert.Contains("SpecialBallScore: \"30000\"", screen);
        Assert.Contains("TotalScore: \"42450\"", screen);
        Assert.Contains("ScoreStar3:", screen);
        Assert.Equal(3, PlayerPrefs.GetInt("4"));
        Assert.Equal(7450 + 42450, PlayerPrefs.GetInt("Points"));
    }

    [Fact]
    public void CoinsCountWithoutTheirLineUpToLevel12AndStarsAreNeverLowered()
    {
        PlayerPrefs.SetInt("2", 3);
        Play(toLevel);
        Play("tilt 0 1", "wait 10");
        // Level1 shows no CoinLine, but its total of 17450 exceeds the 12450 of FinishWins' finish
        // without coins, so coins still count. The saved 3 stars stay although this run earns
        // fewer.
        Assert.DoesNotContain("CoinLine:", screen);
        Assert.Contains("TotalScore: \"17450\"", screen);
        Assert.DoesNotContain("ScoreStar3:", screen);
        Assert.Equal(3, PlayerPrefs.GetInt("2"));
    }

    [Fact]
    public void LoadLevelTakesLevelSelectThenHighestLevelWith22BackToTheMenu()
    {
        // LevelSelect 3 opens Level2 once and is then deleted, so the next play falls back to
        // HighestLevel 5, which opens Level4.
        PlayerPrefs.SetInt("LevelSelect", 3);
        PlayerPrefs.SetInt("HighestLevel", 5);
        Assert.Contains("== Level2 ==", Play("tap play", "wait 0.1"));
        Assert.False(PlayerPrefs.HasKey("LevelSelect"));
        Assert.Contains("== Level4 ==", Play("tap home", "tap play", "wait 0.1"));
        // A value of 22 sends play back to the menu scene and resets HighestLevel to 2, the value
        // that opens Level1.
        PlayerPrefs.SetInt("HighestLevel", 22);
        Assert.Contains("== Main ==", Play("tap home", "tap play", "wait 0.1"));
        Assert.Equal(2, PlayerPrefs.GetInt("HighestLevel"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeGoesOn()
    {
        Play(toLevel);
        Play("tap pause");
        Assert.Contains("Display: \"Game Paused\"", screen);
        Assert.Contains("HUD: anim Pause", screen);
        Assert.DoesNotContain("Ball:", screen);
        Play("wait 3");
        Assert.Equal(0f, Time.timeScale);
        // These 15 characters from "Timer:" on are matched again five seconds later, which shows
        // the timer does not advance while time is stopped.
        string timer = screen.Substring(screen.IndexOf("Timer:"), 15);
        Assert.Contains(timer, Play("wait 5"));
        Play("tap resume");
        Assert.Contains("HUD: anim PauseReverse", screen);
        Assert.Contains("Ball:", screen);
        Assert.DoesNotContain("Game Paused", screen);
        Assert.Equal(1f, Time.timeScale);
        // A resume within the 2 s before time stops keeps the game running.
        Play("tap pause", "wait 1", "tap resume", "wait 2");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PanelRestartsGoesToTheNextLevelHomeAndRates()
    {
        PlayerPrefs.SetInt("HighestLevel", 4);
        Play(toLevel);
        Play("tap pause", "wait 3", "tap restart");
        Assert.Contains("== Level3 ==", screen);
        Assert.Contains("pause: button (disabled)", screen);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("== LoadingScreen ==", Play("tap next"));
        Assert.Contains("== Level3 ==", Play("wait 0.1"));
        StringWriter console = new StringWriter();
        TextWriter output = Console.Out;
        // Console output is captured to read the URL the rate button opens. It is restored before
        // asserting, so a failed assertion does not leave output redirected.
        Console.SetOut(console);
        Play("tap rate");
        Console.SetOut(output);
        Assert.StartsWith("open URL: https://", console.ToString());
        Assert.Contains("== Main ==", Play("tap home"));
    }
}
