/*
 * Shows a leaderboard where item 0 is the player and the other items are rivals with random names
 * and scores. itemScoreDic maps each item index to its score. Refresh writes the player's best
 * score into key 0, sorts by score, and reorders the items, rank numbers and top-three caps to
 * match. Each visit counts RefreshIndex down, and a refresh click redraws the rivals only once it
 * reaches zero. An automatic refresh click 0.2 s after Start produces the first ordering.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankingPanel : BasePanel
{
    public Button refreshtBtn;    //刷新按钮
    /// <summary>
    /// Looked up by the path Root/ExitBtn in Awake rather than assigned in the inspector.
    /// </summary>
    private Button exitBtn;   //退出按钮

    public Transform[] rankingItems;     //用户+AI数组
    private int curUserScore;            //用户的最高分数


    /// <summary>
    /// Countdown of visits and returns until the rivals are regenerated, drawn again from 10 to 19
    /// each time.
    /// </summary>
    private int RefreshIndex;      //刷新计数的临界值

    int RefreshIndexMin = 10;      //刷新排序的最小值
    int RefreshIndexMax = 20;      //刷新排序的最大值

    /// <summary>
    /// Maps item index to score; key 0 is overwritten with the best score on every Refresh.
    /// </summary>
    Dictionary<int, int> itemScoreDic = new Dictionary<int, int>();
    private UserData userData { get { return GameFacade.Instance.dataMng.userData; } }

    /// <summary>
    /// Must hold at least as many entries as rankingItems, since it is indexed by item position.
    /// </summary>
    int[] randomScoreArr;


    private void Awake()
    {
        exitBtn = this.transform.Find("Root/ExitBtn").GetComponent<Button>();
        exitBtn.onClick.AddListener(ExitBtnClick);
        refreshtBtn.onClick.AddListener(RefreshBtnClick);
        RefreshOtherScore();
        // Random.Range with ints excludes the upper bound, which gives 10 to 19.
        this.RefreshIndex = Random.Range(RefreshIndexMin, RefreshIndexMax);
    }

    private void Start()
    {
        // Goes through the click handler, so the button sound plays too.
        TimerTool.Instance.Invoke(0.2f, () => { RefreshBtnClick(); }, false);
    }

    private void RefreshBtnClick()
    {
        audioMng.PlayEffect(MusicType.btn);
        Refresh();
        // Regeneration only happens on a refresh click, once enough visits have worn the counter
        // down to zero or below.
        if (this.RefreshIndex <= 0)
        {
            this.RefreshOtherScore();
            this.RefreshIndex = Random.Range(RefreshIndexMin, RefreshIndexMax);
            this.Refresh();
        }
    }

    public override void Refresh()
    {
        this.itemScoreDic[0] = userData.GetUserBestScore();
        List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>(itemScoreDic);
        // Sorts in descending score order. List.Sort is not stable, so tied items can come out in
        // any order. Example: a player at 1500 against rivals at 1800 and 1200 gives 1800, 1500,
        // 1200, putting the player second.
        list.Sort((left, right) => {
            if (left.Value > right.Value)
                return -1;
            else if (left.Value == right.Value)
                return 0;
            else
                return 1;
        });

        // Each item's position in the sorted list becomes both its sibling index and its displayed
        // rank, x + 1.
        for (int x = 0; x < list.Count; x++)
        {
            //1.设置物体下标
            rankingItems[list[x].Key].SetSiblingIndex(x);
            //2.排名显示--设置物体排名
            rankingItems[list[x].Key].transform.Find("Icon/Txt").GetComponent<Text>().text = (x + 1).ToString();

            //2.设置帽子，奖杯数量显示 -- 1、2、3名
            if (x == 0)
            {
                HSetActive(rankingItems[list[x].Key], x, true);
            }
            else if (x == 1)
            {
                HSetActive(rankingItems[list[x].Key], x, true);
            }
            else if (x == 2)
            {
                HSetActive(rankingItems[list[x].Key], x, true);
            }
            else
            {
                HSetActive(rankingItems[list[x].Key], x, false);
            }

        }
    }

    /// <summary>
    /// Shows cap Cap0{i+1} for rank index i and hides the other two, so rank index 1 shows Cap02.
    /// With isCap false, all three caps are hidden.
    /// </summary>
    private void HSetActive(Transform tran, int i, bool isCap = true)
    {
        int index = i + 1;
        for (int x = 1; x <= 3; x++)
        {
            var cap = tran.Find("Icon/Cap0" + x).gameObject;
            if (isCap)
            {
                if (x == index)
                {
                    cap.SetActive(true);
                }
                else
                {
                    cap.SetActive(false);
                }
            }
            else
            {
                cap.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Writes only the player's score text; rival texts are written in RefreshOtherScore.
    /// </summary>
    private void RefreshUserScore()
    {
        this.curUserScore = userData.GetUserBestScore();
        this.rankingItems[0].Find("ScoreTxt").GetComponent<Text>().text = this.curUserScore.ToString();
    }
    private void RefreshOtherScore()
    {
        int min = 1000;//假排行分数下限
        int maxCount = 20;//假排行人数
        randomScoreArr = RandomTool.Instance.GetRandomSequence(min, maxCount);
        if (rankingItems != null)
        {
            for (int x = 0; x < rankingItems.Length; x++)
            {
                //1.随机取名
                if (x != 0)
                {
                    // Rivals get a new random name and score text; item 0 keeps the player's own
                    // name and score text.
                    rankingItems[x].Find("NameTxt").GetComponent<Text>().text = RanNameTool.Instance.GetRandomName();
                    rankingItems[x].Find("ScoreTxt").GetComponent<Text>().text = randomScoreArr[x].ToString();
                }
                //2.随机分数
                if (!itemScoreDic.ContainsKey(x))
                {
                    // Item 0 gets a random score only when it is first added. Refresh then
                    // replaces it with the best score, and later redraws leave it alone.
                    itemScoreDic.Add(x, randomScoreArr[x]);
                }
                else
                {
                    if(x!=0)
                    itemScoreDic[x] = randomScoreArr[x];
                }
            }
        }
    }

    private void ExitBtnClick()
    {
        audioMng.PlayEffect(MusicType.btn);
        uiMng.PopPanel();
    }


    public override void OnEnter()
    {
        this.gameObject.SetActive(true);
        RefreshUserScore();
        // Each visit brings the rivals one step closer to a redraw.
        --RefreshIndex;
        Refresh();
    }

    public override void OnPause()
    {
        this.gameObject.SetActive(false);

    }


    public override void OnResume()
    {
        this.gameObject.SetActive(true);
        this.RefreshUserScore();
        --RefreshIndex;
        Refresh();
    }

    public override void OnExit()
    {
        this.gameObject.SetActive(false);

    }

}
