/*
 * Shows 21 skin buttons with locked skins dimmed, and a detail panel (usePanel) for whichever skin
 * is clicked. Refresh rebuilds icons and the progress bar from skinData and re-selects the saved
 * using skin; Awake, OnEnter and OnResume all run it. OnSkinClick records seletSkinId and, for
 * unlocked skins, moves the okImg badge and saves the choice. From usePanel, sold skins are bought
 * through userSystem, level-type skins send the player back to play, and the try button applies
 * the skin through an SDK advert or directly via OnFakeSkinClick. skinPassList is shared between
 * Refresh and OnSkinClick and is only current after Refresh.
 */
using DebugTool;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 皮肤界面
/// </summary>
public class SkinPanel : BasePanel
{
    /// <summary>
    /// 退出按钮
    /// </summary>
    public Button exitBtn;
    /// <summary>
    /// 确定图片
    /// </summary>
    public Transform okImg;
    /// <summary>
    /// 临时广告面板
    /// </summary>
    public Transform FakeAdvertPanel;
    /// <summary>
    /// 正式使用面板
    /// </summary>
    public Transform usePanel;
    /// <summary>
    /// 播放返回按钮
    /// </summary>
    public Button getBtn;
    /// <summary>
    /// 播放返回按钮
    /// </summary>
    public Button tryBtn;
    /// <summary>
    /// 播放退出按钮
    /// </summary>
    public Button useExitBtn;
    /// <summary>
    /// 临时保存选择皮肤id
    /// </summary>
    public int seletSkinId;


    private SkinData skinData => UnityInstanceBase<GameFacade>.Instance.dataMng.skinData;
    private UserSystem userSystem => UnityInstanceBase<GameFacade>.Instance.gameMng.userSystem;

    /// <summary>
    /// Unlocked skin ids from the last Refresh; null is treated as nothing unlocked.
    /// </summary>
    private List<int> skinPassList;

    /// <summary>
    /// Must match the number of Skin01…SkinNN buttons under SkinObj. It bounds the loops in Init and
    /// Refresh and is the denominator of the progress bar and counter.
    /// </summary>
    private const int skinCount = 21;
    /// <summary>
    /// Listeners are added here once, in Awake; adding them on each OnEnter would stack a duplicate
    /// listener per visit.
    /// </summary>
    private void Awake()
    {
        Init();
    }


    /// <summary>
    /// 界面初始化
    /// </summary>
    private void Init()
    {
        exitBtn.onClick.AddListener(() => { audioMng.PlayEffect(MusicType.btn); uiMng.PopPanel(); });

        for (int i = 1; i <= skinCount; i++)
        {
            // string.Format("{0:00}", i) pads to two digits, so i = 3 finds "Skin03"; a missing
            // child makes the GetComponent call throw.
            Button skinBtn = base.transform.Find("Root/Scroll View/Viewport/Content/SkinObj/Skin" + string.Format("{0:00}", i)).GetComponent<Button>();
            // Copied into a local so each lambda captures its own id instead of the shared loop
            // variable.
            int skinId = i;
            skinBtn.onClick.AddListener(() => { audioMng.PlayEffect(MusicType.btn); OnSkinClick(skinId); });
        }



        // Both sub-panels start hidden; Refresh below opens usePanel through OnSkinClick and then
        // hides it again.
        usePanel.gameObject.SetActive(false);
        FakeAdvertPanel.gameObject.SetActive(false);
        getBtn.onClick.AddListener(GetBtnClick);
        tryBtn.onClick.AddListener(TryUseClick);
        useExitBtn.onClick.AddListener(() => { audioMng.PlayEffect(MusicType.btn); usePanel.gameObject.SetActive(false); });

        //刷新显示
        Refresh();
    }

