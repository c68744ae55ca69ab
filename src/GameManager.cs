/*
 * Top-level game manager. On init it applies app-wide settings, opens the main panel, then creates
 * the battle, stage, user and skin systems and forwards update and release to them. Pause and
 * resume work by setting Time.timeScale, and QuitGame releases every manager through GameFacade
 * before quitting.
 */
using UnityEngine;

/// <summary>
/// 游戏管理器，统筹所有系统
/// </summary>
public class GameManager : IManager
{
    /// <summary>
    /// 战斗系统
    /// </summary>
    public BattleSystem battleSystem;

    /// <summary>
    /// 闯关系统
    /// </summary>
    public StageSystem stageSystem;

    /// <summary>
    /// 用户中心
    /// </summary>
    public UserSystem userSystem;

    /// <summary>
    /// 皮肤系统
    /// </summary>
    public SkinSystem skinSystem;

    private UIManager uiMng { get { return GameFacade.Instance.uiMng; } }

    public override void OnInit()
    {
        // Runs before the systems exist, so it must not depend on them; it needs GameFacade.uiMng
        // to be initialized already.
        Init();

        battleSystem = new BattleSystem();
        stageSystem = new StageSystem();
        userSystem = new UserSystem();
        skinSystem = new SkinSystem();

        battleSystem.OnInit();
        stageSystem.OnInit();
        userSystem.OnInit();
        skinSystem.OnInit();
    }

    public override void OnUpdate()
    {
        // There are no null checks here, unlike in OnRelease, so OnInit must have run first.
        battleSystem.OnUpdate();
        stageSystem.OnUpdate();
        userSystem.OnUpdate();
        skinSystem.OnUpdate();
    }

    public override void OnRelease()
    {
        if (battleSystem != null)
            battleSystem.OnRelease();

        if (stageSystem != null)
            stageSystem.OnRelease();

        if (userSystem != null)
            userSystem.OnRelease();

        if (skinSystem != null)
            skinSystem.OnRelease();
    }

    private void Init()
    {
        // Caps the frame rate at 120, keeps the screen from sleeping and keeps the app running
        // while unfocused.
        Application.targetFrameRate = 120;
        QualitySettings.shadowDistance = 120;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;
        Handheld.Vibrate();
        uiMng.PushPanel(PanelType.MainPanel);
    }

    /// <summary>
    /// 开始战斗
    /// </summary>
    public void StartBattle(GameType gameType)
    {
        battleSystem.StartBattle(gameType);
    }

    /// <summary>
    /// 暂停游戏
    /// </summary>
    public void PauseGame()
    {
        // Scaled time stops: Time.deltaTime reads 0 in Update, which freezes timers such as the
        // audience animation.
        Time.timeScale = 0;
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void ResumeGame()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// 退出战斗
    /// </summary>
    public void ExitGame()
    {
        battleSystem.ExitBattle();
    }

    public void QuitGame()
    {
        GameFacade.Instance.OnRelease();
        Application.Quit();
    }
}
