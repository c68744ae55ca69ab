using UnityEngine;

/// <summary>
/// 全局存储数据用（非数据读取数据使用）
/// </summary>
public class MediaTool : ClassInstanceBase<MediaTool>
{
    /// <summary>
    /// 临时存储的关卡Id
    /// </summary>
    public int stageID;
    /// <summary>
    /// 使用皮肤id
    /// </summary>
    public int skinID;
    /// <summary>
    /// 临时的目标
    /// </summary>
    public GoalType GoalType;
    /// <summary>
    /// SDK播放标识符
    /// </summary>
    public bool IsSDKMask = true;
    /// <summary>
    /// 音效标识
    /// </summary>
    public bool BgmBool = true;
    /// <summary>
    /// 震动标识符
    /// </summary>
    public bool isShake = true;
    /// <summary>
    /// 旋转方向
    /// </summary>
    public int RoteDir = 1;
    /// <summary>
    /// 上下方向
    /// </summary>
    public int VerDir = 1;
    /// <summary>
    /// 水平方向
    /// </summary>
    public int HorDir = 1;


    /// <summary>
    /// 重力方向
    /// </summary>
    public int GravityDir = -1;
    /// <summary>
    /// 缩放比例
    /// </summary>
    public float scale = 1;


    /// <summary>
    /// 数据重置
    /// </summary>
    public void Refresh()
    {
        // Only the direction and scale values are reset. The stage, skin, goal and the sound,
        // shake and SDK flags keep their values for the session.
        RoteDir = 1;
        VerDir = 1;
        HorDir = 1;
        // -1 is the starting gravity direction, matching the field's initial value.
        GravityDir = -1;
        scale = 1f;
    }

}
