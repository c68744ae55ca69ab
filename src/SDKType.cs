/// <summary>
/// SDK功能类型
/// </summary>
public enum SDKType
{
    /// <summary>
    /// Sent to the host as TypeID: Advert is 1 and Pay is 2. Reordering changes the protocol.
    /// </summary>
    None,
    ///<summary>
    /// 1.广告
    /// </summary>
    Advert,
    ///<summary>
    /// 2.支付
    /// </summary>
    Pay,
    ///<summary>
    /// 3.加载结束
    /// </summary>
    LoadingOver,
    ///<summary>
    /// 4.看广告结束
    /// </summary>
    AwardOver,
    ///<summary>
    /// 5.横幅广告
    /// </summary>
    Banner
}