    /// <summary>
    /// 刷新界面显示
    /// </summary>
    public override void Refresh()
    {
        skinPassList = skinData.GetPassSkinIds();
        for (int i = 1; i <= skinCount; i++)
        {
            Button skinBtn = base.transform.Find("Root/Scroll View/Viewport/Content/SkinObj/Skin" + string.Format("{0:00}", i)).GetComponent<Button>();
            Image icon = skinBtn.transform.Find("Icon").GetComponent<Image>();
            icon.sprite = Resources.Load<Sprite>("Icon/SkinIcon/" + i);

            if (skinPassList != null)
            {
                if (skinPassList.Contains(i))
                {
                    //证明已经解锁
                    icon.color = new Color(1, 1, 1, 1);
                }
                else
                {
                    // Locked skins are drawn at 46% opacity; when skinPassList is null neither
                    // branch runs and each icon keeps its previous color.
                    icon.color = new Color(1, 1, 1, 0.46f);
                }
            }
        }

        // A saved id of 0 means none saved and falls back to skin 1. OnSkinClick plays the button
        // sound and opens usePanel, so the panel is hidden right after.
        int nowSkinId = skinData.GetUsingSkinId();
        if (nowSkinId != 0)
        {
            OnSkinClick(nowSkinId);
            usePanel.gameObject.SetActive(false);
        }
        else
        {
            OnSkinClick(1);
            usePanel.gameObject.SetActive(false);
        }

        int passCount = 0;
        if (skinPassList != null)
        {
            passCount = skinPassList.Count;
        }



        //process显示
        var process = passCount / (float)skinCount;
        // The float cast avoids integer division: 7 unlocked of 21 gives fillAmount 0.333 and the
        // label "7/21".
        base.transform.Find("Root/FillObj/FillImg/Fill").GetComponent<Image>().fillAmount = process;
        base.transform.Find("Root/FillObj/FillImg/Txt").GetComponent<Text>().text = passCount + "/" + skinCount;
    }

    /// <summary>
    /// 播放使用
    /// </summary>
    private void TryUseClick()
    {
        audioMng.PlayEffect(MusicType.btn);
        SkinModel skin = skinData.GetSkinConfig(MediaTool.Instance.skinID);
        usePanel.gameObject.SetActive(false);
        // When IsSDKMask is true the advert is skipped and the skin is applied at once through
        // OnFakeSkinClick; otherwise the SDK is asked to play an advert for this panel and nothing
        // is applied here.
        if (!MediaTool.Instance.IsSDKMask)
        {
            //广告视频播放
            UnityInstanceBase<SDKTool>.Instance.SDKAction(SDKType.Advert, PanelType.SkinPanel, true);
            return;
        }
        else
        {
            OnFakeSkinClick();
        }

    }

    /// <summary>
    /// 正常使用点击
    /// </summary>
    private void GetBtnClick()
    {
        audioMng.PlayEffect(MusicType.btn);

        SkinModel nowSkin = skinData.GetSkinConfig(seletSkinId);
        //获取类型判断 
        if (nowSkin.IsSell)
        {
            //售卖型皮肤,强制花费金币购买
            bool isBuy = userSystem.BuySkin(nowSkin);

            // Only a successful purchase spawns the unlock popup and re-reads the unlocked list
            // through Refresh.
            if (isBuy)
            {
                //购买成功，显示界面
                ShowUnlockItem(nowSkin);
                Refresh();
            }
            usePanel.gameObject.SetActive(false);



        }
        else
        {
            //关卡型皮肤，前往某一个关卡游玩
            usePanel.gameObject.SetActive(false);
            // Level-type skins cannot be bought here: the panel is closed and the player is told
            // to earn it in play.
            uiMng.PopPanel();
            MessageTool.ShowMessage("前往游戏获取");
        }
    }

    private GameObject unlockItem;

    /// <summary>
    /// 显示解锁皮肤数据
    /// </summary>
    private void ShowUnlockItem(SkinModel skinModel)
    {
        if (unlockItem == null)
        {
            // The prefab is loaded once and cached; each call still instantiates a new copy and
            // attaches a fresh UnlockItem holding the bought skin.
            unlockItem = Resources.Load<GameObject>("Prefabs/UnlockItem/UnlockItem");
        }
        GameObject mTagItem = GameObject.Instantiate(unlockItem);
        var combAction = mTagItem.AddComponent<UnlockItem>();
        combAction.skinModel = skinModel;

    }

    #region 生命周期事件
    public override void OnEnter()
    {
        base.gameObject.SetActive(true);
        Refresh();
    }

    public override void OnPause()
    {
        base.gameObject.SetActive(false);
    }

    public override void OnResume()
    {
        base.gameObject.SetActive(true);
        Refresh();
    }

    public override void OnExit()
    {
        base.gameObject.SetActive(false);
    }

    public override void EnterAnim()
    {
        base.EnterAnim();
    }

    /// <summary>
    /// 退出动画
    /// </summary>
    public override void HideAnim()
    {
        base.HideAnim();
    }
    #endregion

    #region 事件函数回调

