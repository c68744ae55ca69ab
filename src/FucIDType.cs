/// <summary>
/// 功能ID类型
/// </summary>
public enum FucIDType
{
    /// <summary>
    /// These ints travel to and from the host as FucID. IsCanWatch is 1 and IsMaskSDK is 10,
    /// matching the numbers in the doc comments. Inserting a member changes the protocol.
    /// </summary>
    None,
    ///<summary>
    /// 1.受否可以观看广告
    /// </summary>
    IsCanWatch,
    ///<summary>
    /// 2.是否观看结束
    /// </summary>
    IsWatchOver,
    ///<summary>
    /// 3.是否开启横幅广告
    /// </summary>
    IsOpenBanner,
    ///<summary>
    /// 4.是否可以开启支付
    /// </summary>
    IsCanPay,
    ///<summary>
    /// 5.是否支付结束
    /// </summary>
    IsPayOver,
    ///<summary>
    /// 6.是否加载结束
    /// </summary>
    LoadingOver,
    ///<summary>
    /// 7.是否结束横幅
    /// </summary>
    IsGiveOver,
    ///<summary>
    /// 8.获取广告
    /// </summary>
    GetAdvertURL,
    ///<summary>
    /// 9.打开广告URL
    /// </summary>
    OpenURLAdvert,
    ///<summary>
    /// 10.是否支持SDK
    /// </summary>
    IsMaskSDK
}
