/*
 * Central singleton that builds every manager in Awake, drives their updates from FixedUpdate and
 * releases them on destroy. Setup order matters: base.Awake registers Instance before OnInit,
 * because managers such as GameManager reach the facade through Instance during their own OnInit.
 * Data is set up before InitUser writes defaults through it, and the UI manager is set up before
 * GameManager pushes the main panel.
 */
using UnityEngine;
using DebugTool;

public class GameFacade : UnityInstanceBase<GameFacade>
{
    public DataManager dataMng;
    public UIManager uiMng;
    public AudioManager audioMng;
    public GameManager gameMng;
    public BallManager ballMng;
    public StandManager standMng;
    public BubbleManager bubbleMng;

    private bool isInit;

    /// <summary>
    /// Part of the PlayerPrefs key used by InitUser, so the first-launch marker is stored under
    /// "User1001Init".
    /// </summary>
    private int userId = 1001; //保存玩家的用户ID，默认为1001

    protected override void Awake()
    {
        base.Awake();
        OnInit();
    }

    public void OnInit()
    {
        dataMng = new DataManager();
        uiMng = new UIManager();
        audioMng = new AudioManager();
        gameMng = new GameManager();
        ballMng = new BallManager();
        standMng = new StandManager();
        bubbleMng = new BubbleManager();

        dataMng.OnInit();
        InitUser();
        uiMng.OnInit();
        audioMng.OnInit();
        gameMng.OnInit();
        ballMng.OnInit();
        standMng.OnInit();
        bubbleMng.OnInit();

        // Set only after every manager has finished OnInit; FixedUpdate checks it so that no
        // half-built manager is updated.
        isInit = true;

        StartGame();
    }

    /// <summary>
    /// 初始化用户信息
    /// </summary>
    private void InitUser()
    {
        //根据UserId生成一个玩家初始化标记
        string str = "User" + userId + "Init";

        //判断如果没有该标记，就说明没初始化过，设定一个默认的玩家数据
        if (!PlayerPrefs.HasKey(str))
        {
            // The marker is written first. When the key already exists, the defaults below are
            // skipped, so skin 1 (unlocked and in use) and 100 coins are seeded only on first
            // launch.
            PlayerPrefs.SetString(str, "true");
            //设置默认解锁的皮肤
            dataMng.skinData.SetPassSkinIds(1);
            //设置玩家默认启用的皮肤
            dataMng.skinData.SetUsingSkinId(1);
            //设置玩家默认的金币额度
            dataMng.userData.SetCoin(true, 100);
        }
    }

    public void FixedUpdate()
    {
        if (!isInit) return;

        // FixedUpdate is not called while Time.timeScale is 0, so GameManager.PauseGame also stops
        // these manager updates.
        dataMng.OnUpdate();
        uiMng.OnUpdate();
        audioMng.OnUpdate();
        gameMng.OnUpdate();
        ballMng.OnUpdate();
        standMng.OnUpdate();
        bubbleMng.OnUpdate();
    }

    private void OnDestroy()
    {
        Debuger.LogError("我执行OnDestroy了", null);
        OnRelease();
        StopAllCoroutines();
    }

    /// <summary>
    /// 释放所有的管理器
    /// </summary>
    public void OnRelease()
    {
        if (dataMng != null)
            dataMng.OnRelease();

        if (uiMng != null)
            uiMng.OnRelease();

        if (audioMng != null)
            audioMng.OnRelease();

        if (gameMng != null)
            gameMng.OnRelease();

        if (ballMng != null)
            ballMng.OnRelease();

        if (standMng != null)
            standMng.OnRelease();

        if (bubbleMng != null)
            bubbleMng.OnRelease();
    }

    public void StartGame()
    {
        Debuger.Log("游戏启动了", null);
        // Both the UI camera and this object survive scene loads.
        DontDestroyOnLoad(GameObject.Find("UICamera"));
        DontDestroyOnLoad(gameObject);
        SDKTool.Instance.ShowSelf();
        audioMng.PlayBG(MusicType.BGM03, true);
    }

    public void PauseGame()
    {
        gameMng.PauseGame();
    }

    public void ResumeGame()
    {
        gameMng.ResumeGame();
    }

    public void ExitGame()
    {
        gameMng.ExitGame();
    }

    public void QuitGame()
    {
        gameMng.QuitGame();
    }
}
