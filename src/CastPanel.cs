/*
 * Shows the stage-clear results. On entry it switches the background music off, plays the win
 * sound and runs Refresh. Refresh locks both buttons for 1.2 s and hands the result logic to
 * TimerTool. That logic checks whether the current MediaTool stage is already in the passed list.
 * A new pass reveals the score, goal and perfect rows one after another, then commits coins,
 * integral, the passed stage and the best score at 1 s. Skin values are saved at 1.2 s on every
 * showing. The home button returns to the stage list, and the again button starts the next stage
 * battle.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DebugTool;

public class CastPanel : BasePanel
{
    public Text scoreTxt;
    public Text goalTxt;
    public Text perfectTxt;
    public Text cointxt;
    public Button stageBtn;
    public Button againBtn;
    Tween shakeTween;
    private float animSpeed = 0.5f;
    private float animTime = 1f;


    /// <summary>
    /// Each accessor looks up its system through GameFacade on every read; nothing is cached.
    /// </summary>
    private BattlePanel battlePanel { get { return uiMng.GetPanel<BattlePanel>(PanelType.BattlePanel); } }
    private SkinSystem skinSystem { get { return GameFacade.Instance.gameMng.skinSystem; } }
    protected GameManager gameMng { get { return GameFacade.Instance.gameMng; } }
    private BattleSystem battleSystem { get { return GameFacade.Instance.gameMng.battleSystem; } }
    private UserSystem userSystem { get { return GameFacade.Instance.gameMng.userSystem; } }
    private StageData stageData { get { return GameFacade.Instance.dataMng.stageData; } }
    private Player player { get { return Player.Instance; } }
    private UserData userData { get { return GameFacade.Instance.dataMng.userData; } }



    private void Awake()
    {
        Init();
    }


    private void Init()
    {


        stageBtn.onClick.AddListener(HomeBtnClick);
        againBtn.onClick.AddListener(AgainBtnClick);
    }




    public override void Refresh()
    {
        // With Button.enabled false, clicks are ignored. The 1.2 s unlock matches the skin save at
        // animTime + 0.2, so neither button can leave the panel before the 1 s reward commit is
        // due.
        stageBtn.enabled = false;
        againBtn.enabled = false;
        TimerTool.Instance.Invoke(1.2f, () =>
        {
            stageBtn.enabled = true;
            againBtn.enabled = true;
        }, false);
        // Runs through TimerTool with no delay instead of inline in Refresh.
        TimerTool.Instance.Invoke(0, () =>
        {
            int curStageID = MediaTool.Instance.stageID; //当前关卡ID
            var curStageConfig = stageData.GetStageConfig(curStageID); //获取当前关卡数据
            // A null list is handled like a first pass: rewards are saved, but the coin row keeps
            // whatever active state it already had.
            var passStageID = stageData.GetPassStageIds(); //获取已经通过的关卡ID数组
            //一、本关卡首次通过 --1 有关卡ID数据 没有通过
            if (passStageID != null)
            {
                // A stage already in the passed list gets no coin reward and its coin row is
                // hidden; its counters are shown without saving again, goal and perfect only when
                // skinID is not 0, as their texts below.
                if (passStageID.Contains(curStageID))
                {
                    Debuger.Log("本关卡已经通过一次了");
                    TimerTool.Instance.Invoke(0.2f, () => { SetTxtAnimActive(scoreTxt, true); }, false);
                    // On this path only the score row waits 0.2 s; the goal and perfect rows
                    // appear at once.
                    if (MediaTool.Instance.skinID != 0) SetTxtAnimActive(goalTxt, true);
                    if (MediaTool.Instance.skinID != 0) SetTxtAnimActive(perfectTxt, true);
                    this.cointxt.transform.parent.gameObject.SetActive(false);

                }
                else
                {
                    Debuger.Log("本关卡第一次通过");

                    this.cointxt.transform.parent.gameObject.SetActive(true);

                    SaveUserData(curStageConfig);
                }
            }
            //二、本关卡是通关后首次通过  --2
            else
            {
                Debuger.Log("本关卡第一次通过");
                SaveUserData(curStageConfig);
            }
            // The texts are filled after the reveals are scheduled but before the delayed ones
            // fire, so each row already holds its value when it pops in. With skinID 0, the goal,
            // perfect and coin texts keep their previous contents.
            this.scoreTxt.text = player.curScore.ToString();
            if (MediaTool.Instance.skinID != 0)
            {
                this.goalTxt.text = player.curGoalCount.ToString();
                this.perfectTxt.text = player.curPerCount.ToString();
                this.cointxt.text = curStageConfig.Coin.ToString();
            }
            // Runs on every showing, including already-passed stages.
            SaveSkinData();

        }, false);
        // Requests an advert for this panel unless MediaTool.IsSDKMask is set.
        if (!MediaTool.Instance.IsSDKMask)
            SDKTool.Instance.SDKAction(SDKType.Advert, PanelType.CastPanel, true);
    }


    /// <summary>
    /// Animates the row that holds the text (its parent), not the text itself. It shrinks the row
    /// to 0.8, activates it, shakes its scale for animSpeed (0.5 s) with strength 0.5 and 10
    /// vibrations, and plays a sound each time. Passing false just hides the row.
    /// </summary>
    private void SetTxtAnimActive(Text txt, bool boo)
    {
        Transform tran = txt.transform.parent;

        if (boo)
        {
            tran.localScale = Vector3.one * 0.8f;
            tran.gameObject.SetActive(true);
            shakeTween = null;
            shakeTween = tran.DOShakeScale(animSpeed, .5f, 10, 90, true);
            audioMng.PlayEffect(MusicType.date);
        }
        else
        {
            tran.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reveals the score row at 0.2 s and, when skinID is not 0, the goal and perfect rows at 0.4 s
    /// and 0.6 s. At animTime (1 s) it adds the stage's coin reward, sets its integral, records the
    /// stage as passed unless the config ID is 0, and submits the current score as a best score.
    /// </summary>
    private void SaveUserData(StageModel stageModel)
    {
        TimerTool.Instance.Invoke(0.2f, () => { SetTxtAnimActive(scoreTxt, true); }, false);
        TimerTool.Instance.Invoke(0.4f, () => { if (MediaTool.Instance.skinID != 0) SetTxtAnimActive(goalTxt, true); }, false);
        TimerTool.Instance.Invoke(0.6f, () => { if (MediaTool.Instance.skinID != 0) SetTxtAnimActive(perfectTxt, true); }, false);
        TimerTool.Instance.Invoke(animTime, () =>
        {
            userData.SetCoin(true, stageModel.Coin);
            userData.SetIntegral(stageModel.Integral);
            if (stageModel.ID != 0) stageData.SetPassStageIds(stageModel.ID);
            userSystem.SetUserBestScore(player.curScore);
        }, false);
    }

    /// <summary>
    /// Fires at animTime + 0.2 = 1.2 s, after the reward commit in SaveUserData.
    /// </summary>
    private void SaveSkinData()
    {
        TimerTool.Instance.Invoke(animTime + 0.2f, () =>
        {
            skinSystem.SetSaveSkinValue();
        }, false);
    }




    public override void OnEnter()
    {
        this.gameObject.SetActive(true);
        audioMng.SetBGM(false);
        audioMng.PlayEffect(MusicType.Win);
        Refresh();

    }

    public override void OnPause()
    {
        this.gameObject.SetActive(false);

    }

    /// <summary>
    /// Resuming reruns Refresh, so the button lock, the pass check and the skin save all run again.
    /// </summary>
    public override void OnResume()
    {
        this.gameObject.SetActive(true);
        Refresh();
    }

    public override void OnExit()
    {
        this.gameObject.SetActive(false);

    }



    /// <summary>
    /// Pops this panel before ExitBattle runs, then opens the stage list.
    /// </summary>
    private void HomeBtnClick()
    {
        uiMng.PopPanel();
        Debuger.LogError("物体都隐藏了 这里可以调用？？？");
        battleSystem.ExitBattle();
        uiMng.PushPanel(PanelType.StagePanel);
    }
    private BallManager ballMng { get { return GameFacade.Instance.ballMng; } }

    private void AgainBtnClick()
    {
        uiMng.PopPanel();
        battleSystem.ExitBattle();

        // Advances the stage up to 21: from stage 5 the next battle is stage 6, while from stage
        // 21 stage 21 is replayed.
        if (MediaTool.Instance.stageID < 21)
            MediaTool.Instance.stageID++;
        battleSystem.StartBattle(GameType.Stage);
    }
}
