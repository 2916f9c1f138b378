/*
 * Drives the game from a user's side through the GameTest helpers. Each test starts a scene with
 * Start, or a level with StartLevel, passing saved values as Key=value strings whose keys match
 * the PlayerPrefs keys checked later. It then feeds clicks, swipes, key presses and waits to Do.
 * Show gives a text dump of the screen, which is asserted on together with PlayerPrefs, Engine
 * state, FirebaseAnalytics.Recorded and the log. A later Start in the same test begins again with
 * new values, so one test can compare, for example, a first launch with a later one.
 */
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>One test a feature of the game, as a user runs it from the start.</summary>
public class FeatureTests : GameTest
{
    [Fact]
    public void FirstLaunchGoesToTheTutorialAndLaterOnesHome()
    {
        // A first launch has no FirstTime value, so after the three-second load it reaches
        // Tutorial and saves FirstTime as 1; the second run, seeded with FirstTime=1, lands on
        // Classic instead.
        Start("Loading");
        Assert.Contains("text LoadingText: Loading", Show());
        Do("wait 3");
        Assert.Equal("Tutorial", Engine.ActiveScene);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));

        Start("Loading", "FirstTime=1");
        Do("wait 3");
        Assert.Equal("Classic", Engine.ActiveScene);
    }

    [Fact]
    public void TutorialRunsBothPathsThenPlayGoesToLoading()
    {
        Start("Tutorial");
        // One down swipe alone doesn't end the tutorial; the end text and win appear only after
        // the further right and down swipes.
        Do("swipe down", "wait 1");
        Assert.DoesNotContain("EndTutorial", Show());
        Do("swipe right", "wait 1", "swipe down", "wait 1");
        var shown = Show();
        Assert.Contains("text EndText", shown);
        Assert.Contains("win", shown);
        Assert.Equal(9, Object.FindObjectOfType<LineRenderer>().positions.Count);
        Do("click Play", "wait 0.1");
        Assert.Equal("Loading", Engine.ActiveScene);
    }

    [Fact]
    public void SceneLoadShowsTheProgressScreen()
    {
        // CurrentMode=3 selects the loader's background, the sprite named ModeBackground3 on the
        // first child of its animated object; after three seconds the animation is in its done
        // state and Tutorial is active.
        Start("Classic", "CurrentMode=3");
        Do("click Tutorial", "wait 1");
        var menu = Object.FindObjectOfType<LoadingMenu>();
        Assert.Contains("text LoadingText: Loading", Show());
        Assert.Equal("ModeBackground3", menu.GetComponent<Animator>().transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Do("wait 3");
        Assert.Equal("loading_done_ani", menu.ani.state);
        Assert.Equal("Tutorial", Engine.ActiveScene);
    }

    [Fact]
    public void HomeShowsCoinsTogglesSoundExitsAndShowsRank()
    {
        // With no Coin value saved the home shows 200, the starting balance later tests build on;
        // LevelStar=4 is what the rank popup shows.
        Start("Classic", "LevelStar=4");
        Assert.Contains("text Coins: 200", Show());
        // GetInt is given a default of 1, so reading 0 for both keys shows one Sound click wrote
        // both the sound and the music flag.
        Do("click Sound");
        Assert.Contains("button Sound [Mute]", Show());
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("MusicOn", 1));
        Do("click Shop", "click Close", "wait 1");
        Assert.EndsWith("played: \n", Show());
        Do("click RankInfo");
        Assert.Contains("text Rank: 4", Show());
        Do("click Close", "wait 1", "key escape", "click Quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void HomeShopShowsPricesDeclinesPurchasesAndGivesOneFreeHint()
    {
        Start("Classic");
        Do("click Shop");
        Assert.Contains("text Price25: $2.99", Show());
        Do("click Buy5", "click RemoveAds");
        Assert.Equal(0, PlayerPrefs.GetInt("Hint"));
        Assert.Equal(0, PlayerPrefs.GetInt("Noads"));
        // The free hint raises Hint to 1 without the store, and when the shop is opened again its
        // button is disabled.
        Do("click FreeHint", "click Close", "wait 1", "click Shop");
        Assert.Equal(1, PlayerPrefs.GetInt("Hint"));
        Assert.Contains("button FreeHint (disabled)", Show());
    }

    [Fact]
    public void RateShareAndLeaderboard()
    {
        Start("Classic", "LevelStar=3");
        Do("click Rate", "click Share", "click Leaderboard");
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.mazeslide", log.ToString());
        Assert.Contains("Share: https://play.google.com/store/apps/details?id=", log.ToString());
        Assert.Equal(3, Social.scores["rank"]);
        Assert.Contains("Leaderboard rank: Player 3", log.ToString());
    }

    [Fact]
    public void DailyBonusOnANewDay()
    {
        // The bonus is paid at start: 240 is the 200 starting balance plus 40.
        Start("Classic", "FirstGif=1", "DayOfDailyReward=2");
        Assert.Equal(240, PlayerPrefs.GetInt("Coin"));
        Assert.Contains("Firework1, Firework2, getNewHint", Show());
        Do("wait 3.5");
        var shown = Show();
        Assert.Contains("text Coins: 30", shown);
        Assert.Contains("text Coins: 40", shown);
        Do("click Claim", "wait 1");
        Assert.DoesNotContain("DailyTitle", Show());

        // A LastReward stamp of today means the bonus was already taken, so no daily popup opens.
        Start("Classic", "FirstGif=1", "DayOfDailyReward=3", "LastReward=s:" + System.DateTime.Today);
        Assert.DoesNotContain("DailyTitle", Show());
    }

    [Fact]
    public void AdChestRewardsThenCountsDown()
    {
        // The chest pays 60 at once, taking 200 to 260; a second open within the hour is refused,
        // shows a countdown from 00:59 and leaves NextRewardTime more than 59 minutes ahead.
        Start("Classic");
        Do("click OpenChest", "wait 0.5");
        var shown = Show();
        Assert.Contains("text RewardTitle: Congratulation!", shown);
        Assert.Contains("text RewardCoins: +60", shown);
        Assert.Contains("text Coins: 260", shown);
        Do("click Close", "wait 1", "click OpenChest", "wait 0.1");
        shown = Show();
        Assert.Matches("text ChestTimer: 00:59:[0-9][0-9]", shown);
        Assert.EndsWith("played: notUnlocked\n", shown);
        Assert.True(System.DateTime.Parse(PlayerPrefs.GetString("NextRewardTime")) > System.DateTime.Now.AddMinutes(59));
    }

    [Fact]
    public void UnlockModeWithCoinsOrGoToShop()
    {
        Start("Classic");
        // Without enough coins, Unlock opens the shop, whose Price5 row shows, and TRAP stays
        // locked.
        Do("click Play", "wait 1", "click Trap", "click Unlock");
        Assert.Contains("text Price5", Show());
        Assert.Equal(0, PlayerPrefs.GetInt("ModeUnlockedTRAP"));

        // With 900 coins the unlock costs 800, leaving 100, and the TRAP row then shows 0%.
        Start("Classic", "Coin=900");
        Do("click Play", "wait 1", "click Trap");
        Assert.Contains("text UnlockMode: to unlock TRAP mode", Show());
        Do("click Unlock", "wait 1");
        Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
        var shown = Show();
        Assert.Contains("text TrapProgress: 0%", shown);
        Assert.Single(shown.Split('\n'), l => l.StartsWith("button Trap"));
    }

    [Fact]
    public void ModeMenuAnimatesProgressAndOpensTheGrid()
    {
        // Progress follows the Passed values: two passed Classic levels show 2% with a bar fill of
        // 0.02, one Monster level 1%.
        Start("Classic", "Classic - 1Passed=1", "Classic - 2Passed=1", "Monster - 1Passed=1");
        Do("click Play", "wait 0.5");
        var shown = Show();
        Assert.Contains("text ClassicProgress: 2%", shown);
        Assert.Contains("fill ClassicBar: 0.02", shown);
        Assert.Contains("text MonsterProgress: 1%", shown);
        Do("click Classic", "wait 0.5");
        Assert.Contains("text ClassicTitle: CLASSIC", Show());
    }

    [Fact]
    public void LevelGridShowsSavedProgress()
    {
        // A passed level is green; a level marked open but not passed is yellow, Color.yellow's
        // 0.016 shown as 0.02; a level with neither is locked and won't start.
        Start("Classic", "Classic - 1Passed=1", "Classic - 2=1");
        Do("click Play", "wait 1", "click Classic", "wait 1");
        var shown = Show();
        Assert.Contains("button Level#1 \"1\" [LevelButton0] colour 0,1,0", shown);
        Assert.Contains("button Level#2 \"2\" [LevelButton0] colour 1,0.92,0.02", shown);
        Assert.Contains("button Level#3 [Lock]", shown);
        Do("click Level#3");
        Assert.Contains("played: notUnlocked", Show());
        Do("click Level#2");
        Assert.Contains("text LevelMode: CLASSIC - 2", Show());
    }

    [Fact]
    public void StartingALevelBuildsItAndSetsTheHud()
    {
        // Level 1 of Classic saves mode 0 and level 1 as current, records the press-play event and
        // puts the player at (3, 3).
        StartLevel("Classic", 1, "Hint=2");
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentMode"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Contains("event EVENT_PRESS_PLAY Level=1", FirebaseAnalytics.Recorded);
        Assert.Equal(39, Engine.Live.Count(g => g.layer == 8));
        AssertAtCell(3, 3);
        var shown = Show();
        Assert.Contains("text LevelMode: CLASSIC - 1", shown);
        Assert.Contains("text Hints: 2", shown);
        Assert.Contains("sprite Target at (1.16, 5.83)", shown);
        Assert.DoesNotContain("text Time", shown);
    }

    [Fact]
    public void SwipesReachTheTargetAndWin()
    {
        // From (3, 3) a right swipe slides to (7, 3) and a left swipe reaches the target; the
        // first win marks the level passed, opens level 2 and saves star progress 0.4, shown as
        // 40%.
        StartLevel("Classic", 1);
        Do("swipe right", "wait 1");
        AssertAtCell(7, 3);
        Do("swipe left", "wait 2");
        var shown = Show();
        Assert.Contains("text StarProgress: 40%", shown);
        Assert.Contains("button DoubleReward", shown);
        Assert.Equal(1, PlayerPrefs.GetInt("Classic - 1Passed"));
        Assert.Equal(1, PlayerPrefs.GetInt("Classic - 2"));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("LevelStarProgress"), 3);
        Do("click Home", "wait 1");
        Assert.Contains("button Play", Show());

        // Winning an already passed level offers no DoubleReward, and Again restarts it at (3, 3).
        Start("Classic", "Classic - 1Passed=1");
        Do("click Play", "wait 1", "click Classic", "wait 1", "click Level#1", "swipe right", "wait 1", "swipe left", "wait 2");
        Assert.DoesNotContain("button DoubleReward", Show());
        Do("click Again", "wait 1");
        AssertAtCell(3, 3);
    }

    [Fact]
    public void MonsterKillsThePlayerAndTheLevelReplays()
    {
        StartLevel("Monster", 1);
        // The enemy's way along the corridor takes random retries.
        for (int i = 0; i < 40 && GameDataController.Instance.Player.activeSelf; i++) Do("wait 0.05");
        // The loop above waits at most 40 × 0.05 = 2 seconds; the player is then expected gone
        // with the death effect shown, and half a second later back at (1, 1) with the game
        // unpaused.
        var shown = Show();
        Assert.Contains("monster, DeathEffect", shown);
        Assert.DoesNotContain("sprite Player", shown);
        Do("wait 0.5");
        Assert.True(GameDataController.Instance.Player.activeSelf);
        AssertAtCell(1, 1);
        Assert.False(GameDataController.Instance.isPause);
    }

    [Fact]
    public void ShurikenFliesRelaunchesAndKills()
    {
        StartLevel("Trap", 1, "ModeUnlockedTRAP=1");
        // The shuriken is inactive 1.5 seconds in and active again by 2.5 seconds.
        var shuriken = Object.FindObjectOfType<ShurikenController>();
        Do("wait 1.5");
        Assert.False(shuriken.gameObject.activeSelf);
        Do("wait 1");
        Assert.True(shuriken.gameObject.activeSelf);
        // Crossing the launcher's row as the next shuriken flies.
        Do("wait 0.6", "swipe up", "wait 1.3");
        Assert.Contains("monster, DeathEffect", Show());
        Do("wait 0.5");
        AssertAtCell(1, 1);
    }

    [Fact]
    public void CoinsAddTenCountUpAndAreSaved()
    {
        // The counter first reads 20 and half a second later 210, 200 plus 10, which is also saved
        // as Coin; the coin icon's animator has received its Active trigger.
        StartLevel("Classic", 2, "Classic - 2=1");
        Do("swipe right", "wait 0.5", "swipe up", "wait 0.2");
        Assert.Contains("text GameCoins: 20", Show());
        Assert.Contains("Active", UIManager.Instance.iconCoin.GetComponent<Animator>().triggers);
        Do("wait 0.5");
        Assert.Contains("text GameCoins: 210", Show());
        Assert.Equal(210, PlayerPrefs.GetInt("Coin"));
        Assert.Null(Object.FindObjectOfType<Freegif>());
    }

    [Fact]
    public void TimeLevelCountsDownToTheTimeUpPopup()
    {
        // The clock starts at 20 and drops one per second: 17 after 3 seconds, 0 after 21, when
        // the time-up popup shows; Retry restarts it, 19 after 1.5 seconds, with the popup gone.
        StartLevel("Time", 1, "ModeUnlockedTIME ATTACK=1");
        Assert.Contains("text Time: 20", Show());
        Do("wait 3");
        Assert.Contains("text Time: 17", Show());
        Do("wait 18");
        var shown = Show();
        Assert.Contains("text Time: 0", shown);
        Assert.Contains("text TimeUpText", shown);
        Do("swipe up", "wait 1");
        AssertAtCell(1, 1);
        Do("click Retry", "wait 1.5");
        shown = Show();
        Assert.Contains("text Time: 19", shown);
        Assert.DoesNotContain("TimeUpText", shown);
    }

    [Fact]
    public void InGameMenus()
    {
        StartLevel("Time", 1, "ModeUnlockedTIME ATTACK=1");
        // While paused the clock holds at 20 over two seconds; one second after Resume it reads
        // 19.
        Do("click Pause", "wait 2");
        Assert.Contains("text Time: 20", Show());
        Do("click Resume", "wait 1");
        Assert.Contains("text Time: 19", Show());
        Do("click Replay", "click Yes", "wait 1");
        AssertAtCell(1, 1);
        Do("click RateUs", "click Rate");
        Assert.Contains("Open URL:", log.ToString());
        Do("wait 1", "click GameShop");
        Assert.Contains("text Price250: $14.99", Show());
        Do("click Close", "wait 1", "click FreeHint", "click Watch");
        Assert.Contains("text Hints: 1", Show());
        Do("wait 0.3");
        Assert.True(UIManager.Instance.hintAnim.activeSelf);
    }

    [Fact]
    public void HintShowsCountSpendsOneAndMovesTheFirstStep()
    {
        StartLevel("Classic", 1);
        // With no hints saved, Hint opens the no-hints popup; with two, it shows the count, and
        // Use spends one, records the hint event and moves the player from (3, 3) to (3, 1).
        Do("click Hint");
        Assert.Contains("text HintTitle: NO HINTS LEFT!", Show());
        Do("click Cancel", "wait 1");

        StartLevel("Classic", 1, "Hint=2");
        Do("click Hint");
        var shown = Show();
        Assert.Contains("text HintTitle: USE A HINT?", shown);
        Assert.Contains("text HintCount: 2", shown);
        Do("click Use", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Hint"));
        Assert.Contains("event EVEN_USE_HINT Level=1", FirebaseAnalytics.Recorded);
        AssertAtCell(3, 1);
    }

    [Fact]
    public void DoubleRewardDoublesTheStarProgress()
    {
        StartLevel("Classic", 1);
        // DoubleReward after the first win doubles the saved star progress from 0.4 to 0.8 and its
        // button disappears.
        Do("swipe right", "wait 1", "swipe left", "wait 2", "click DoubleReward", "wait 2");
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("LevelStarProgress"), 3);
        var shown = Show();
        Assert.Contains("text StarProgress: 80%", shown);
        Assert.DoesNotContain("button DoubleReward", shown);
    }

    [Fact]
    public void AnalyticsRecordsStayPressPlayHintAndLevel()
    {
        StartLevel("Classic", 1);
        // Winning level 1 sets the Classic user property to 1, and going Home records how long the
        // Classic scene was shown.
        Do("swipe right", "wait 1", "swipe left", "wait 2", "click Home", "wait 1");
        Assert.Contains("property Classic=1", FirebaseAnalytics.Recorded);
        Assert.Contains(FirebaseAnalytics.Recorded, e => e.StartsWith("event STAY_ON_SCENE Scene_Name=Classic Duration="));
    }

    [Fact]
    public void FacebookMenusShowTheirResults()
    {
        // The Facebook example menus report no access token, a logged app event, and a deferred
        // app link whose url is empty.
        Start("FacebookExample");
        Do("click Refresh Access Token", "click Log FB App Event", "click Fetch Deferred App Link");
        var shown = Show();
        Assert.Contains("gui AccessTokenMenu status: Error: No active access token", shown);
        Assert.Contains("gui AppEvents status: Logged FB.AppEvent", shown);
        Assert.Contains("gui AppLinks status: Success: {\"url\":\"\"}", shown);
        Assert.Contains("FB app event: fb_mobile_achievement_unlocked", log.ToString());
    }
}
