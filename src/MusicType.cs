/// <summary>
/// 音乐类型
/// </summary>
public enum MusicType
{
    /// <summary>
    /// Values follow declaration order from zero, so reordering members changes their integers.
    /// </summary>
    btn,
    buy,
    date,
    death,
    jump,
    score,
    BGM01,
    BGM02,
    BGM03,
    hand,
    Whistle,
    Normal,
    Perfect,
    Win,
}
