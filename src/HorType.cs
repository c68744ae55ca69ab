/// <summary>
/// 左右
/// </summary>
public enum HorType
{
    /// <summary>
    /// Left is 0, the default value.
    /// </summary>
    Left,
    Right
}
