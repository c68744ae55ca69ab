/*
 * Sky battle where touching the ground loses: the first ground callback while the battle runs
 * calls FailBattle, then further callbacks are ignored for saveTime seconds until a timer resets
 * callBackIndex.
 */
using UnityEngine;

public class TSky : ITBattle
{
    int callBackIndex = 0;//回调标记
    float saveTime = 6f;//站到上面重新设置回调标记方法
    public TSky()
    {

    }

    protected override void Init()
    {
        mBattleType = BattleType.Sky;
        base.Init();
    }

    public override void GroudCallBack()
    {
        if (battleSystem.isBattleOver)//当前战斗结束
            return;
        if (callBackIndex == 0)
        {
            battleSystem.FailBattle();//天空之城此方法处理认输
            callBackIndex++;//新的回调标记加1
            UnityInstanceBase<TimerTool>.Instance.Invoke(saveTime, () => { callBackIndex = 0; });//低于6秒的回调无视
        }
    }
}
