/*
 * Checks skin unlock conditions and shows a popup for each newly unlocked skin. SetSaveSkinValue
 * walks every skin config, skips those marked IsSell, and hands each one to a checker chosen by
 * SkinType. A checker returns early for skins already in the unlocked list, compares progress with
 * the skin's Value, and on success adds the id to the unlocked list and calls ShowUnlockItem.
 * Progress comes from the user's integral, Player's counters for the current game, or StageData's
 * passed stages, and some checkers also store it through SkinData.SetSkinValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkinSystem : ISystem
{
    #region System また tool

    BattleSystem battleSystem
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.gameMng.battleSystem;
        }
    }
    StageData stageData
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.dataMng.stageData;
        }
    }
    SkinData skinData
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.dataMng.skinData;
        }
    }
    Player player
    {
        get
        {
            return ClassInstanceBase<Player>.Instance;
        }
    }
    UserData userData
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.dataMng.userData;
        }
    }

    #endregion

    public override void OnInit()
    {
        base.OnInit();
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
    }
    public override void OnRelease()
    {
        base.OnRelease();
    }
    /// <summary>
    /// 战斗结束后跑
    /// </summary>
    public void Cast()
    {

    }

    /// <summary>
    /// 外界调用
    /// </summary>
    public void SetPassSkinIds(int skinId)
    {
    }

    GameObject unlockItem;
    /// <summary>
    /// 获得皮肤
    /// </summary>
    void ShowUnlockItem(SkinModel skinModel)
    {
        if (unlockItem == null)
        {
            // The prefab is loaded once and reused for later popups.
            unlockItem = Resources.Load<GameObject>("Prefabs/UnlockItem/UnlockItem");
        }
        GameObject go = UnityEngine.Object.Instantiate(unlockItem);
        // skinModel is assigned after AddComponent returns; UnlockItem reads it in Start, which
        // runs later, so the icon still gets the right skin.
        go.AddComponent<UnlockItem>().skinModel = skinModel;
    }
    /// <summary>
    /// 设置游戏中皮肤点 每局游戏开始后设置
    /// </summary>
    public void SetSaveSkinValue()
    {
        Dictionary<int, SkinModel> allSkinModel = skinData.GetSkinConfig();
        foreach (SkinModel skinModel in allSkinModel.Values)
        {
            // Skins marked IsSell are never unlocked by progress here.
            if (skinModel.IsSell)//已出售
                continue;
            switch (skinModel.SkinType)
            {
                case SkinType.Integral:
                    IntegralSkin(skinModel);
                    break;
                case SkinType.GoalCount:
                    GoalCountSkin(skinModel);
                    break;
                case SkinType.StageCount:
                    StageCountSkin(skinModel);
                    break;
                case SkinType.JumpCount:
                    JumpCountSkin(skinModel);
                    break;
                case SkinType.PlayCount:
                    PlayCountSkin(skinModel);
                    break;
                case SkinType.LoginCount:
                    LoginCountSkin(skinModel);
                    break;
            }
        }

    }

    void IntegralSkin(SkinModel skinModel)
    {
        //已通过的皮肤不结算
        if (skinData.GetPassSkinIds().Contains(skinModel.ID))
        {
            return;
        }
        // Unlocks once the user's integral reaches Value, for example Value 500 with an integral
        // of 520.
        if (skinModel.Value <= userData.GetIntegral() && !skinData.GetPassSkinIds().Contains(skinModel.ID))//战斗赢了判断
        {
            skinData.SetPassSkinIds(skinModel.ID);
            ShowUnlockItem(skinModel);
        }
    }
    void GoalCountSkin(SkinModel skinModel)
    {
        // Goal-count skins are tied to one battle mode and are only checked while a battle of that
        // mode is current.
        if (battleSystem.curITBattle.mBattleType != skinModel.BattleType)//值不匹配
        {
            return;
        }
        if (skinData.GetPassSkinIds().Contains(skinModel.ID))//已有的皮肤不结算
            return;

        // Accumulating skins store this game's count first and then test the stored value; the
        // others need the count within this one game.
        if (skinModel.Accum)//累计
        {
            switch (skinModel.GoalType)
            {
                case GoalType.General:
                    skinData.SetSkinValue(skinModel.ID, player.curGoalCount, true);
                    break;
                case GoalType.Perfect:
                    skinData.SetSkinValue(skinModel.ID, player.curPerCount, true);
                    break;
                case GoalType.SurPerfect:
                    // For SurPerfect the counter is the chain length at the time of the check, not
                    // the longest chain of the game.
                    skinData.SetSkinValue(skinModel.ID, player.curSurPerfect, true);
                    break;
            }
            if (skinModel.Value <= skinData.GetSkinValue(skinModel.ID) && !skinData.GetPassSkinIds().Contains(skinModel.ID))//战斗赢了判断
            {
                skinData.SetPassSkinIds(skinModel.ID);
                ShowUnlockItem(skinModel);
            }
        }
        else//非累计
        {
            int curValue = 0;
            switch (skinModel.GoalType)
            {
                case GoalType.General:
                    curValue = player.curGoalCount;
                    break;
                case GoalType.Perfect:
                    curValue = player.curPerCount;
                    break;
                case GoalType.SurPerfect:
                    curValue = player.curSurPerfect;
                    break;
            }
            // Example: Value 10 unlocks when this game has 10 or more matching goals.
            if (skinModel.Value <= curValue)//有大的跟新
            {
                skinData.SetSkinValue(skinModel.ID, curValue, true);
                if (!skinData.GetPassSkinIds().Contains(skinModel.ID))
                {
                    skinData.SetPassSkinIds(skinModel.ID);
                    ShowUnlockItem(skinModel);
                }
            }
        }
    }
    void StageCountSkin(SkinModel skinModel)
    {
        //已通过的皮肤不结算
        if (skinData.GetPassSkinIds().Contains(skinModel.ID))
        {
            return;
        }
        // Progress here is the number of passed stages.
        List<int> stageIds = stageData.GetPassStageIds();
        if (stageIds != null)
        {
            // While still short of the target, the passed-stage count is stored as the skin's
            // progress.
            if (skinModel.Value > stageIds.Count)//当前的值大于关卡数
            {
                skinData.SetSkinValue(skinModel.ID, stageIds.Count, false);//随主体
            }

            if (skinModel.Value <= stageIds.Count && !skinData.GetPassSkinIds().Contains(skinModel.ID))//战斗赢了判断
            {
                skinData.SetPassSkinIds(skinModel.ID);
                ShowUnlockItem(skinModel);
            }
        }
        else
        {
            // With no passed-stage list, the stored progress is 0.
            skinData.SetSkinValue(skinModel.ID, 0, true);
        }
    }
    void JumpCountSkin(SkinModel skinModel)
    {
        //已通过的皮肤不结算
        if (skinData.GetPassSkinIds().Contains(skinModel.ID))
        {
            return;
        }
        // Same split as goal-count skins, using this game's shot count, curJumpCount.
        if (skinModel.Accum)//累计
        {
            skinData.SetSkinValue(skinModel.ID, player.curJumpCount, true);
            if (skinModel.Value <= skinData.GetSkinValue(skinModel.ID) && !skinData.GetPassSkinIds().Contains(skinModel.ID))
            {
                skinData.SetPassSkinIds(skinModel.ID);
                ShowUnlockItem(skinModel);
            }
        }
        else//非累计
        {
            if (skinModel.Value <= player.curJumpCount)
            {
                skinData.SetSkinValue(skinModel.ID, player.curJumpCount, true);
                if (!skinData.GetPassSkinIds().Contains(skinModel.ID))
                {
                    skinData.SetPassSkinIds(skinModel.ID);
                    ShowUnlockItem(skinModel);
                }
            }
        }
    }
    void PlayCountSkin(SkinModel skinModel)
    {

    }
    void LoginCountSkin(SkinModel skinModel)
    {

    }

}
