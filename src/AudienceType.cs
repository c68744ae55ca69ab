/// <summary>
/// 观众类型
/// </summary>
public enum AudienceType
{
    /// <summary>
    /// Members take values from 0 in declaration order. Inserting a member shifts the later ones.
    /// </summary>
    Audience01,
    Audience02,
}
