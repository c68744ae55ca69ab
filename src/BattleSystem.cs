/*
 * Runs one battle from start to end. StartBattle resets state, picks an ITBattle implementation
 * for the mode, shows the battle panel and resumes the game. FailBattle, CastAndWinBattle, Relive
 * and ExitBattle then move play to the fail, cast, battle or main panel. isBattleOver is the flag
 * Ball reads to stop jumps: it is set by fail or win and cleared by start or relive. In endless
 * mode a failure waits, via a timer, until Trigger reports the ball on the ground before the fail
 * panel shows.
 */
using DebugTool;
using UnityEngine;

/// <summary>
/// 管理 战斗（游戏开始-->结束），包括一些初始化数据（场上初始化、相关数据的初始化）
/// </summary>
public class BattleSystem : ISystem
{

    //-------------通过表格拓展的参数-------------（一个Stage的位置现在根据方块走设定）
    public float configStageTime;
    public int configStageCount;

    //-------------初始化这次战斗的参数-------------

    //战斗类型（普通、点数限制、时间限制、倍速跑）
    public GameType mGameType;
    /// <summary>
    /// 现在废弃不用
    /// </summary>
    private BattleType battleType;

    /// <summary>
    /// 当前Stand
    /// </summary>
    public IStand curStand;


    /// <summary>
    /// 当前战斗接口
    /// </summary>
    public ITBattle curITBattle;
    /// <summary>
    /// 当前战斗是否结束
    /// </summary>
    public bool isBattleOver;

    //球已经落地
    private bool isBallOnGroud;


    private SkinData skinData { get { return GameFacade.Instance.dataMng.skinData; } }

    private BattlePanel battlePanel
    {
        get { return GameFacade.Instance.uiMng.GetPanel<BattlePanel>(PanelType.BattlePanel); }
    }

    private Player player
    {
        get { return Player.Instance; }
    }

    private StageData stageData
    {
        get { return GameFacade.Instance.dataMng.stageData; }
    }

    private BallManager ballMng
    {
        get { return GameFacade.Instance.ballMng; }
    }

    private StandManager standMng
    {
        get { return GameFacade.Instance.standMng; }
    }
    //音频管理
    private AudioManager audioMng
    {
        get { return GameFacade.Instance.audioMng; }
    }

