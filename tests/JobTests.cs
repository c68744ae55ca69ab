/*
 * Drives the player process through whole user sessions, one script per test, and checks the
 * printed text. Each test builds a command list and passes it to Run. It then splits the output on
 * the echoed "> show", so screens[i] holds everything printed after the i-th show up to the next
 * one. Asserts look for element names, texts, sprites and positions in those slices, or for the
 * host, music, device and click log lines. The longer stage tests start from ClearStages, which
 * leaves the player on the stage list with the earlier stages passed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GamePlayer;

/// <summary>
/// One test for each job of the game, run through the player as a user runs it.
/// </summary>
public class JobTests
{
    [Fact]
    public void LaunchTellsTheHostOnceAndShowsTheMainMenu()
    {
        // The second show, after 1.1 seconds, is the slice Split("> show")[2] that the title scale
        // check reads.
        string output = Run("show", "wait 1.1", "show", "click SkinBtn", "show");

        // Over the whole run the callback with FucID 6 must be printed exactly once, so a repeated
        // message fails the test.
        Assert.Single(Regex.Matches(output, "host <- UnityCallBack .*\"FucID\":6"));
        Assert.Contains("CoinTxt text=\"100\"", output);
        Assert.Contains("RankingTxt text=\"0\"", output);
        Assert.Contains("music: BGM03 playing", output);
        // Index 2 is the text after the second show; the pattern accepts a title scale that begins
        // with 1.1 or 1.2.
        Assert.Matches(@"TitleImg scale=1\.[1-2]", output.Split("> show")[2]);
        // On a fresh save skin 01 is in use: its icon has no alpha, it carries OkImg, and 1/21
        // counts it as the only unlocked skin.
        Assert.Matches(@"Skin01\n\s+Icon sprite=1\n\s+OkImg", LastScreen(output));
        Assert.Contains("Txt text=\"1/21\"", LastScreen(output));
    }

    [Fact]
    public void SoundSwitchMutesTheMusicAlsoInBattle()
    {
        // The switch is turned off on the menu, carried into a battle, and turned back on after
        // returning through the pause panel.
        string output = Run("click AudioBtn", "show", "click BallBtn", "show", "click PauseBtn", "click MainBtn", "click AudioBtn", "show");

        Assert.Contains("AudioBtn sprite=AudioNO", output);
        Assert.Contains("music: BGM03 playing muted", output);
        Assert.Contains("music: BGM02 playing muted", output);
        Assert.Contains("AudioBtn sprite=AudioOK", LastScreen(output));
        // The newline right after playing rules out a trailing muted flag on the last screen.
        Assert.Contains("music: BGM03 playing\n", LastScreen(output));
    }

    [Fact]
    public void VibrationSwitchSilencesPerfectGoals()
    {
        string output = Run("click ShakeBtn", "show", "click BallBtn", "hit NetUp", "hit NetDown", "wait 0.5", "click PauseBtn", "click MainBtn",
            "click ShakeBtn", "show", "click BallBtn", "wait 0.5", "hit NetUp", "hit NetDown");

        Assert.Contains("ShakeBtn sprite=ShakeNO", output);
        // The slice runs from the first hit NetDown up to the first pause, so it holds only the
        // goal scored while vibration was off and the wait after it.
        Assert.DoesNotContain("device: vibrate", output.Split("> hit NetDown")[1].Split("> click PauseBtn")[0]);
        Assert.Contains("ShakeBtn sprite=ShakeOK", LastScreen(output));
        // After takes the text from the last hit NetDown, so this checks the goal made once
        // vibration was switched back on.
        Assert.Contains("device: vibrate", After(output, "hit NetDown"));
    }

    [Fact]
    public void BackKeyOnTheMainMenuQuits()
    {
        // Escape on the main menu ends the player, so the following show is never echoed.
        string output = Run("key Escape", "show");

        Assert.Contains("application quit", output);
        Assert.DoesNotContain("> show", output);
    }

    [Fact]
    public void EndlessBattleJumpsWrapsScoresAndFailsOnTheGroundAfterTheCountdown()
    {
        // Before the ground hit the waits add up to 0.5 + 1.5 + 0.5 + 9.6 = 12.1 seconds of battle
        // time.
        string output = Run("click BallBtn", "show", "tap", "wait 0.5", "show", "wait 1.5", "show",
            "hit NetUp", "hit NetDown", "wait 0.5", "show", "wait 9.6", "show", "hit Ground", "wait 0.2", "show");
        string[] screens = output.Split("> show").Skip(1).ToArray();

        Assert.Contains("ScoreTxt text=\"0\"", screens[0]);
        Assert.Contains("music: BGM02 playing", screens[0]);
        Assert.Contains("RightStand/Model/Backboard/Clown/Head", screens[0]);
        // Half a second after the tap the ball is near x = 1.5, compared to one decimal, and above
        // y = 0. After another 1.5 seconds its x is negative, which the test takes as the wrap.
        Assert.Equal(1.5f, Position(screens[1], "Ball1001").x, 1);
        Assert.True(Position(screens[1], "Ball1001").y > 0);
        Assert.True(Position(screens[2], "Ball1001").x < 0);
        // One perfect goal scores 6. On the same screen the clown head has moved from the right
        // stand to the left, and the bubble and audience sprites appear.
        Assert.Contains("ScoreTxt text=\"6\"", screens[3]);
        Assert.Contains("LeftStand/Model/Backboard/Clown/Head", screens[3]);
        Assert.DoesNotContain("RightStand", screens[3]);
        Assert.Contains("Bubble100", screens[3]);
        Assert.Matches("Audience/Audience01 .* sprite=", screens[3]);
        // After the countdown the time-fail image shows, but the fail panel only comes after the
        // ball hits the ground.
        Assert.Contains("TimeFailImg", screens[4]);
        Assert.DoesNotContain("FailPanel", screens[4]);
        Assert.Contains("FailPanel(Clone)", screens[5]);
    }

    [Fact]
    public void StageListShowsPlayableAndLockedStagesAndStartsTheChosenOne()
    {
        string output = Run("click StageBtn", "show", "click Stage02", "click Stage01", "show", "click CancelBtn", "show",
            "click Stage01", "click PlayBtn", "show", "click PauseBtn", "click MainBtn", "click StageBtn", "click ExitBtn", "show");
        string[] screens = output.Split("> show").Skip(1).ToArray();

        // Counts the 21 stage buttons, each starting a line. On a fresh save only stage 01 is
        // playable and the progress fill is 0.00.
        Assert.Equal(21, Regex.Matches(screens[0], @"\n\s+Stage\d\d").Count);
        Assert.Matches(@"Stage01 sprite=Normal\n", screens[0]);
        Assert.Matches(@"Stage02 sprite=Lock disabled\n", screens[0]);
        Assert.Contains("Fill fill=0.00", screens[0]);
        // A click on a disabled stage is only logged, so the next click on Stage01 opens its
        // chooser.
        Assert.Contains("click: Stage02 is disabled", output);
        // The goal count of 1 in this text matches FillTxt 0/1 once play starts.
        Assert.Contains("ShowStageMsg text=\"普通模式\\n进球1个\\n限时20秒\"", screens[1]);
        Assert.DoesNotContain("ChoosePanel", screens[2]);
        Assert.Contains("FillTxt text=\"0/1\"", screens[3]);
        Assert.Contains("RightStand", screens[3]);
        // The main menu is reached again through pause and main, then the stage list and its
        // ExitBtn.
        Assert.Contains("MainPanel(Clone)", screens[4]);
    }

    [Fact]
    public void FirstStageClearPaysOnceAndAgainGoesToTheNextStage()
    {
        // The first clear is a general goal, because the ball touches BasketLeft first, and it
        // scores 1. The replay of stage 01 scores a perfect 6, and AgainBtn then opens stage 02.
        string output = Run("click StageBtn", "click Stage01", "click PlayBtn", "wait 0.5", "hit BasketLeft", "hit NetUp", "hit NetDown",
            "show", "wait 3", "show", "click StageBtn", "show", "click Stage01", "click PlayBtn", "wait 0.5",
            "hit Circle", "hit NetUp", "hit NetDown", "wait 3", "show", "click AgainBtn", "show", "click PauseBtn", "click MainBtn", "show");
        string[] screens = output.Split("> show").Skip(1).ToArray();

        Assert.Contains("PassImg", screens[0]);
        // [^$]* also matches newlines, so the four fields must appear in this order on the result
        // screen, with 15 coins paid for this clear.
        Assert.Matches("ScoreTxt text=\"1\"[^$]*GoalTxt text=\"1\"[^$]*PerfectTxt text=\"0\"[^$]*Cointxt text=\"15\"", screens[1]);
        Assert.Matches(@"Stage01 sprite=Normal\n\s+PassImg", screens[2]);
        Assert.Matches(@"Stage02 sprite=Normal\n", screens[2]);
        // One passed stage out of 21 is 1/21 ≈ 0.048, printed as 0.05.
        Assert.Contains("Fill fill=0.05", screens[2]);
        // The replay shows no coin row, so stage 01 pays only once.
        Assert.DoesNotContain("CoinRow", screens[3]);
        Assert.Contains("ScoreTxt text=\"6\"", screens[3]);
        Assert.Contains("FillTxt text=\"0/3\"", screens[4]);
        // 100 starting coins plus the 15 from the first clear gives 115; the replay added nothing.
        Assert.Contains("CoinTxt text=\"115\"", screens[5]);
        Assert.Contains("RankingTxt text=\"1\"", screens[5]);
    }

    [Fact]
    public void StageFailureCountsDownThenSavesAndReturnsToTheStageList()
    {
        // Stage 02 needs three goals, as FillTxt 0/3 shows elsewhere, and gets only two before the
        // 29 second wait.
        string output = Run(ClearStages(1).Concat(new[] { "click Stage02", "click PlayBtn", "wait 0.5", "hit NetUp", "hit NetDown",
            "wait 0.5", "hit NetUp", "hit NetDown", "wait 29", "show", "wait 2.5", "show", "wait 2", "show", "click ExitBtn", "show" }).ToArray());
        string[] screens = output.Split("> show").Skip(1).ToArray();

        // screens[0] is still the battle, showing ReturnBtn. 2.5 seconds later the fail panel is
        // up, and 2 seconds after that the stage list is back without a click.
        Assert.Contains("ReturnBtn", screens[0]);
        Assert.Contains("FailPanel(Clone)", screens[1]);
        Assert.Contains("StagePanel(Clone)", screens[2]);
        // 17 is the failed stage's score: a perfect 6 plus a chained perfect 11.
        Assert.Contains("RankingTxt text=\"17\"", screens[3]);
    }

    [Fact]
    public void SkyModeFailsWhenTheBallTouchesTheGround()
    {
        // Stage 05 can only be played after four clears; its screen names the sky mode and has no
        // timer slider.
        string[] script = ClearStages(4).Concat(new[] { "click Stage05", "click PlayBtn", "show", "hit Ground", "wait 0.2", "show" }).ToArray();
        string output = Run(script);
        string[] screens = output.Split("> show").Skip(1).ToArray();

        Assert.Contains("天空模式", screens[0]);
        Assert.DoesNotContain("TimerSlider", screens[0]);
        Assert.Contains("FailPanel(Clone)", screens[1]);
    }

    [Fact]
    public void PauseFreezesTheGameUntilResumeAndMainLeavesTheBattle()
    {
        // One second while paused must not move the ball; half a second after resume must move it.
        string output = Run("click BallBtn", "click PauseBtn", "show", "wait 1", "show", "click ResumeBtn", "wait 0.5", "show",
            "click PauseBtn", "click MainBtn", "show");
        string[] screens = output.Split("> show").Skip(1).ToArray();

        Assert.Contains("PausePanel(Clone)", screens[0]);
        // The printed time scale is 0 while paused and 1 after resume.
        Assert.Contains("timeScale: 0", screens[0]);
        Assert.Equal(Position(screens[0], "Ball1001"), Position(screens[1], "Ball1001"));
        Assert.Contains("timeScale: 1", screens[2]);
        Assert.Contains("BattlePanel(Clone)", screens[2]);
        Assert.NotEqual(Position(screens[1], "Ball1001"), Position(screens[2], "Ball1001"));
        Assert.Contains("MainPanel(Clone)", screens[3]);
        Assert.DoesNotContain("Ball1001", screens[3]);
    }

    [Fact]
    public void AdvertReviveGoesThroughTheAndroidHost()
    {
        // Each sdk line hands the player a JSON answer as if it came from the host. The calls the
        // player makes back are printed as host <- lines.
        string output = Run("sdk {\"Data\":{\"FucID\":10,\"Code\":\"false\"}}", "click BallBtn", "wait 10.1", "hit Ground", "wait 0.2",
            "show", "click AdvertBtn", "sdk {\"Data\":{\"FucID\":1,\"Code\":\"true\"}}", "sdk {\"Data\":{\"FucID\":2,\"Code\":\"true\"}}",
            "wait 0.2", "show", "wait 10", "hit Ground", "wait 0.2", "show", "wait 0.1", "show", "wait 4.5");
        string[] screens = output.Split("> show").Skip(1).ToArray();

        // Right after BallBtn the player reports FucID 3 with Code False; the same callback with
        // True appears only after the final 4.5 second wait.
        Assert.Matches("click BallBtn\nhost <- UnityCallBack .*\"FucID\":3.*\"Code\":\"False\"", output);
        Assert.Contains("AdvertBtn", screens[0]);
        Assert.Matches("click AdvertBtn\nhost <- UnityCallBack .*\"FucID\":1", output);
        Assert.Contains("BattlePanel(Clone)", screens[1]);
        // After both true answers the battle is back, with the timer fill at 0.9 and the ball in
        // the air.
        Assert.Contains("FillImg sprite=Blue fill=0.9", screens[1]);
        Assert.True(Position(screens[1], "Ball1001").y > 0);
        Assert.Contains("AdvertBtn", screens[2]);
        // Reads the countdown number's scale on the second fail screen and again 0.1 seconds
        // later. It must grow by 0.16 between them.
        float[] numScales = screens.Skip(2).Select(screen => float.Parse(Regex.Match(screen, "NumTxt .*scale=([0-9.]+)").Groups[1].Value)).ToArray();
        Assert.Equal(0.16f, numScales[1] - numScales[0], 2);
        Assert.Matches("host <- UnityCallBack .*\"FucID\":3.*\"Code\":\"True\"", After(output, "wait 4.5"));
    }

    [Fact]
    public void SkinShopBuysUsesAndTriesSkins()
    {
        // The shop starts with 100 coins. Skin03 costs 800 and is refused; Skin05 is bought and
        // leaves 0 coins, so it cost all 100.
        string output = Run("click SkinBtn", "click Skin03", "show", "click GetBtn", "show", "click Skin05", "click GetBtn", "show",
            "click Skin05", "click Skin02", "click TryBtn", "show", "click Skin06", "click GetBtn", "show");
        string[] screens = output.Split("> show").Skip(1).ToArray();

        Assert.Contains("ShowMsg text=\"售价800金币\"", screens[0]);
        Assert.Contains("GetBtn sprite=BuyBtn", screens[0]);
        Assert.Contains("Message text=\"您的金钱不足\"", screens[1]);
        Assert.Matches(@"Skin05\n\s+Icon sprite=5\n", screens[2]);
        Assert.Contains("Txt text=\"2/21\"", screens[2]);
        Assert.Contains("UnlockItem(Clone)", screens[2]);
        // Trying Skin02 puts its icon at alpha 0.46 and still marks it in use with OkImg.
        Assert.Matches(@"Skin02\n\s+Icon sprite=2 alpha=0.46\n\s+OkImg", screens[3]);
        Assert.Contains("Message text=\"使用皮肤成功\"", screens[3]);
        // GetBtn on Skin06 leaves the shop for the main menu with a message instead of selling it.
        Assert.Contains("MainPanel(Clone)", screens[4]);
        Assert.Contains("CoinTxt text=\"0\"", screens[4]);
        Assert.Contains("Message text=\"前往游戏获取\"", screens[4]);
    }

    [Fact]
    public void SkinIsUnlockedByPlayWhenTheFailPanelSaves()
    {
        // Three taps in one endless battle are enough for skin 13. It shows on the fail panel and
        // is unlocked in the shop afterwards.
        string output = Run("click BallBtn", "tap", "tap", "tap", "wait 10", "hit Ground", "wait 4.8", "show", "click SkinBtn", "show");
        string[] screens = output.Split("> show").Skip(1).ToArray();

        Assert.Contains("Icon sprite=13", screens[0]);
        Assert.Matches(@"Skin13\n\s+Icon sprite=13\n", screens[1]);
    }

    [Fact]
    public void BallWearsOnlyUnlockedSkinsWithTheirBonus()
    {
        // Twelve general goals, each touching BasketLeft first, with a show after each so every
        // screen holds one score.
        string[] goals = Enumerable.Repeat(new[] { "hit BasketLeft", "hit NetUp", "hit NetDown", "show", "wait 0.5" }, 12).SelectMany(c => c).ToArray();
        string output = Run(new[] { "click SkinBtn", "click Skin05", "click GetBtn", "click Skin05", "click ExitBtn", "click BallBtn", "show" }.Concat(goals).ToArray());
        string[] screens = output.Split("> show").Skip(1).ToArray();

        // Skin 05, bought and put to use, draws the ball at scale 0.80 with sprite 5.
        Assert.Matches(@"Ball1001 .*scale=\(0.80, 0.80, 0.80\) sprite=5", screens[0]);
        int score = 0;
        foreach (string screen in screens.Skip(1))
        {
            string skin = Regex.Match(screen, @"Ball1001 .* sprite=(\d+)").Groups[1].Value;
            Assert.Contains(skin, new[] { "1", "5" });
            int newScore = int.Parse(Regex.Match(screen, "ScoreTxt text=\"(\\d+)\"").Groups[1].Value);
            // Each goal must add 1 to 3 points. The ball sprite must stay skin 1 or 5, never a
            // skin that is still locked.
            Assert.InRange(newScore - score, 1, 3);
            score = newScore;
        }
    }

    [Fact]
    public void RankingSortsThePlayerAmongGeneratedRivalsThatChangeAfterSeveralVisits()
    {
        // Twenty round trips to the ranking panel lie between the two refreshes, and by then the
        // rivals must have changed.
        string[] visits = Enumerable.Repeat(new[] { "click ExitBtn", "click RankingBtn" }, 20).SelectMany(c => c).ToArray();
        string output = Run(new[] { "click RankingBtn", "wait 0.3", "show", "click RefreshtBtn", "show" }.Concat(visits)
            .Concat(new[] { "click RefreshtBtn", "show", "click ExitBtn", "show" }).ToArray());
        string[] screens = output.Split("> show").Skip(1).ToArray();

        // Rivals reads every ScoreTxt, so its 10 values are 9 rivals plus the player, sorted from
        // high to low. With score 0 the player is last, at rank 10.
        int[] scores = Rivals(screens[0]);
        Assert.Equal(10, scores.Length);
        Assert.Equal(scores.OrderByDescending(s => s), scores);
        Assert.Matches(@"Txt text=""10""\n\s+NameTxt text=""我""\n\s+ScoreTxt text=""0""", screens[0]);
        Assert.Equal(9, Regex.Matches(screens[0], "NameTxt text=\"[^我\"]{2}\"").Count);
        Assert.Matches(@"Txt text=""1""\n\s+Cap01\n", screens[0]);
        // A refresh right after the first visit leaves every score as it was.
        Assert.Equal(scores, Rivals(screens[1]));
        Assert.NotEqual(scores, Rivals(screens[2]));
        Assert.Contains("MainPanel(Clone)", screens[3]);
    }

    /// <summary>
    /// Reads every score field on a ranking screen in screen order, the player's row included.
    /// </summary>
    static int[] Rivals(string screen)
    {
        return Regex.Matches(screen, "ScoreTxt text=\"(\\d+)\"").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
    }
}
