/// <summary>
/// 货币类型
/// </summary>
public enum CapitalType
{
    /// <summary>
    /// Gold is 0, so it is the default CapitalType.
    /// </summary>
    Gold,
    Diamond,
    Coupon,
    Start,
    Exp
}