    //UI数据管理
    private UIManager uiMng
    {
        get { return GameFacade.Instance.uiMng; }
    }
    /// <summary>
    /// 泡泡管理器
    /// </summary>
    private BubbleManager bubbleMng
    {
        get { return GameFacade.Instance.bubbleMng; }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void OnRelease()
    {
        base.OnRelease();
    }

    /// <summary>
    /// 战斗
    /// </summary>
    /// <param name="gameType">模式</param>
    public void StartBattle(GameType gameType)
    {
        // Audio is switched back on only when the BGM setting is on; otherwise it is left as it is
        // before BGM02 starts.
        if (MediaTool.Instance.BgmBool)
        {
            audioMng.SetAudio(true);
        }
        audioMng.PlayBG(MusicType.BGM02);

        // Cleared before the mode is set up, so Ball accepts jumps again.
        isBattleOver = false;
        MediaTool.Instance.Refresh();
        mGameType = gameType;
        // Cleared first; only the Stage and EndLess cases below create a new battle object.
        curITBattle = null;

        switch (gameType)
        {
            case GameType.Stage:
                // The stage to play comes from MediaTool's stageID.
                InitStageBattle(MediaTool.Instance.stageID);
                break;
            case GameType.EndLess:
                // Endless mode reads stage 0's config but always plays the normal battle type.
                InitEndLessBattle(0);
                break;
        }
        uiMng.PushPanel(PanelType.BattlePanel);
        battlePanel.SetScore(player.curScore);
        // The pass fill starts at 0 and uses the config of MediaTool's stageID in both modes.
        battlePanel.SetPassFill(stageData.GetStageConfig(MediaTool.Instance.stageID), 0);

        gameMng.ResumeGame();

        // The banner call is made only when the SDK mask is off.
        if (!MediaTool.Instance.IsSDKMask)
        {
            SDKTool.Instance.SDKAction(SDKType.Banner, PanelType.None, false);
        }
    }



    /// <summary>
    /// 初始化闯关模式
    /// </summary>
    private void InitStageBattle(int stageId)
    {
        // player.Init resets the player before the battle object is chosen from the stage's
        // BattleType. A type with no case leaves curITBattle null.
        StageModel stageModel = stageData.GetStageConfig(stageId);
        player.Init();
        battleType = stageModel.BattleType;
        switch (stageModel.BattleType)
        {
            case BattleType.Normal:
                curITBattle = new TNormal();
                break;
            case BattleType.Sky:
                curITBattle = new TSky();
                break;
            case BattleType.Back:
                curITBattle = new TBack();
                break;
            case BattleType.Dunk:
                curITBattle = new TDunk();
                break;
            case BattleType.Swing:
                curITBattle = new TSwing();
                break;
            case BattleType.Shake:
                curITBattle = new TShake();
                break;
        }
    }

    /// <summary>
    /// Endless setup reads stage 0's type into battleType but always creates TNormal.
    /// </summary>
    private void InitEndLessBattle(int stageId)
    {
        StageModel stageModel = stageData.GetStageConfig(stageId);
        battleType = stageModel.BattleType;
        player.Init();
        curITBattle = new TNormal();
    }

    /// <summary>
    /// 暂停战斗
    /// </summary>
    public void PauseBattle()
    {
        gameMng.PauseGame();
    }

    public void ResumeBattle()
    {
        gameMng.ResumeGame();
    }

    /// <summary>
    /// 中断战斗，执行收尾工作
    /// </summary>
    public void ExitBattle()
    {
        // ExitBattle calls into curITBattle, so it needs a battle object created by an earlier
        // StartBattle.
        if (MediaTool.Instance.BgmBool)
        {
            audioMng.SetAudio(true);
        }
        audioMng.PlayBG(MusicType.BGM03);

        gameMng.ResumeGame();
        curITBattle.ExitBattle();
        if (!MediaTool.Instance.IsSDKMask)
        {
            SDKTool.Instance.SDKAction(SDKType.Banner, PanelType.BattlePanel, true);
        }
        uiMng.PushPanel(PanelType.MainPanel);

    }

    /// <summary>
    /// Trigger sets this to true when the ball hits the ground and to false when it leaves;
    /// HFailBattle reads it.
    /// </summary>
    public void GroudCallBack(bool boo)
    {
        isBallOnGroud = boo;
    }

    /// <summary>
    /// 战斗失败
    /// </summary> 
    public void FailBattle()
    {
        audioMng.PlayEffect(MusicType.death);

        // Set first, so Ball stops taking jumps at once.
        isBattleOver = true;
        // Findex 0 lets HFailBattle show the fail panel for this failure exactly once.
        Findex = 0;
        if (mGameType == GameType.EndLess)
        {
            // Endless mode does not show the panel now: it schedules HFailBattle after HTime (0.1
            // s) with TimerTool, and HFailBattle removes itself once it is done.
            TimerTool.Instance.Invoke(HTime, HFailBattle, true);
        }
        else
        {


            (uiMng.GetPanel<FailPanel>(PanelType.FailPanel)).ResumeReliveIndex();
            // In other modes the fail panel shows at once, after its relive index is reset.
            uiMng.PushPanel(PanelType.FailPanel);
            Debuger.LogError("游戏失败了");
        }
    }
    //等落地 失败
    float HTime = 0.1f;
    /// <summary>
    /// If a relive or a new start has cleared isBattleOver in the meantime, it unregisters and does
    /// nothing. Otherwise it waits until the ball is on the ground; Findex blocks a second panel
    /// push.
    /// </summary>
    private void HFailBattle()
    {
        if (!isBattleOver)
        {
            TimerTool.Instance.Remove(HFailBattle);
            return;
        }
        if (isBallOnGroud && Findex == 0)
        {
            (uiMng.GetPanel<FailPanel>(PanelType.FailPanel)).ResumeReliveIndex();
            uiMng.PushPanel(PanelType.FailPanel);
            Debuger.LogError("游戏失败了");
            Findex++;

            TimerTool.Instance.Remove(HFailBattle);
        }
    }
    /// <summary>
    /// Counts fail panels shown for the current failure; FailBattle resets it to 0.
    /// </summary>
    private int Findex;

    /// <summary>
    /// 帮助战斗失败
    /// </summary> 
    public void helpFailBattle()
    {
    }

    /// <summary>
    /// 成功处理
    /// </summary>
    public void CastAndWinBattle()
    {
        // Marking the battle over first blocks jumps while the pass image shows for castTime (1.6
        // s) before CastPanel opens.
        isBattleOver = true;

        battlePanel.SetShowPassImg();
        TimerTool.Instance.Invoke(castTime, () =>
        {
            uiMng.PushPanel(PanelType.CastPanel);
        });
    }
    float castTime = 1.6f;

    /// <summary>
    /// Reverses a failure: restarts BGM02, clears isBattleOver, resets the ball and returns to the
    /// battle panel. curITBattle and the player's score are kept.
    /// </summary>
    public void Relive()
    {
        if (MediaTool.Instance.BgmBool)
        {
            audioMng.SetAudio(true);
        }
        audioMng.PlayBG(MusicType.BGM02);

        isBattleOver = false;
        ballMng.GetBall().Relive();
        uiMng.PushPanel(PanelType.BattlePanel);
        battlePanel.Relive();
    }
}
