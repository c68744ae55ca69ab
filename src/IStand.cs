/*
 * Base behaviour for a hoop stand. On Start it resets the baskets, face and whistle, picks its
 * side from the GameObject name, scales itself and slides in from off screen. A goal blows the
 * whistle, hides the baskets and releases 1, 3 or 5 bubbles. On the first goal it also slides out,
 * asks the current battle to spawn the next stand, marks its IStand component for destruction and
 * returns the object to the pool. Face changes are requested through _IsSmile and drawn by Update.
 */
using DebugTool;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class IStand : MonoBehaviour
{
    /// <summary>
    /// Side the stand sits on, set from the object name in Start. The enter and hide slides move
    /// along x on this side.
    /// </summary>
    protected HorType mHorType;
    /// <summary>
    /// Counts handled goals. Only the first leads to hide, spawn and recycle; later goals repeat
    /// just the whistle and bubbles.
    /// </summary>
    private int goalIndex;
    /// <summary>
    /// Copied from MediaTool's HorDir in Start, and BackStand negates it. A value of -1 spawns the
    /// next stand on the right; any other value spawns it on the left.
    /// </summary>
    protected int curHorDir;
    private Sprite smileSprite;
    private Sprite crySprite;

    /// <summary>
    /// Face-swap state for Update: 0 draws the smile next, 1 means the smile is shown and a cry may
    /// follow, 2 means the cry is shown until the cryTime timer sets it back to 0.
    /// </summary>
    private int SmileIndex;


    private Sprite jvanSprite01;
    private Sprite jvanSprite02;

    private BattleSystem battleSystem { get { return GameFacade.Instance.gameMng.battleSystem; } }
    private BubbleManager bubbleMng { get { return GameFacade.Instance.bubbleMng; } }

    private Ball ball { get { return GameFacade.Instance.ballMng.GetBall(); } }

    private bool _IsSmile = true;

    /// <summary>
    /// 消失时间
    /// </summary>
    float hideTime = 0.3f;

    /// <summary>
    /// 进入时间
    /// </summary>
    float enterTime = 0.3f;

    /// <summary>
    /// 哭时间
    /// </summary>
    float cryTime = 0.3f;

    /// <summary>
    /// 泡泡出生比例
    /// </summary>
    float bornScale = 0.2f;
   /// <summary>
    /// 泡泡终点比例与时间
    /// </summary>
    float endScale = 1.2f;
    //泡泡跳动时间
    float moveTime = 5;
    //泡泡变大时间
    float scaleTime = 2;

    /// <summary>
    /// Delay between bubbles: bubble i is released after 0.2 × i seconds.
    /// </summary>
    float randomTime = 0.2f;

    protected virtual void Start()
    {
        // Re-enables the baskets, because GoalBall hides them before the object goes back to the
        // pool.
        transform.Find("Model/Baskets/Basket/BasketLeft").gameObject.SetActive(true);
        transform.Find("Model/Baskets/Basket/BasketRight").gameObject.SetActive(true);
        SmilingFace(true);
        _IsSmile = true;
        WhistleChui(false);

        // Read during base Start, which is why BackStand flips it only after base.Start returns.
        curHorDir = ClassInstanceBase<MediaTool>.Instance.HorDir;
        float height = Random.Range(0f, 3.6f);
        // Scale is MediaTool's scale plus 0.12 on every axis, e.g. 1.0 gives 1.12.
        transform.localScale = (ClassInstanceBase<MediaTool>.Instance.scale + 0.12f) * Vector3.one;
        // Only the exact name LeftStand counts as left; any other name is the right side.
        if (gameObject.name == "LeftStand")
        {
            mHorType = HorType.Left;
            EnterAnim(mHorType);
        }
        else
        {
            mHorType = HorType.Right;
            EnterAnim(mHorType);
        }
    }

    /// <summary>
    /// 笑脸/哭脸
    /// </summary>
    public virtual void SmilingFace(bool IsSmile)
    {
        // Loads both face sprites on first use, and again if either is missing.
        if (smileSprite == null || crySprite == null)
        {
            smileSprite = Resources.Load<Sprite>("Icon/Face/Smile");
            crySprite = Resources.Load<Sprite>("Icon/Face/Cry");
        }
        // Only records the wanted face; Update swaps the sprite.
        if (IsSmile)
        {
            _IsSmile = true;
        }
        else
        {
            _IsSmile = false;
        }
    }

    private void Update()
    {
        if (smileSprite == null || crySprite == null)
        {
            smileSprite = Resources.Load<Sprite>("Icon/Face/Smile");
            crySprite = Resources.Load<Sprite>("Icon/Face/Cry");
        }
        // The smile is drawn only at index 0. After a cry, the smile therefore returns no sooner
        // than cryTime (0.3 s).
        if (_IsSmile && SmileIndex == 0)
        {

            transform.Find("Model/Backboard/Clown/Head").GetComponent<SpriteRenderer>().sprite = smileSprite;
            SmileIndex++;
        }
        else if (!_IsSmile && SmileIndex == 1)
        {
            // A cry only follows a shown smile (index 1). Moving to 2 sets the cry sprite once,
            // and the timer returns the index to 0 after cryTime.
            transform.Find("Model/Backboard/Clown/Head").GetComponent<SpriteRenderer>().sprite = crySprite;
            SmileIndex++;
            TimerTool.Instance.Invoke(cryTime, () =>
            {
                SmileIndex = 0;
            });
        }
    }
    /// <summary>
    /// false shows whistle sprite 1 and true shows sprite 2; both sprites load on first use.
    /// </summary>
    protected virtual void WhistleChui(bool IsChui)
    {
        if (jvanSprite01 == null || jvanSprite02 == null)
        {
            jvanSprite01 = Resources.Load<Sprite>("Icon/Whistle/1");
            jvanSprite02 = Resources.Load<Sprite>("Icon/Whistle/2");
        }

        if (!IsChui)
        {
            transform.Find("Model/Backboard/Clown/Whistle").GetComponent<SpriteRenderer>().sprite = jvanSprite01;
        }
        else
        {
            transform.Find("Model/Backboard/Clown/Whistle").GetComponent<SpriteRenderer>().sprite = jvanSprite02;
        }
    }
    public virtual void GoalBall(GoalType goalType)
    {
        WhistleChui(true);
        transform.Find("Model/Baskets/Basket/BasketLeft").gameObject.SetActive(false);
        transform.Find("Model/Baskets/Basket/BasketRight").gameObject.SetActive(false);
        PlayBubbleAnim(goalType);
        // Later goals on the same stand return here, so the stand is replaced only once.
        if (goalIndex != 0)
        {
            return;
        }

        goalIndex++;
        // Waits hideTime (0.3 s), returned by HideAnim, before the next stand is spawned and this
        // one recycled.
        float waitTime = HideAnim(mHorType);
        TimerTool.Instance.Invoke(waitTime, () =>
        {
            // The replacement is requested before this object goes back to the pool.
            Spawn();
            UnSpawn();
        });
    }
    private void PlayBubbleAnim(GoalType goalType)
    {
        // A goal type with no case leaves the count at 0, so no bubbles are released.
        int bubbleCount = 0;

        switch (goalType)
        {
            case GoalType.General:
                bubbleCount = 1;
                break;
            case GoalType.Perfect:
                bubbleCount = 3;
                break;
            case GoalType.SurPerfect:
                bubbleCount = 5;
                break;
        }

        // Captured once, so every bubble of this goal starts here even if the stand moves during
        // the delays.
        Vector3 bornVec = transform.Find("Model/Baskets/BubblePos").position;
        for (int i = 0; i < bubbleCount; i++)
        {
            TimerTool.Instance.Invoke(randomTime * i, () =>
            {
                // Picks one of Bubble1001 to Bubble1007; the integer Random.Range excludes 8.
                GameObject go = PoolTool.Instance.Spawn("Prefabs/Bubble/", "Bubble100" + Random.Range(1, 8));
                bubbleMng.AddBubble(go);
                go.transform.localPosition = bornVec;
                go.transform.localScale = Vector3.one * bornScale;
                // Grows from scale 0.2 to between 0.6 and 1.44 (1.2 × 0.5 to 1.2) over 2 s.
                go.transform.DOScale(Vector3.one * endScale * Random.Range(0.5f, 1.2f), scaleTime);
                // With zero jump power it rises 10 to 12 units over 5 s, then goes back to the
                // pool.
                go.transform.DOJump(new Vector3(bornVec.x, bornVec.y + Random.Range(10f, 12f), 0), 0, 0, moveTime).OnComplete(() =>
                {
                    PoolTool.Instance.UnSpawn(go);
                });
            });
        }
    }

    //刷新挡板
    private void Spawn()
    {
        HorType horType = curHorDir == -1 ? HorType.Right : HorType.Left;
        battleSystem.curITBattle.SpawnStand(horType);
    }
    //回收挡板
    private void UnSpawn()
    {
        // The stand component is destroyed before pooling, so the object goes back to the pool
        // without it.
        IStand iStand = gameObject.GetComponent<IStand>();
        if (iStand != null)
        {
            Destroy(iStand);
        }
        PoolTool.Instance.UnSpawn(gameObject);
    }

    //上升动画
    public void EnterAnim(HorType horType)
    {
        // Random height from 0 to 3.6.
        float height = Random.Range(0f, 3.6f);
        int temp = 1;
        switch (horType)
        {
            case HorType.Left:
                temp = -1;
                break;
            case HorType.Right:
                temp = 1;
                break;
        }
        // Starts at x = ±6, slides to ±2.6 in enterTime, then settles out to ±3.0 over 0.1 s; left
        // uses the negative side.
        transform.localPosition = new Vector3(temp * 6, height, 0);
        transform.DOLocalMoveX(temp * 2.6f, enterTime).OnComplete(() =>
        {
            transform.DOLocalMoveX(temp * 3.0f, 0.1f);
        });
    }

    //下降动画
    public float HideAnim(HorType horType)
    {
        int temp = 1;
        switch (horType)
        {
            case HorType.Left:
                temp = -1;
                break;
            case HorType.Right:
                temp = 1;
                break;
        }
        // Slides back to ±6 over enterTime. The returned hideTime tells GoalBall how long to wait.
        transform.DOLocalMoveX(temp * 6, enterTime);
        return hideTime;
    }
}
