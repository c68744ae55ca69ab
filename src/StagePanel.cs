/*
 * Shows 21 stage buttons, locks those not yet reachable, and starts a stage battle from a
 * confirmation panel. Awake wires the buttons once, and Refresh rebuilds the lock state from
 * stageData on each OnEnter and OnResume. Clicking a stage stores its id and config and opens
 * choosePanel; its play button passes the id through MediaTool and starts the battle. A progress
 * bar shows passed stages over the total.
 */
using DebugTool;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡界面
/// </summary>
public class StagePanel : BasePanel
{
    /// <summary>
    /// 退出按钮
    /// </summary>
    public Button exitBtn;
    /// <summary>
    /// 选择面板
    /// </summary>
    public Transform choosePanel;
    /// <summary>
    /// 展示提示区
    /// </summary>
    public Text showStageMsg;
    /// <summary>
    /// 取消按钮
    /// </summary>
    public Button cancelBtn;
    /// <summary>
    /// 游玩按钮
    /// </summary>
    public Button playBtn;
    /// <summary>
    /// 临时存储关卡id
    /// </summary>
    private int curStageId;
    /// <summary>
    /// 临时存储关卡配置
    /// </summary>
    private StageModel stageModel;
    /// <summary>
    /// 关卡总数
    /// </summary>
    private const int stageCount = 21;


    private StageData stageData => UnityInstanceBase<GameFacade>.Instance.dataMng.stageData;
    private BattleSystem battleSystem => GameFacade.Instance.gameMng.battleSystem;


    private void Awake()
    {
        Init();
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    private void Init()
    {
        //Button按钮点击事件监听
        choosePanel.gameObject.SetActive(false);
        #region 关卡数据处理
        exitBtn.onClick.AddListener(() => { uiMng.PopPanel(); });
        cancelBtn.onClick.AddListener(() => { choosePanel.gameObject.SetActive(false); });
        playBtn.onClick.AddListener(OnPlayClick);


        for (int i = 1; i <= stageCount; i++)
        {
            Button stageBtn = base.transform.Find("Root/Scroll View/Viewport/Content/StageObj/Stage" + string.Format("{0:00}", i)).GetComponent<Button>();
            // The local copy gives each listener its own stage number; capturing i would make
            // every button report the value i ends at, 22.
            int stageNum = i;
            stageBtn.onClick.AddListener(() => OnStageClick(stageNum));
        }
        #endregion


        //刷新面板显示
        Refresh();
    }

    /// <summary>
    /// 刷新关卡界面显示
    /// </summary>
    public override void Refresh()
    {
        //取出关卡数据
        List<int> stageIds = stageData.GetPassStageIds();
        for (int i = 1; i <= stageCount; i++)
        {
            Transform stageItem = base.transform.Find("Root/Scroll View/Viewport/Content/StageObj/Stage" + string.Format("{0:00}", i));
            //判断是否通过
            if (stageIds != null)
            {
                if (stageIds.Contains(i))
                {
                    stageItem.Find("PassImg").gameObject.SetActive(true);
                    stageItem.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/StageIcon/Normal");
                    stageItem.transform.Find("Txt").gameObject.SetActive(true);
                    stageItem.GetComponent<Button>().enabled = true;
                }
                else
                {
                    stageItem.Find("PassImg").gameObject.SetActive(false);
                    stageItem.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/StageIcon/Lock");
                    stageItem.transform.Find("Txt").gameObject.SetActive(false);
                    // Disabling the Button component stops it reacting to clicks, so a locked
                    // stage cannot open choosePanel.
                    stageItem.GetComponent<Button>().enabled = false;
                }
            }
            else
            {
                stageItem.Find("PassImg").gameObject.SetActive(false);
                stageItem.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/StageIcon/Lock");
                stageItem.transform.Find("Txt").gameObject.SetActive(false);
                stageItem.GetComponent<Button>().enabled = false;
            }
        }

        if (stageIds != null)
        {

            // The second pass unlocks stages 1 through Count + 1 by count alone, making the next
            // stage playable without a PassImg: with 3 passed ids, Stage01 to Stage04 become
            // playable.
            for (int i = 1; i <= stageIds.Count + 1; i++)
            {
                Transform stageItem = base.transform.Find("Root/Scroll View/Viewport/Content/StageObj/Stage" + string.Format("{0:00}", i));
                // Find returns null past the last stage, e.g. Stage22 once all 21 are passed, so
                // the check skips it.
                if (stageItem != null)
                {
                    stageItem.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/StageIcon/Normal");
                    stageItem.GetComponent<Button>().enabled = true;
                    stageItem.transform.Find("Txt").gameObject.SetActive(true);
                }

            }
        }
        else
        {
            // With no saved progress only the first stage is unlocked.
            Transform stageItem = base.transform.Find("Root/Scroll View/Viewport/Content/StageObj/Stage" + string.Format("{0:00}", 1));
            stageItem.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/StageIcon/Normal");
            stageItem.GetComponent<Button>().enabled = true;
            stageItem.transform.Find("Txt").gameObject.SetActive(true);
        }


        int passCount = 0;
        if (stageIds != null)
        {
            passCount = stageIds.Count;
        }


        // The float cast prevents integer division: 7 passed gives fillAmount 7/21, about 0.333.
        var process = passCount / (float)stageCount;
        base.transform.Find("Root/FillObj/FillImg/Fill").GetComponent<Image>().fillAmount = process;
    }

    #region 生命周期事件
    /// <summary>
    /// Passed stages are re-read each time the panel becomes visible.
    /// </summary>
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


    #region 事件函数绑定
    private void OnStageClick(int stageNum)
    {
        curStageId = stageNum;
        // The config is kept in stageModel so OnPlayClick can log its name; the play button is
        // only reachable through choosePanel, which this method opens.
        stageModel = stageData.GetStageConfig(curStageId);
        showStageMsg.text = stageModel.Dec;
        // Turns literal backslash-n pairs in the description into line breaks.
        showStageMsg.text = showStageMsg.text.Replace("\\n", "\n");
        choosePanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 游玩点击
    /// </summary>
    public void OnPlayClick()
    {
        //进入游戏
        MediaTool.Instance.stageID = curStageId;
        // StartBattle receives only the game type, so the chosen stage id goes through the shared
        // MediaTool singleton, set just before.
        battleSystem.StartBattle(GameType.Stage);
        choosePanel.gameObject.SetActive(false);
        Debuger.LogWarning("进入第" + curStageId + "关了" + stageModel.Name);
    }
    #endregion
}
