/// <summary>
/// 触发器类型
/// </summary>
public enum TiggerType
{
    /// <summary>
    /// Values follow declaration order from zero, so reordering members changes stored integers.
    /// </summary>
    AirUp,
    AriDown,
    NetUp,
    NetDown,
    NetMiddle,
    BasketRight,
    BasketLeft,
    Ground,
    Circle,
    Clown
}
