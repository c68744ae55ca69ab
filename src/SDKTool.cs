/*
 * Bridges the game to a native SDK through JSON strings. SDKAction routes a request type to a
 * private handler, which fills a JsonModel with TypeID and a FucIDType in Data.FucID, serializes
 * it with JsonUtility and calls the static UnityCallBack on the current Android activity. Replies
 * arrive as JSON strings passed to SDKCallBack, are parsed and then routed by FucID. An advert
 * request stores its panel type, and that stored value decides what a later watch result does:
 * OnFakeSkinClick for SkinPanel, Relive for BattlePanel. The loading-over message is sent at most
 * once per instance, controlled by a counter.
 */
using DebugTool;
using DG.Tweening;
using DG.Tweening.Core;
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SDKTool : UnityInstanceBase<SDKTool>
{
    /// <summary>
    /// Set by the last advert request and read by the watch callbacks. It starts as PanelType.None,
    /// so a reply that arrives before any request matches no panel case.
    /// </summary>
    private PanelType panelType;
    /// <summary>
    /// Counts loading-over messages sent. AndroidLoadingOver sends only while this is zero, so
    /// later calls return at once.
    /// </summary>
    private int loadingIndex = 0;

    #region 安卓调用相应方法
    /// <summary>
    /// 安卓IOS调用的方法
    /// 1.从unity调用安卓|IOS
    /// </summary>
    [DllImport("__Internal")]
    private static extern void UnityCallBack(string jsonData);
    #endregion
    public SDKTool()
    {
    }
    #region 管理
    /// <summary>
    /// These properties go through the GameFacade singleton on every access, so the managers are
    /// looked up when they are used and are not cached here.
    /// </summary>
    UIManager uiMng => UnityInstanceBase<GameFacade>.Instance.uiMng;
    SkinData skinData => UnityInstanceBase<GameFacade>.Instance.dataMng.skinData;
    BattleSystem battleSystem => UnityInstanceBase<GameFacade>.Instance.gameMng.battleSystem;
    #endregion
    #region 测试用
    public void ShowSelf()
    {
        Debuger.LogError("SDKTool - 我出现了！");

    }
    protected override void Awake()
    {
        // Keeps this object across scene loads, and with it the stored panelType and loadingIndex.
        DontDestroyOnLoad(gameObject);
        base.Awake();
    }
    #endregion
    #region SDK操作
    /// <summary>
    /// SDK操作
    /// </summary>
    public void SDKAction(SDKType sDKType, PanelType panelType = PanelType.MainPanel, bool boo = true)
    {
        // Only Advert uses panelType and only Banner uses boo; the defaults MainPanel and true
        // apply otherwise. None matches no case and does nothing.
        switch (sDKType)
        {

            case SDKType.Advert:
                AdvertAction(panelType);
                break;
            case SDKType.Pay:
                PayAction();
                break;
            case SDKType.LoadingOver:
                LoadingOverAction();
                break;
            case SDKType.AwardOver:
                AwardOverAction();
                break;
            case SDKType.Banner:
                IsOpenBanner(boo);
                break;
        }
    }

    /// <summary>
    /// 1.广告操作
    /// </summary>
    private void AdvertAction(PanelType panelType)
    {
        // Must be stored before the native call so that the later IsCanWatch and IsWatchOver
        // replies know which panel to act on. A newer request overwrites it.
        this.panelType = panelType;
        Debuger.LogError("调用安卓通用广告~");
        AndroidAdvert();
    }
    /// <summary>
    /// 2.支付操作
    /// </summary>
    private void PayAction()
    {
    }
    /// <summary>
    /// 3.LoadingOver操作
    /// </summary>
    private void LoadingOverAction()
    {
        AndroidLoadingOver();
    }
    /// <summary>
    /// 4.看广告结束操作
    /// </summary>
    private void AwardOverAction()
    {
    }
    /// <summary>
    /// 5.SDK横幅广告
    /// </summary>
    /// <param name="boo"></param>
    private void IsOpenBanner(bool boo)
    {
        Debuger.LogError("调用安卓横幅广告~");
        AndroidIsOpenBanner(boo);
    }
    #endregion

    #region 安卓Java调用实现
    /// <summary>
    /// Unity调用安卓广告
    /// </summary>
    private void AndroidAdvert()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The message goes to the static UnityCallBack method on the activity object read from
        // UnityPlayer.currentActivity.
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        JsonModel jsonModel = new JsonModel();
        // TypeID carries the SDKType and Data.FucID carries the requested function. The other
        // JsonData fields are left unset.
        jsonModel.TypeID = (int)SDKType.Advert;
        JsonData jsonData = new JsonData();
        jsonModel.Data = jsonData;
        jsonModel.Data.FucID = (int)FucIDType.IsCanWatch;
        string data = JsonUtility.ToJson(jsonModel);
        jo.CallStatic("UnityCallBack", data);
    }

    private void AndroidIsOpenBanner(bool boo)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        JsonModel jsonModel = new JsonModel();
        // The banner request uses TypeID SDKType.Advert, so the native side tells it apart only by
        // FucID IsOpenBanner.
        jsonModel.TypeID = (int)SDKType.Advert;
        JsonData jsonData = new JsonData();
        jsonModel.Data = jsonData;
        jsonModel.Data.FucID = (int)FucIDType.IsOpenBanner;
        // bool.ToString produces "True" or "False", so Code is sent in capitalized form.
        jsonModel.Data.Code = boo.ToString();
        string data = JsonUtility.ToJson(jsonModel);
        jo.CallStatic("UnityCallBack", data);
    }

    private void AndroidLoadingOver()
    {
        // Makes the message one-shot: the first call sends it and raises loadingIndex to 1, and
        // every later call stops here.
        if (loadingIndex != 0)
            return;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        JsonModel jsonModel = new JsonModel();
        // This message is sent with TypeID SDKType.Pay, FucID LoadingOver and the literal Code
        // "true".
        jsonModel.TypeID = (int)SDKType.Pay;
        JsonData jsonData = new JsonData();
        jsonModel.Data = jsonData;
        jsonModel.Data.FucID = (int)FucIDType.LoadingOver;
        jsonModel.Data.Code = "true";
        string data = JsonUtility.ToJson(jsonModel);
        jo.CallStatic("UnityCallBack", data);
        // The counter is raised only after CallStatic returns. If that call throws, it stays zero,
        // and a later call tries again.
        loadingIndex += 1;
    }
    #endregion 
    #region 安卓|IOS回调数据
    /// <summary>
    /// 安卓IOS回调Unity
    /// </summary>
    /// <param name="jsonData"></param>
    public void SDKCallBack(string jsonData)
    {
        Debuger.LogError("安卓IOS回调Unity了.." + jsonData);
        // The parsed model goes through OnResponse to CallBack, which routes it by Data.FucID.
        JsonModel jsonModel = JsonUtility.FromJson<JsonModel>(jsonData);
        OnResponse(jsonModel);
    }
    /// <summary>
    /// 对象反序列化
    /// </summary>
    private void OnResponse(JsonModel jsonModel)
    {
        CallBack(jsonModel);
    }
    /// <summary>
    /// 蒙版SDK
    /// </summary>
    /// <param name="jsonModel"></param>
    private void MaskSDK(JsonModel jsonModel)
    {
        // bool.Parse accepts "true" or "false" in any letter case with surrounding whitespace. It
        // throws on null or on any other text, so Code must hold one of those words.
        MediaTool.Instance.IsSDKMask = bool.Parse(jsonModel.Data.Code);
    }
    /// <summary>
    /// 响应JSON
    /// </summary>
    private void CallBack(JsonModel jsonModel)
    {
        #region SDK模块处理
        // The integer is cast with no range check. A FucID that no case below lists, for example
        // LoadingOver (6) or an unknown number, falls through the switch and is ignored. For
        // example, FucID 2 becomes IsWatchOver.
        FucIDType fucIDType = (FucIDType)jsonModel.Data.FucID;
        switch (fucIDType)
        {
            case FucIDType.IsCanWatch:
                IsCanWatch(jsonModel.Data.Code);
                break;
            case FucIDType.IsWatchOver:
                IsWatchOver(jsonModel.Data.Code);
                break;
            case FucIDType.IsCanPay:

                break;
            case FucIDType.IsPayOver:

                break;
            case FucIDType.IsMaskSDK:
                MaskSDK(jsonModel);
                break;
           
        }
        #endregion
    }
    /// <summary>
    /// 1.是否可以观看广告回调(info).. true Or false
    /// </summary>
    public bool IsCanWatch(string boo = "true")
    {

        Debuger.LogError("是否可以观看回调*-----------");
        // bool.Parse accepts the native "True" and a direct call's default "true" alike. The
        // parsed value goes to the panel handler and is also returned.
        bool info = bool.Parse(boo);
        PanelIsCanWatch(info);

        return info;
    }
    /// <summary>
    /// 2.是否播放结束回调(info1).. true Or false
    /// </summary>
    public bool IsWatchOver(string boo = "true")
    {
        bool info = bool.Parse(boo);
        PanelIsWatchOver(info);

        Debuger.LogError("是否观看结束回调*-----------");
        return info;

    }

    public void IsCanPay(string boo = "true")
    {

    }

    public void IsPayOver(string boo = "false")
    {

    }

    /// <summary>
    /// Only a false reply has a visible effect, and only while panelType is SkinPanel or
    /// BattlePanel: a white message saying the advert can't be watched.
    /// </summary>
    private void PanelIsCanWatch(bool boo)
    {
        switch (panelType)
        {

            case PanelType.SkinPanel:
                if (boo)
                {
                }
                else
                {
                    MessageTool.ShowMessage("无法观看广告", ColorType.White, 0.5f, 3f);
                }
                break;
            case PanelType.BattlePanel:
                if (boo)
                {
                }
                else
                {
                    MessageTool.ShowMessage("无法观看广告", ColorType.White, 0.5f, 3f);

                }
                break;
        }

    }

    /// <summary>
    /// The outcome depends on the panel stored at request time. True calls OnFakeSkinClick for
    /// SkinPanel or battleSystem.Relive for BattlePanel, false shows a not-finished message on
    /// either, and any other panel ignores the result.
    /// </summary>
    private void PanelIsWatchOver(bool boo)
    {
        switch (panelType)
        {
            case PanelType.SkinPanel:
                if (boo)
                {
                    // The panel is fetched when the callback runs, so the call acts on the
                    // SkinPanel instance the UI manager holds at that moment.
                    SkinPanel skinPanel = uiMng.GetPanel<SkinPanel>(PanelType.SkinPanel);
                    skinPanel.OnFakeSkinClick();
                }
                else
                {
                    MessageTool.ShowMessage("广告没有看完", ColorType.White, 0.5f, 3f);
                }
                break;
            case PanelType.BattlePanel:
                if (boo)
                {
                    battleSystem.Relive();
                }
                else
                {
                    MessageTool.ShowMessage("广告没有看完", ColorType.White, 0.5f, 3f);
                }
                break;
            default:
                break;
        }
    }


    #endregion

}
#region JSON对象解析
/// <summary>
/// Envelope used in both directions. TypeID holds an SDKType value and Data holds the payload.
/// JsonUtility serializes these public fields.
/// </summary>
[Serializable]
public class JsonModel
{
    public int TypeID;
    public JsonData Data;

}
/// <summary>
/// SDKTool sets or reads only FucID and Code. Code carries boolean text that bool.Parse must
/// accept.
/// </summary>
[Serializable]
public class JsonData
{
    public int FucID;
    public string GoodsID;
    public string OrderID;
    public int Amount;
    public string Name;
    public string Dec;
    public string Attach;
    public string Code;
}
#endregion
