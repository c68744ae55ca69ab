using UnityEngine;

/// <summary>
/// Plain data record for one stage. StageData looks stages up by this ID in XmlTool's stageConfig
/// dictionary, and Integral and Coin are the rewards for clearing it.
/// </summary>
public class StageModel
{
    /// <summary>
    /// 数据ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 战斗名字
    /// </summary>
    public string Name;

    /// <summary>
    /// 战斗类型
    /// </summary>
    public BattleType BattleType;

    /// <summary>
    /// 目标类型（Time，Count）
    /// </summary>
    public GoalType GoalType;

    /// <summary>
    /// 锁定时间
    /// </summary>
    public float LockTime;

    /// <summary>
    /// 锁定次数
    /// </summary>
    public int LockCount;

    /// <summary>
    /// 过关积分
    /// </summary>
    public int Integral;

    /// <summary>
    /// 获得金币
    /// </summary>
    public int Coin;

    /// <summary>
    /// 描述
    /// </summary>
    public string Dec;

}
