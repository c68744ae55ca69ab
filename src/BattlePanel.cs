/*
 * Drives the in-game HUD: score text with a pop animation, a countdown bar, a stage progress bar,
 * and pass and time-out banners. RefreshFill restarts the countdown from the current stage's
 * LockTime and resets the progress bar. Update then drains the bar each frame, turns it red and
 * pulses it once half the time is gone, and calls FailBattle when time runs out. Battle code calls
 * SetScore and SetPassFill after goals, and the panel lifecycle overrides resume the battle and
 * show or hide the panel. Stage data and the battle system are fetched from GameFacade on each
 * access.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BattlePanel : BasePanel
{
    static DG.Tweening.TweenCallback t;
    /// <summary>
    /// Seconds allowed for the countdown, reloaded from the stage's LockTime by RefreshFill; a
    /// value of -1 turns the countdown off.
    /// </summary>
    private float timer = 50f;
    /// <summary>
    /// Peak scale of the timer bar's pulse; timerSliderScale is the resting scale it is reset to.
    /// </summary>
    private float scaleValue = 1.8f;
    /// <summary>
    /// Flips between -1 and 1: -1 while the bar is blue, 1 once it has turned red and started
    /// pulsing, so each switch happens only once per crossing of the halfway mark.
    /// </summary>
    private float DGIndex = -1;
    private const float timerSliderScale = 1.5f;

    public Text scoreTxt;//游戏中分数
    public Button pauseBtn;
    public Image passImg;
    public Image fillImg;
    Transform timerSlider;
    public Transform timeFailImg;
    public Transform passSlider;
    CanvasGroup canvasGroup;
    bool isUpdateTime = false;
    /// <summary>
    /// Seconds elapsed since the last RefreshFill; Update only advances it while isUpdateTime is
    /// true.
    /// </summary>
    float htimer = 0;

    Sprite redSprite;
    Sprite blueSprite;

    Tween sliderTween;

    Text passTxt;
    Text fillTxt;
    Image passFillImg;

    private void Awake()
    {
        Init();
    }

    StageData stageData
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.dataMng.stageData;
        }
    }
    BattleSystem battleSystem
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.gameMng.battleSystem;
        }
    }

    /// <summary>
    /// 刷新面板
    /// </summary>
    public override void Refresh()
    {
        RefreshScore();
        RefreshFill();
    }
    /// <summary>
    /// 显示通关
    /// </summary>
    public void SetShowPassImg()
    {
        // Starts well below the screen and rises to y 400 over one second.
        passImg.transform.localPosition = new Vector3(0, -1500, 0);
        passImg.gameObject.SetActive(true);
        passImg.transform.DOLocalMoveY(400, 1).OnComplete(() =>
        {

        });
    }
    /// <summary>
    /// 刷新计时条
    /// </summary>
    public void RefreshFill()
    {
        passImg.gameObject.SetActive(false);//隐藏通关图片
        // Each call restarts the countdown from the configured time of the stage in
        // MediaTool.stageID.
        timer = stageData.GetStageConfig(MediaTool.Instance.stageID).LockTime;//从数据中读计时
        // -1 means no time limit: the bar's parent is hidden and Update skips counting.
        if (timer == -1)
        {
            fillImg.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            fillImg.transform.parent.gameObject.SetActive(true);
        }
        htimer = 0;//计时归零
        isUpdateTime = true;//开始计时
        // Only stage mode shows the progress bar, reset to zero of the stage's LockCount goals,
        // for example "0/10".
        if (battleSystem.mGameType == GameType.Stage)
        {
            passSlider.Find("Fill").GetComponent<Image>().fillAmount = 0;
            int needCount = stageData.GetStageConfig(MediaTool.Instance.stageID).LockCount;
            passSlider.Find("FillTxt").GetComponent<Text>().text = 0 + "/" + needCount;
            passSlider.gameObject.SetActive(true);
        }
        else
        {
            passSlider.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 显示时间过后的图片
    /// </summary>
    public void SetTimeFailImg()
    {
        // Starts at the panel's centre, slides up to y 810 in half a second, then hides itself.
        timeFailImg.localPosition = new Vector3(0, 0, 0);
        timeFailImg.gameObject.SetActive(true);
        timeFailImg.transform.DOLocalMoveY(810, 0.5f).OnComplete(() =>
         {
             timeFailImg.gameObject.SetActive(false);

         });
    }

    /// <summary>
    /// 刷新分数
    /// </summary>
    public void RefreshScore()
    {
        // Resets only the displayed score, to 0, with the usual pop animation.
        SetScore(0);
    }

    /// <summary>
    /// 复活
    /// </summary>
    public void Relive()
    {
        // Restarts the full countdown before resuming, so a revived player gets the whole stage
        // time again.
        RefreshFill();
        battleSystem.ResumeBattle();
    }

    #region 计时条更改
    Sprite RedSprite
    {
        get
        {
            // Loaded from Resources on first use and cached for later swaps.
            if (redSprite == null)
            {
                redSprite = Resources.Load<Sprite>("Icon/SliderIcon/Red");
            }
            return redSprite;
        }
    }
    Sprite BlueSprite
    {
        get
        {
            if (blueSprite == null)
            {
                blueSprite = Resources.Load<Sprite>("Icon/SliderIcon/Blue");
            }
            return blueSprite;
        }
    }
    private void Update()
    {
        //下落计时
        if (!isUpdateTime)
            return;
        if (timer == -1)
            return;
        htimer += Time.deltaTime;
        // Example: with timer 20, after 10 seconds fillAmount is 1 - 10/20 = 0.5, the point where
        // the bar turns red.
        fillImg.fillAmount = 1 - (htimer / timer);//计时增长
        if (fillImg.fillAmount <= 0.5f)
        {
            // Only the first frame at or below half switches to red and starts the pulse; DGIndex
            // then becomes 1 so later frames skip this block.
            if (DGIndex == -1)
            {
                fillImg.sprite = RedSprite;
                DGTimerSliderOK();
                DGIndex *= -1;
            }
        }
        else
        {
            // Reached when RefreshFill refills the bar above half while it was red: restores blue,
            // stops the pulse and sets DGIndex back to -1.
            if (DGIndex == 1)
            {
                fillImg.sprite = BlueSprite;
                DGTimerSliderNO();
                DGIndex *= -1;
            }
        }
        // Stopping the count here means FailBattle is called only once per countdown, until
        // RefreshFill starts a new one.
        if (htimer >= timer)
        {
            SetTimeFailImg();
            //计时器用完后要置为0
            htimer = 0;
            //游戏暂停的操作 修改自关卡发展 改为认输
            battleSystem.FailBattle();
            //关闭时间更改
            isUpdateTime = false;
        }
    }

    void DGTimerSliderOK()
    {
        // The looping scale tween is stored so DGTimerSliderNO can kill it when the bar goes back
        // to blue.
        sliderTween = timerSlider.transform.DOScale(Vector3.one * scaleValue, 0.3f).OnComplete(() =>
         {
             timerSlider.transform.DOScale(Vector3.one * timerSliderScale, 0.4f);
         }).SetLoops(-1);
    }
    void DGTimerSliderNO()
    {
        sliderTween.Kill();
        // Killing the tween leaves the bar at whatever scale it had reached, so the resting scale
        // is set directly.
        timerSlider.transform.localScale = Vector3.one * timerSliderScale;
    }
    #endregion
    /// <summary>
    /// 设置关卡进度条
    /// </summary>
    public void SetPassFill(StageModel stageModel, int count)//关卡信息
    {
        if (passTxt == null)
        {
            // Children are found once and cached; passTxt being null is the check that caching has
            // not happened yet.
            passTxt = passSlider.transform.Find("PassTxt").GetComponent<Text>();
            fillTxt = passSlider.transform.Find("FillTxt").GetComponent<Text>();
            passFillImg = passSlider.transform.Find("Fill").GetComponent<Image>();
        }
        // Removes every literal backslash-n pair from the stage description before showing it.
        passTxt.text = stageModel.Dec.Replace("\\n", string.Empty);
        int needCount = stageModel.LockCount;
        fillTxt.text = count + "/" + needCount;
        // Float division gives the bar fraction, for example 3 goals of 10 gives 0.3 beside the
        // text "3/10".
        passFillImg.fillAmount = count / (float)needCount;
    }

    public override void OnEnter()
    {
        // Entering resumes the battle and restarts the countdown before the panel becomes visible.
        battleSystem.ResumeBattle();
        RefreshFill();
        gameObject.SetActive(true);
    }
    public override void OnPause()
    {
        // Deactivating the object also stops Update, which freezes the countdown while another
        // panel is on top.
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 设置分数
    /// </summary>
    public void SetScore(int score)
    {
        scoreTxt.text = score.ToString();
        // Each update pops the score to 1.3 times its size for 0.1 seconds, then shrinks it back
        // over 0.1 seconds.
        scoreTxt.transform.DOScale(Vector3.one * 1.3f, 0.1f).OnComplete(() =>
        {
            scoreTxt.transform.DOScale(Vector3.one, 0.1f);
        });
    }
    public override void OnResume()
    {
        // Unlike OnEnter, resuming does not call RefreshFill, so the countdown continues from
        // where it stopped.
        battleSystem.ResumeBattle();
        gameObject.SetActive(true);
    }
    public override void OnExit()
    {
        gameObject.SetActive(false);
    }

    void Init()
    {
        // The timer bar's parent is the object that pulses and that RefreshFill shows or hides.
        timerSlider = fillImg.transform.parent;
        passImg.gameObject.SetActive(false);
        canvasGroup = gameObject.AddComponent<CanvasGroup>();
        pauseBtn.onClick.AddListener(() =>
        {
            uiMng.PushPanel(PanelType.PausePanel);
        });
        // Runs from Awake, so the score and countdown are reset as soon as the panel is created.
        Refresh();
    }
}
