/// <summary>
/// Per-stage counters for the current player, all zeroed by Init. curSurPerfect is the running
/// perfect chain, and any plain goal resets it.
/// </summary>
public class Player : ClassInstanceBase<Player>
{
    /// <summary>
    /// 拥有的积分
    /// </summary>
    public int curScore = 0;
    /// <summary>
    /// 当前关卡投篮次数
    /// </summary>
    public int curJumpCount = 0;
    /// <summary>
    /// 当前关卡进球
    /// </summary>
    public int curGoalCount = 0;
    /// <summary>
    /// 当前关卡一般球次数
    /// </summary>
    public int curGeneralCount = 0;
    /// <summary>
    /// 当前关卡完美球次数
    /// </summary>
    public int curPerCount = 0;
    /// <summary>
    /// 当前关卡,当前连球次数
    /// </summary>
    public int curSurPerfect = 0;

    /// <summary>
    /// 初始化角色数据
    /// </summary>
    public void Init()
    {
        curScore = 0;
        curJumpCount = 0;
        curGoalCount = 0;
        curGeneralCount = 0;
        curPerCount = 0;
        curSurPerfect = 0;
    }
}
