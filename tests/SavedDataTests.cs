/*
 * Calls the save classes and tool singletons directly in the test process. It checks their rules
 * for coin spending, id lists, counters, random sequences and timers. The constructor clears
 * PlayerPrefs, and xUnit makes a new instance for every test, so each test starts from an empty
 * save. Frames advances the timers by running player-loop frames one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the saved data and the tools, run in this process on the engine stand-in. One class,
/// so its tests never share PlayerPrefs or frames at the same time.
/// </summary>
public class SavedDataTests
{
    public SavedDataTests()
    {
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void SpendingMoreCoinsThanHeldIsRefusedAndSavesNothing()
    {
        UserData userData = new UserData();
        userData.SetCoin(true, 30);

        // Spending 50 of 30 returns false and leaves 30; spending exactly 30 succeeds and leaves
        // 0.
        Assert.False(userData.SetCoin(false, 50));
        Assert.Equal(30, userData.GetCoin());
        Assert.True(userData.SetCoin(false, 30));
        Assert.Equal(0, userData.GetCoin());
    }

    [Fact]
    public void SavedIdListsStartAsNoneAndNeverHoldAnIdTwice()
    {
        SkinData skinData = new SkinData();
        StageData stageData = new StageData();
        // On an empty save the raw pref is the text None, while the data classes return null.
        Assert.Equal("None", PrefsTool.GetPassSkinIds());
        Assert.Null(skinData.GetPassSkinIds());
        Assert.Null(stageData.GetPassStageIds());

        skinData.SetPassSkinIds(1);
        skinData.SetPassSkinIds(3);
        skinData.SetPassSkinIds(1);
        stageData.SetPassStageIds(2);
        stageData.SetPassStageIds(2);

        // Adding 1, 3, 1 saves "1|3": the ids keep their order and the repeat is dropped.
        Assert.Equal("1|3", PrefsTool.GetPassSkinIds());
        Assert.Equal(new List<int> { 1, 3 }, skinData.GetPassSkinIds());
        Assert.Equal(new List<int> { 2 }, stageData.GetPassStageIds());
    }

    [Fact]
    public void SavedCountersAddUpOrAreReplaced()
    {
        // SetIntegral adds, so 10 + 20 = 30. SetSkinValue adds by default, so 3 + 4 = 7, and
        // replaces when its third argument is false, so 5 then 2 gives 2.
        PrefsTool.SetIntegral(10);
        PrefsTool.SetIntegral(20);
        PrefsTool.SetSkinValue(7, 3);
        PrefsTool.SetSkinValue(7, 4);
        PrefsTool.SetSkinValue(8, 5, false);
        PrefsTool.SetSkinValue(8, 2, false);

        Assert.Equal(30, PrefsTool.GetIntegral());
        Assert.Equal(7, PrefsTool.GetSkinValue(7));
        Assert.Equal(2, PrefsTool.GetSkinValue(8));
    }

    [Fact]
    public void RandomSequenceDrawsDistinctValuesInRange()
    {
        int[] all = RandomTool.Instance.GetRandomSequence(5, 5);
        int[] some = RandomTool.Instance.GetRandomSequence(1000, 20);

        // Drawing 5 from 5 must give each of 1 to 5 once; drawing 20 from 1000 must give distinct
        // values within 1 to 1000.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, all.OrderBy(x => x));
        Assert.Equal(20, some.Distinct().Count());
        Assert.All(some, x => Assert.InRange(x, 1, 1000));
    }

    [Fact]
    public void TimersFireAfterTheirWaitRepeatAndStopOnRemove()
    {
        int once = 0;
        int repeated = 0;
        System.Action repeat = () => repeated++;
        // A one-shot timer after 0.05 seconds and a repeating one every 0.1 seconds. The frame
        // counts below depend on the loop's frame time.
        TimerTool.Instance.Invoke(0.05f, () => once++);
        TimerTool.Instance.Invoke(0.1f, repeat, true);

        Frames(3);
        Assert.Equal(0, once);
        Frames(3);
        Assert.Equal(1, once);
        Frames(24);
        Assert.Equal(1, once);
        Assert.Equal(4, repeated);
        // Removing the registered delegate stops it, so 30 more frames add no calls.
        TimerTool.Instance.Remove(repeat);
        Frames(30);
        Assert.Equal(4, repeated);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) PlayerLoop.RunFrame();
    }
}
