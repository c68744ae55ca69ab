/*
 * Drives the home menu. Init, run from Start, wires the mode, skin, ranking, music and vibration
 * buttons, pulses the title once after 1 s, and fills the coin and best-score texts. It also
 * copies the in-use skin ID from skin data into MediaTool, where CastPanel reads it to decide
 * which counters to show. Refresh re-reads coins and best score on each entry or return. Update
 * quits the application on Escape.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainPanel : BasePanel
{
    public Button audioBtn;    //背景音乐按钮
    public Button shakeBtn;    //震动按钮
    public Transform titleImg; //游戏标题
    public Button ballBtn;     //无尽挑战
    public Button stageBtn;    //关卡挑战
    public Button skinBtn;     //皮肤界面
    public Button rankingBtn;  //排行面板
    public Text coinTxt;       //钻藏
    public Text rankingTxt;    //排行显示

    /// <summary>
    /// The title's starting x scale; the pulse multiplies it, so a non-unit scale is kept.
    /// </summary>
    float titleImgScale;
    float ballPlayBtnScale;

    private int audioIndex = 1;  //背景音乐开关按钮的状态
    private int shakeIndex = 1;  //跳动开关按钮的状态
    private float speed = 180f; //音量按钮的转速--标题初始化使用

    private GameManager gameMng { get { return GameFacade.Instance.gameMng; } }
    private UserData userData { get { return GameFacade.Instance.dataMng.userData; } }
    private BattleSystem battleSystem { get { return GameFacade.Instance.gameMng.battleSystem; } }
    private SkinData skinData { get { return GameFacade.Instance.dataMng.skinData; } }
    void Start()
    {
        Init();

    }

    public override void OnEnter()
    {
        this.gameObject.SetActive(true);
        Refresh();




    }

    public override void OnPause()
    {
        this.gameObject.SetActive(false);
    }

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
    /// Re-reads the data on entry and return so coins and scores earned in a battle show up.
    /// </summary>
    public override void Refresh()
    {
        coinTxt.text = userData.GetCoin().ToString();
        rankingTxt.text = userData.GetUserBestScore().ToString();
    }


    private void Init()
    {
        titleImgScale = titleImg.localScale.x;
        //1.开局时title膨胀
        TimerTool.Instance.Invoke(1, () => {
            // Grows the title to 1.2 times its original scale in 0.1 s, then shrinks it back in
            // another 0.1 s.
            titleImg.DOScale(Vector3.one * 1.2f * titleImgScale, 0.1f).OnComplete(() => {
                titleImg.DOScale(Vector3.one * 1f * titleImgScale, 0.1f);
            });
        }, true);

        //2.无尽按钮监听
        ballBtn.onClick.AddListener(()=> { BallBtnClick(); });

        //3.关卡按钮监听
        stageBtn.onClick.AddListener(()=> { audioMng.PlayEffect(MusicType.btn);  uiMng.PushPanel(PanelType.StagePanel); });

        //4.皮肤商场按钮
        skinBtn.onClick.AddListener(()=> { audioMng.PlayEffect(MusicType.btn);  uiMng.PushPanel(PanelType.SkinPanel); });

        //5.背景音乐开关监听
        audioBtn.onClick.AddListener(AudioBtnClick);

        //6.震动开关监听
        shakeBtn.onClick.AddListener(ShakeBtnClick);

        //7.排行榜按钮
        rankingBtn.onClick.AddListener(RankingBtnClick);

        //8.初始化金币数
        coinTxt.text = userData.GetCoin().ToString();

        //9.初始化正在使用皮肤的ID--数据库取Using=1的皮肤ID
        MediaTool.Instance.skinID = skinData.GetUsingSkinId();

        //10.初始化排行榜--用户最高分
        rankingTxt.text = userData.GetUserBestScore().ToString();


    }

    private void AudioBtnClick()
    {
        // Flips between 1 and -1. The field starts at 1 and is never read from MediaTool.BgmBool,
        // so the first click gives -1 and turns music off, and the second turns it back on.
        audioIndex *= -1;
        if (audioIndex == 1)
        {
            audioMng.SetAudio(true);
            MediaTool.Instance.BgmBool = true;
            // The icon sprite is loaded from Resources on every click.
            audioBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/IconBtn/AudioOK");
        }
        else
        {
            audioMng.SetAudio(false);
            MediaTool.Instance.BgmBool = false;
            audioBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/IconBtn/AudioNO");
        }
    }

    private void ShakeBtnClick()
    {
        // The same 1/-1 toggle as the music button; this one only sets MediaTool.isShake and swaps
        // the icon.
        shakeIndex *= -1;
        if (shakeIndex == 1)
        {
            //震动
            MediaTool.Instance.isShake = true;
            shakeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/IconBtn/ShakeOK");
        }
        else
        {
            MediaTool.Instance.isShake = false;
            shakeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/IconBtn/ShakeNO");
        }
    }

    void Update()
    {
        // Unity reports the Android back key as KeyCode.Escape, so back quits the game while this
        // panel is active.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }



    private void BallBtnClick()
    {
        audioMng.PlayEffect(MusicType.btn);
        MediaTool.Instance.stageID = 0;//记录当前的stageID 传说配表从0开始在配表的Boolean-1 跳过去
        battleSystem.StartBattle(GameType.EndLess);
    }
    private void RankingBtnClick()
    {
        audioMng.PlayEffect(MusicType.btn);
        uiMng.PushPanel(PanelType.RankingPanel);
    }
}
