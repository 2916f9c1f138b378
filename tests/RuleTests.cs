/*
 * Tests the game's rules by starting the real scenes with chosen saved prefs and typed commands,
 * then checking PlayerPrefs, UI text and the "show" output. Most tests begin with Start or
 * StartLevel, which reload a scene, so no test depends on another's state. The level-file tests
 * call Loadmap directly and start no scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The rules, branches and error paths that the features rest on.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Columns are left, right, up, down walls, then the expected stop and hint. No case sets a
    /// down wall. Zero, one or three walls stop the player, but two walls never do. A hint is
    /// expected only with zero or one wall.
    /// </summary>
    [Theory]
    [InlineData(false, false, false, false, true, true)]   // open area
    [InlineData(false, false, true, false, true, true)]    // junction: one wall
    [InlineData(true, true, false, false, false, false)]   // corridor
    [InlineData(true, false, true, false, false, false)]   // corner
    [InlineData(true, true, true, false, true, false)]     // dead end
    public void CheckStopStopsAtJunctionsAndDeadEndsAndHintsOnlyAtJunctions(bool left, bool right, bool up, bool down, bool stop, bool hint)
    {
        Start("Classic");
        var c = new GameObject().AddComponent<CheckStop>();
        (c.isLeft, c.isRight, c.isUpper, c.isLower) = (left, right, up, down);
        Assert.Equal(stop, c.IsStop());
        Assert.Equal(hint, c.IsAllowHint());
    }

    [Fact]
    public void ModeProgressTruncatesPercent()
    {
        // Three Dark levels are marked passed, and the test asserts that the menu shows 4% with
        // the fraction dropped.
        Start("Classic", "ModeUnlockedDARKNESS=1", "Dark - 1Passed=1", "Dark - 45Passed=1", "Dark - 46Passed=1");
        Do("click Play", "wait 0.5");
        Assert.Contains("text DarkProgress: 4%", Show());
    }

    [Fact]
    public void DailyRewardWrapsFromDaySevenToDayOne()
    {
        // With the reward already on day 7, a start moves the day back to 1 and leaves 220 coins.
        Start("Classic", "FirstGif=1", "DayOfDailyReward=7");
        Assert.Equal(1, PlayerPrefs.GetInt("DayOfDailyReward"));
        Assert.Equal(220, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void StarProgressShowsNinetyNineBelowAFullStar()
    {
        Start("Classic");
        // A value of 99.7 must read 99% rather than rounding up to 100%. Only exactly 100 shows
        // 100%.
        UIManager.Instance.SetLevelStarProgressText(99.7f);
        Assert.Equal("99%", UIManager.Instance.progressStarText.text);
        UIManager.Instance.SetLevelStarProgressText(100f);
        Assert.Equal("100%", UIManager.Instance.progressStarText.text);
    }

    [Fact]
    public void StarOverflowEarnsAStarAndThirtyCoins()
    {
        // The player starts on two stars with 0.8 progress. After the level, three stars and 0.2
        // progress mean the level pushed progress past 1.0 and the excess carried over.
        StartLevel("Classic", 1, "LevelStar=2", "LevelStarProgress=0.8");
        Do("swipe right", "wait 1", "swipe left", "wait 5");
        Assert.Equal(3, PlayerPrefs.GetInt("LevelStar"));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("LevelStarProgress"), 3);
        Assert.Equal(230, PlayerPrefs.GetInt("Coin"));
        var shown = Show();
        Assert.Contains("text Stars: 3", shown);
        Assert.Contains("text EndCoins: 230", shown);
        Assert.Contains("levelup", shown);
    }

    [Fact]
    public void LevelFileReadsTimeAndRowsFromTheBottom()
    {
        // Cells are indexed [row, col]. The Time level 1 grid is 9 rows by 7 columns with a 20
        // time limit.
        var level = Loadmap.Instance.GetLevel(Mode.Time, 1);
        Assert.Equal(20, level.time);
        Assert.Equal(9, level.getRow());
        Assert.Equal(7, level.getCol());
        Assert.Equal('P', level.cells[1, 1]);
        Assert.Equal('T', level.cells[7, 1]);
        Assert.True(level.IsWall(0, 3));
        // A '>' cell counts as a wall in IsWall.
        Assert.Equal('>', Loadmap.Instance.GetLevel(Mode.Trap, 1).cells[5, 0]);
        Assert.True(Loadmap.Instance.GetLevel(Mode.Trap, 1).IsWall(5, 0));
        // Classic levels 1 and 4 hold the same grid.
        Assert.Equal(Loadmap.Instance.GetLevel(Mode.Classic, 1).cells, Loadmap.Instance.GetLevel(Mode.Classic, 4).cells);
    }

    [Fact]
    public void TutorialLevelIsOpenAlongBothPaths()
    {
        var level = Loadmap.Instance.GetLevel(Mode.Tutorial, 1);
        // The pairs are (row, col) steps along both tutorial paths.
        foreach (var (r, c) in new[] { (6, 1), (6, 2), (5, 2), (5, 3), (4, 3), (3, 3), (3, 2), (2, 2) })
            Assert.False(level.IsWall(r, c));
    }

    [Fact]
    public void SwipeIntoAWallDoesNothing()
    {
        StartLevel("Classic", 1);
        Show();
        Do("swipe up", "wait 0.5");
        // The player stays on the start cell at row 3, column 3.
        AssertAtCell(3, 3);
        Assert.EndsWith("played: \n", Show());
    }

    [Fact]
    public void HintTakesTheShortestWayNotTheFirstOpenSide()
    {
        StartLevel("Classic", 2, "Classic - 2=1", "Hint=1");
        Do("swipe right", "wait 0.5", "swipe up", "wait 0.5");
        AssertAtCell(3, 3);
        Do("click Hint", "click Use", "wait 0.5");
        // Cell (3, 5) has x = 0.3857 + 5 × 0.7714 ≈ 4.24.
        AssertAtCell(3, 5);
    }

    [Fact]
    public void PaidPurchasesAddHintsAndRemoveAds()
    {
        Start("Classic");
        UnityPurchasing.PayNextPurchase();
        Do("click Shop", "click Buy25");
        Assert.Equal(25, PlayerPrefs.GetInt("Hint"));
        Assert.Equal("25", UIManager.Instance.hintText.text);
        // Without PayNextPurchase, Buy5 adds no hints.
        Do("click Buy5");
        Assert.Equal(25, PlayerPrefs.GetInt("Hint"));
        UnityPurchasing.PayNextPurchase();
        Do("click RemoveAds");
        Assert.Equal(1, PlayerPrefs.GetInt("Noads"));
        Assert.False(Advertisement.Banner.isShowing);

        // A fresh start with Noads=1 shows no banner and disables RemoveAds.
        Start("Classic", "Noads=1");
        var shown = Show();
        Assert.DoesNotContain("banner ad", shown);
        Do("click Shop");
        Assert.Contains("button RemoveAds (disabled)", Show());
    }

    [Fact]
    public void WithNoAdReadyNothingIsOfferedOrRewarded()
    {
        Start("Classic");
        Advertisement.ready = false;
        Do("click Play", "click Back", "wait 1");
        Assert.False(Object.FindObjectOfType<AdReward>().boxGif.activeSelf);
        Do("click OpenChest", "wait 0.5", "click Shop");
        var shown = Show();
        Assert.DoesNotContain("RewardTitle", shown);
        Assert.Contains("button FreeHint (disabled)", shown);
        // GetInt defaults to 200 here, so an unset Coin key also passes.
        Assert.Equal(200, PlayerPrefs.GetInt("Coin", 200));
    }
}
