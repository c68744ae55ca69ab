/*
 * Checks single game rules, each with a short script run through the player. The rules are the
 * goal check, the scoring of chains and the skin bonus, stage unlocking, the counters behind skin
 * unlocks, panel reuse, and refused host answers. Score reads the first ScoreTxt in a screen
 * slice, which on these screens is the battle score.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GamePlayer;

/// <summary>
/// The rules that the jobs rest on, run through the player.
/// </summary>
public class RuleTests
{
    static int Score(string screen)
    {
        return int.Parse(Regex.Match(screen, "ScoreTxt text=\"(\\d+)\"").Groups[1].Value);
    }

    [Fact]
    public void GoalCheckTellsPerfectFromGeneralIgnoresPassesFromBelowAndLocksFor03Seconds()
    {
        // NetDown before NetUp is a pass from below and scores nothing. A top-down pass scores 6
        // and vibrates, the same pass repeated at once scores nothing, and a pass after touching
        // BasketLeft scores 1.
        string output = Run("click BallBtn", "hit NetDown", "hit NetUp", "show", "wait 0.5", "hit NetUp", "hit NetDown", "show",
            "hit NetUp", "hit NetDown", "show", "wait 0.5", "hit BasketLeft", "hit NetUp", "hit NetDown", "show");
        string[] screens = output.Split("> show").Skip(1).ToArray();

        Assert.Equal(0, Score(screens[0]));
        Assert.Equal(6, Score(screens[1]));
        // This slice is the output of the pass from below alone, which must not vibrate.
        Assert.DoesNotContain("device: vibrate", output.Split("> click BallBtn")[1].Split("> show")[0]);
        Assert.Contains("device: vibrate", screens[0]);
        // With no wait after the previous goal, the lock keeps the score at 6.
        Assert.Equal(6, Score(screens[2]));
        Assert.Equal(7, Score(screens[3]));
    }

    [Fact]
    public void ScoringAddsPerfectChainsAndTheSkinBonus()
    {
        // hit Circle does not spoil a perfect; these goals still score as perfects.
        string[] perfect = { "wait 0.5", "hit Circle", "hit NetUp", "hit NetDown", "show" };
        string[] general = { "wait 0.5", "hit BasketLeft", "hit NetUp", "hit NetDown", "show" };
        string output = Run(new[] { "click BallBtn" }.Concat(perfect).Concat(perfect).Concat(perfect).Concat(general).Concat(perfect).ToArray());
        string bonus = Run("click SkinBtn", "click Skin05", "click GetBtn", "click Skin05", "click ExitBtn", "click BallBtn", "hit NetUp", "hit NetDown", "show");

        int[] scores = output.Split("> show").Skip(1).Select(Score).ToArray();
        // Perfects chain at 6, 11 and 16, giving 6, 17 and 33. A general goal adds 1 and breaks
        // the chain, so the next perfect is back to 6: 34 + 6 = 40.
        Assert.Equal(new[] { 6, 17, 33, 34, 40 }, scores);
        // With skin 05 in use a single perfect scores 8, which is 2 more than the 6 scored without
        // it.
        Assert.Equal(8, Score(LastScreen(bonus)));
    }

    [Fact]
    public void StagesUnlockByThePassedCount()
    {
        string output = Run(ClearStages(3).Concat(new[] { "show" }).ToArray());
        string screen = LastScreen(output);

        // Three passed stages open stage 04, unpassed and showing its text, and keep stage 05
        // locked. The fill is 3/21 ≈ 0.143, shown as 0.14.
        Assert.Matches(@"Stage03 sprite=Normal\n\s+PassImg\n", screen);
        Assert.Matches(@"Stage04 sprite=Normal\n\s+Txt", screen);
        Assert.Matches(@"Stage05 sprite=Lock disabled\n", screen);
        Assert.Contains("Fill fill=0.14", screen);
    }

    [Fact]
    public void SkinsCountJumpsPerBattleOrAccumulated()
    {
        string[] end = { "wait 10", "hit Ground", "wait 5" };
        string[] check = { "click SkinBtn", "click Skin12", "show", "click UseExitBtn", "click ExitBtn" };
        // Two taps in a first battle, then 98 in a second. The countdown and a ground hit end each
        // battle.
        string output = Run(new[] { "click BallBtn", "tap", "tap" }.Concat(end).Concat(check)
            .Concat(new[] { "click BallBtn" }).Concat(Enumerable.Repeat("tap", 98)).Concat(end).Concat(check).ToArray());
        string[] screens = output.Split("> show").Skip(1).ToArray();

        // After the first battle skin 12 shows 2/100, and skin 13 is still locked after only two
        // taps.
        Assert.Contains("Txt text=\"2/100\"", screens[0]);
        Assert.Matches(@"Skin13\n\s+Icon sprite=13 alpha", screens[0]);
        // After 100 taps in total skin 12 is unlocked, so its count adds up over battles; skin 13
        // unlocks from the 98 taps in one battle.
        Assert.Matches(@"Skin12\n\s+Icon sprite=12\n", screens[1]);
        Assert.Matches(@"Skin13\n\s+Icon sprite=13\n", screens[1]);
    }

    [Fact]
    public void SkinsCountGoalsOnlyInTheirMode()
    {
        string[] perfect = { "wait 0.5", "hit NetUp", "hit NetDown" };
        string output = Run(new[] { "click BallBtn" }.Concat(perfect).Concat(perfect).Concat(perfect)
            .Concat(new[] { "wait 10", "hit Ground", "wait 5", "click SkinBtn", "click Skin07", "show" }).ToArray());
        string screen = LastScreen(output);

        // Three perfects in endless mode unlock skins 06 and 11 but not 10 or 21, and skin 07
        // counts 3 of 10.
        Assert.Matches(@"Skin06\n\s+Icon sprite=6\n", screen);
        Assert.Matches(@"Skin11\n\s+Icon sprite=11\n", screen);
        Assert.Matches(@"Skin10\n\s+Icon sprite=10 alpha", screen);
        Assert.Matches(@"Skin21\n\s+Icon sprite=21 alpha", screen);
        Assert.Contains("Txt text=\"3/10\"", screen);
    }

    [Fact]
    public void SkinsUnlockByStagesPassedAndPoints()
    {
        // After two cleared stages skin 14 shows 2/3. Once stage 03 is passed with one perfect,
        // skins 14 and 16 are both unlocked.
        string output = Run(ClearStages(2).Concat(new[] { "click ExitBtn", "click SkinBtn", "click Skin14", "show", "click UseExitBtn",
            "click ExitBtn", "click StageBtn", "click Stage03", "click PlayBtn", "wait 0.5", "hit NetUp", "hit NetDown", "wait 3",
            "click StageBtn", "click ExitBtn", "click SkinBtn", "show" }).ToArray());
        string[] screens = output.Split("> show").Skip(1).ToArray();

        Assert.Contains("Txt text=\"2/3\"", screens[0]);
        Assert.Matches(@"Skin16\n\s+Icon sprite=16 alpha", screens[0]);
        Assert.Matches(@"Skin14\n\s+Icon sprite=14\n", screens[1]);
        Assert.Matches(@"Skin16\n\s+Icon sprite=16\n", screens[1]);
    }

    [Fact]
    public void PanelsStackAndAreLoadedOnce()
    {
        // A chooser opened, left and returned to is still open, so the stage panel is kept rather
        // than rebuilt. Resume removes the pause panel.
        string output = Run("click StageBtn", "click Stage01", "click ExitBtn", "show", "click StageBtn", "show",
            "click ExitBtn", "click BallBtn", "click PauseBtn", "click ResumeBtn", "show");
        string[] screens = output.Split("> show").Skip(1).ToArray();

        Assert.Contains("MainPanel(Clone)", screens[0]);
        Assert.DoesNotContain("StagePanel", screens[0]);
        Assert.Contains("ChoosePanel", screens[1]);
        Assert.Contains("BattlePanel(Clone)", screens[2]);
        Assert.DoesNotContain("PausePanel", screens[2]);
    }

    [Fact]
    public void AdvertAnswersThatRefuseLeaveTheGameAsItWas()
    {
        string[] adverts = { "sdk {\"Data\":{\"FucID\":10,\"Code\":\"false\"}}" };
        // With false answers to FucID 1 and 2, both refusal messages are printed and the fail
        // panel stays.
        string output = Run(adverts.Concat(new[] { "click BallBtn", "wait 10.1", "hit Ground", "wait 0.2", "click AdvertBtn",
            "sdk {\"Data\":{\"FucID\":1,\"Code\":\"false\"}}", "sdk {\"Data\":{\"FucID\":2,\"Code\":\"false\"}}", "show" }).ToArray());
        // The trial run answers only FucID 2, with true, and the tried skin 02 is worn in the next
        // battle.
        string trial = Run(adverts.Concat(new[] { "click SkinBtn", "click Skin02", "click TryBtn",
            "sdk {\"Data\":{\"FucID\":2,\"Code\":\"true\"}}", "show", "click ExitBtn", "click BallBtn", "show" }).ToArray());
        string[] screens = trial.Split("> show").Skip(1).ToArray();

        Assert.Contains("Message text=\"无法观看广告\"", LastScreen(output));
        Assert.Contains("Message text=\"广告没有看完\"", LastScreen(output));
        Assert.Contains("FailPanel(Clone)", LastScreen(output));
        Assert.Matches("click TryBtn\nhost <- UnityCallBack .*\"FucID\":1", trial);
        Assert.Matches(@"Skin02\n\s+Icon sprite=2 alpha=0.46\n\s+OkImg", screens[0]);
        Assert.Matches(@"Ball1001 .* sprite=2\n", screens[1]);
    }
}
