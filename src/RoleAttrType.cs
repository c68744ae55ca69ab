/// <summary>
/// 角色属性类型
/// </summary>
public enum RoleAttrType
{
    /// <summary>
    /// 段位整数
    /// </summary>
    Grade,
    /// <summary>
    /// 经验
    /// </summary>
    Exp,
    /// <summary>
    /// 头衔
    /// </summary>
    Title,
    /// <summary>
    ///排名
    /// </summary>
    Ranking
}
