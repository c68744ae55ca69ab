/*
 * Shows the defeat screen with a 4-second revive countdown. Refresh offers a revive button while a
 * free revive remains and the SDK mask is off; otherwise it offers a plain return button. The
 * revive is spent on click and restored only through ResumeReliveIndex. Every frame, AdvertBtnFill
 * drains the button icon's fill and counts down NumTxt. Once 4 s pass, it saves the best score and
 * skin values and leaves the battle for the main menu, adding the stage list in stage mode. The
 * return button saves the same data and leaves directly.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FailPanel : BasePanel
{
    public Button advertBtn;
    public Button returnBtn;
    public Transform FakeAdvertPanel;
    public Text numTxt;
    /// <summary>
    /// NumTxt child of the advert button; it carries the looping pulse from NumTween.
    /// </summary>
    private Transform numTxtTran;

    private bool isWatchBtn;//一次失败面板只按一次 免费复活、
    /// <summary>
    /// Seconds elapsed in the current countdown; reset to 0 by Refresh and after a timeout.
    /// </summary>
    private float hADtimer;
    private float animTime = 0.5f;
    /// <summary>
    /// Countdown length. The digit thresholds in AdvertBtnFill are literals that match this 4.
    /// </summary>
    private float ADtimer = 4f;
    private int advertIndex;
    private Image advertBtnImg;
    private int reliveIndex = 1;//传说的一次免费复活？

    /// <summary>
    /// Restores the single revive that AdvertBtnClick spends.
    /// </summary>
    public void ResumeReliveIndex()
    {
        reliveIndex = 1;
    }

    private SkinSystem skinSystem { get { return GameFacade.Instance.gameMng.skinSystem; } }
    private Player player { get { return Player.Instance; } }
    private UserSystem userSystem { get { return GameFacade.Instance.gameMng.userSystem; } }
    private BattleSystem battleSystem { get { return GameFacade.Instance.gameMng.battleSystem; } }

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        advertBtn.onClick.AddListener(AdvertBtnClick);
        returnBtn.onClick.AddListener(ExitBtnClick);
        numTxtTran = this.advertBtn.transform.Find("NumTxt");
        NumTween(true);
    }
    private void NumTween(bool isPlay)
    {
        numTxtTran.DOKill();
        this.numTxtTran.localScale = Vector3.zero;
        // The tween of an earlier showing is killed first. Loops forever growing the text from 0
        // to 1.6; with isPlay false it is killed at once, leaving the text complete at full size.
        Tween t = numTxtTran.DOScale(1.6f, 1f).OnComplete(() => { numTxtTran.DOScale(0, 1f); }).SetLoops(-1);
        if (!isPlay) t.Kill(true);
    }
    public override void Refresh()
    {
        ADtimer = 4f;
        this.hADtimer = 0;
        this.advertIndex = 0;
        this.FakeAdvertPanel.gameObject.SetActive(false);
        // With no revive left, or with the SDK mask on, only the return button is offered and the
        // number pulse is stopped.
        if (reliveIndex <= 0)
        {
            this.returnBtn.gameObject.SetActive(true);
            this.advertBtn.gameObject.SetActive(false);
            NumTween(false);
        }
        else
        {
            if (MediaTool.Instance.IsSDKMask)
            {
                this.returnBtn.gameObject.SetActive(true);
                this.advertBtn.gameObject.SetActive(false);
                NumTween(false);
            }
            else
            {
                NumTween(true);
                this.returnBtn.gameObject.SetActive(false);
                this.advertBtn.gameObject.SetActive(true);
            }
        }
    }

    private void SaveSkinData()
    {
        TimerTool.Instance.Invoke(animTime, () =>
        {
            skinSystem.SetSaveSkinValue();
        }, false);
    }

    /// <summary>
    /// Runs every frame while the panel is active, whichever button is showing, so the timeout in
    /// AdvertBtnFill also applies when only the return button is offered.
    /// </summary>
    public void Update()
    {
        this.AdvertBtnFill();
    }

    public override void OnEnter()
    {
        this.gameObject.SetActive(true);
        this.isWatchBtn = false;
        Refresh();
    }

    public override void OnPause()
    {
        this.gameObject.SetActive(false);

    }

    public override void OnResume()
    {
        this.gameObject.SetActive(true);
        this.isWatchBtn = false;
        Refresh();
    }

    public override void OnExit()
    {
        this.gameObject.SetActive(false);

    }

    private void AdvertBtnClick()
    {
        // The revive is spent on the click itself, so the next Refresh offers only the return
        // button.
        this.reliveIndex--;
        audioMng.PlayEffect(MusicType.btn);
        SDKTool.Instance.SDKAction(SDKType.Advert, PanelType.BattlePanel,true);
    }

    private void saveData()
    {
        SaveSkinData();
        this.userSystem.SetUserBestScore(this.player.curScore);
    }

    /// <summary>
    /// Unlike the timeout path, this pushes no MainPanel; only the stage list is opened, and only
    /// in stage mode.
    /// </summary>
    private void ExitBtnClick()
    {
        saveData();
        audioMng.PlayEffect(MusicType.btn);
        uiMng.PopPanel();
        battleSystem.ExitBattle();
        if (battleSystem.mGameType == GameType.Stage)
            uiMng.PushPanel(PanelType.StagePanel);
    }

    private void AdvertBtnFill()
    {
        // The countdown is frozen entirely while isWatchBtn is true.
        if (this.isWatchBtn) return;
        if (this.advertBtnImg == null)
        {
            // Looked up lazily on the first counted frame.
            this.advertBtnImg = this.advertBtn.transform.Find("Icon").GetComponent<Image>();
        }
        this.hADtimer += Time.deltaTime;
        // The fill drains linearly: 0.75 at 1 s elapsed, 0.25 at 3 s.
        this.advertBtnImg.fillAmount = 1 - (this.hADtimer / this.ADtimer);
        if (this.hADtimer >= 4.0f) this.numTxt.text = "0";
        // The digit counts whole seconds left: 2.5 s elapsed shows 2, and up to 1 s elapsed shows
        // 4.
        if (this.hADtimer > 3.0f && this.hADtimer < 4.0f)
        {
            this.numTxt.text = "1";
        }
        else if (this.hADtimer > 2.0f && this.hADtimer <= 3.0f)
        {
            this.numTxt.text = "2";
        }
        else if (this.hADtimer > 1.0f && this.hADtimer <= 2.0f)
        {
            this.numTxt.text = "3";
        }
        else
        {
            this.numTxt.text = "4";
        }
        if (this.hADtimer >= ADtimer)
        {
            // On timeout it saves, leaves the battle and opens the main menu, pushing the stage
            // list above it in stage mode. hADtimer is then reset to 0.
            this.saveData();
            this.uiMng.PopPanel();
            battleSystem.ExitBattle();
            this.uiMng.PushPanel(PanelType.MainPanel);    
            if (battleSystem.mGameType == GameType.Stage)
                uiMng.PushPanel(PanelType.StagePanel);
            this.hADtimer = 0f;
        }
    }
}