    /// <summary>
    /// 虚假的回调函数
    /// </summary>
    public void OnFakeSkinClick()
    {
        audioMng.PlayEffect(MusicType.buy);
        //使用皮肤
        Debuger.LogWarning("选择了皮肤" + seletSkinId);


        //使用皮肤图片显示
        okImg.transform.SetParent(base.transform.Find("Root/Scroll View/Viewport/Content/SkinObj/Skin" + string.Format("{0:00}", seletSkinId)));
        // This path updates only the in-memory MediaTool skin id; unlike OnSkinClick it does not
        // write the using-skin id to skinData.
        okImg.localPosition = new Vector3(55, 105, 0);
        MediaTool.Instance.skinID = seletSkinId;
        //进入正确按钮
        MessageTool.ShowMessage("使用皮肤成功");
    }

    /// <summary>
    /// 皮肤图片按钮点击
    /// </summary>
    public void OnSkinClick(int skinId)
    {
        audioMng.PlayEffect(MusicType.btn);
        // Stored before the lock check, so GetBtnClick and OnFakeSkinClick act on this skin
        // whether or not it is unlocked.
        seletSkinId = skinId;

        //判断当前是否解锁
        if (skinPassList != null && skinPassList.Contains(skinId))
        {
            //使用皮肤
            okImg.transform.SetParent(base.transform.Find("Root/Scroll View/Viewport/Content/SkinObj/Skin" + string.Format("{0:00}", skinId)));
            // For an unlocked skin a click both moves the badge onto its button and saves it as
            // the using skin in skinData and MediaTool.
            okImg.localPosition = new Vector3(55, 105, 0);
            skinData.SetUsingSkinId(skinId);
            MediaTool.Instance.skinID = skinId;

            usePanel.gameObject.SetActive(true);
            ShowUsingPanel(skinId, true);

            return;
        }
        else
        {
            usePanel.gameObject.SetActive(true);
            ShowUsingPanel(skinId, false);
        }


    }

    /// <summary>
    /// 使用面板显示
    /// </summary>
    private void ShowUsingPanel(int skinId, bool isPass = false)
    {
        SkinModel skin = skinData.GetSkinConfig(skinId);
        var value = skinData.GetSkinValue(skinId);

        usePanel.transform.Find("Back/BackIcon/SkinIcon").GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/SkinIcon/" + skinId);
        usePanel.transform.Find("Back/ScaleTxt").GetComponent<Text>().text = "得分加成:" + skin.Addition + "分";
        //解锁处理
        if (skin.IsSell)
        {
            usePanel.transform.Find("Back/TitleName").GetComponent<Text>().text = "售卖型皮肤";
            getBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/IconBtn/BuyBtn");
            usePanel.transform.Find("Back/FillImg").gameObject.SetActive(false);
            var showName = usePanel.transform.Find("Back/ShowMsg").GetComponent<Text>();
            showName.text = skin.Dec;
            // Config text holds line breaks as a literal backslash-n pair; this turns them into
            // real newlines.
            showName.text = showName.text.Replace("\\n", "\n");
        }
        else
        {
            // Progress is the stored skin value over the unlock target: value 3 with skin.Value 10
            // gives 0.3. The bar is hidden once the skin is unlocked.
            var process = value / (float)skin.Value;
            usePanel.transform.Find("Back/TitleName").GetComponent<Text>().text = "解锁条件";
            getBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/IconBtn/LockBtn");
            usePanel.transform.Find("Back/FillImg").gameObject.SetActive(!isPass);
            usePanel.transform.Find("Back/FillImg/Fill").GetComponent<Image>().fillAmount = process;
            // value + 0f makes a float before string concatenation, so 3 prints as "3" and the
            // label reads "3/10".
            usePanel.transform.Find("Back/FillImg/Txt").GetComponent<Text>().text = value + 0f + "/" + skin.Value;
            usePanel.transform.Find("Back/ShowMsg").GetComponent<Text>().text = skin.Dec;
            var showName = usePanel.transform.Find("Back/ShowMsg").GetComponent<Text>();
            showName.text = skin.Dec;
            showName.text = showName.text.Replace("\\n", "\n");
        }

        // Unlocked skins need neither buying nor trying, so both buttons are hidden when isPass is
        // true.
        getBtn.gameObject.SetActive(!isPass);
        tryBtn.gameObject.SetActive(!isPass);
    }

    #endregion
}
