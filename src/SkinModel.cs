using UnityEngine;

/// <summary>
/// Plain data record for one ball or paddle skin. SkinData looks skins up by this ID in XmlTool's
/// skinConfig dictionary.
/// </summary>
public class SkinModel
{
    /// <summary>
    /// 数据ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 外观名字
    /// </summary>
    public string Name;

    /// <summary>
    /// 是否是收费皮肤
    /// </summary>
    public bool IsSell;

    /// <summary>
    /// 是否是累计得到
    /// </summary>
    public bool Accum;

    /// <summary>
    /// 外观类型（球还是挡板）
    /// </summary>
    public SkinType SkinType;

    /// <summary>
    /// 战斗类型
    /// </summary>
    public BattleType BattleType;

    /// <summary>
    /// 目标类型（Time，Count）
    /// </summary>
    public GoalType GoalType;

    /// <summary>
    /// 目标值
    /// </summary>
    public int Value;

    /// <summary>
    /// 缩放
    /// </summary>
    public float Scale;

    /// <summary>
    /// 加成
    /// </summary>
    public int Addition;

    /// <summary>
    /// 描述
    /// </summary>
    public string Dec;

}
