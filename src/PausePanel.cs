/*
 * Pause overlay. Entering or returning to it calls PauseGame before the panel is shown. The resume
 * button calls ResumeBattle and pops the panel; the main button only calls ExitBattle and pops
 * nothing itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : BasePanel
{
    public Button resumeBtn;

    public Button mainBtn;
    protected GameManager gameMng { get { return GameFacade.Instance.gameMng; } }
    private BattleSystem battleSystem { get { return GameFacade.Instance.gameMng.battleSystem; } }

    private void Awake()
    {
        Init();
    }



    public override void OnEnter()
    {
        gameMng.PauseGame();
        this.gameObject.SetActive(true);
    }

    public override void OnPause()
    {
        this.gameObject.SetActive(false);

    }

    public override void OnResume()
    {
        // Returning from a panel pushed over this one pauses the game again.
        gameMng.PauseGame();
        this.gameObject.SetActive(true);
    }

    public override void OnExit()
    {
        this.gameObject.SetActive(false);
    }

    private void Init()
    {
        resumeBtn.onClick.AddListener(() => {
            audioMng.PlayEffect(MusicType.btn);
            battleSystem.ResumeBattle();
            uiMng.PopPanel();
        });
        mainBtn.onClick.AddListener(() => {
            audioMng.PlayEffect(MusicType.btn);
            battleSystem.ExitBattle();
        });
    }
}
