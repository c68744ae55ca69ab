/*
 * Base battle mode that sets up and scores one game of ball shooting. The constructor calls Init,
 * which spawns the ball and a stand from the pool, gives the stand a behaviour chosen by
 * mBattleType and collects the audience. Subclasses set mBattleType in their Init override before
 * calling base.Init, because Init already runs from this constructor. GoalBall is the hub after
 * each goal: it updates Player counters through the per-goal-type scoring methods, refreshes the
 * HUD, reskins the ball and checks the stage target to win the battle. Managers, data and the HUD
 * panel are fetched from GameFacade on each access.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ITBattle
{
    private AudioManager audioMng
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.audioMng;
        }
    }
    /// <summary>
    /// 所有的观众
    /// </summary>
    protected Audience[] audiences;
    /// <summary>
    /// 拥有的属性
    /// </summary>
    public BattleType mBattleType;
    /// <summary>
    /// 当前站台
    /// </summary>
    public IStand curStand;
    /// <summary>
    /// 临时设置皮肤
    /// </summary>
    private SpriteRenderer ballSpriteRenderer;

    /// <summary>
    /// Holds the last stand shake tween; GoalBall clears the reference on every goal.
    /// </summary>
    Tween tween;

    public ITBattle()
    {
        // A virtual call from the constructor: an override runs before the subclass constructor
        // body, so it must not rely on anything set there.
        Init();
    }

    #region 方法
    /// <summary>
    /// 初始化
    /// </summary>
    protected virtual void Init()
    {
        // The ball always comes from the Ball1001 prefab; its look is set afterwards by
        // ChangeSkin.
        GameObject ball = UnityInstanceBase<PoolTool>.Instance.Spawn("Prefabs/Ball/", "Ball1001");//创建篮球
        ballMng.SetBall(ball.AddComponent<Ball>());//添加球组件
        // Passing false keeps the skin stored in MediaTool.skinID, so a new battle starts with the
        // last used skin.
        ChangeSkin(ball, false);//随机换皮肤
        GameObject curStand = null;//创建右方建筑
        // Only Back uses the left stand; every other listed type starts on the right.
        switch (mBattleType)
        {
            case BattleType.Normal:
                curStand = UnityInstanceBase<PoolTool>.Instance.Spawn("Prefabs/BasketStand/", "RightStand");
                break;
            case BattleType.Shake:
                curStand = UnityInstanceBase<PoolTool>.Instance.Spawn("Prefabs/BasketStand/", "RightStand");
                break;
            case BattleType.Sky:
                curStand = UnityInstanceBase<PoolTool>.Instance.Spawn("Prefabs/BasketStand/", "RightStand");
                break;
            case BattleType.Back:
                curStand = UnityInstanceBase<PoolTool>.Instance.Spawn("Prefabs/BasketStand/", "LeftStand");
                break;
            case BattleType.Dunk:
                curStand = UnityInstanceBase<PoolTool>.Instance.Spawn("Prefabs/BasketStand/", "RightStand");
                break;
            case BattleType.Swing:
                curStand = UnityInstanceBase<PoolTool>.Instance.Spawn("Prefabs/BasketStand/", "RightStand");
                break;
        }

        // AddIStand sets the curStand field, which must happen before SetCurStand reads it; the
        // local variable with the same name is only the raw stand GameObject.
        AddIStand(curStand);
        standMng.SetCurStand(this.curStand);
        standMng.AddStand(curStand);//添加站台到集合

        // Needs a scene object named Audience; its Audience children react on each goal.
        audiences = GameObject.Find("Audience").GetComponentsInChildren<Audience>();
    }


    #region Tool & System

    protected BattleSystem battleSystem
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.gameMng.battleSystem;
        }
    }
    protected SkinData skinData
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.dataMng.skinData;
        }
    }
    protected BattlePanel battlePanel
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.uiMng.GetPanel<BattlePanel>(PanelType.BattlePanel);
        }
    }
    protected Player player
    {
        get
        {
            return ClassInstanceBase<Player>.Instance;
        }
    }
    protected StageData stageData
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.dataMng.stageData;
        }
    }
    protected BallManager ballMng
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.ballMng;
        }
    }
    protected StandManager standMng
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.standMng;
        }
    }
    protected UIManager uiMng
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.uiMng;
        }
    }
    protected BubbleManager bubbleMng
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.bubbleMng;
        }
    }
    #endregion

    /// <summary>
    /// 切换皮肤
    /// </summary>
    public virtual void ChangeSkin(GameObject ball, bool isRandom = true)
    {
        // The renderer is cached from the first ball passed in and reused on later calls.
        if (ballSpriteRenderer == null)
        {
            ballSpriteRenderer = ball.GetComponent<SpriteRenderer>();
        }
        if (isRandom)
        {
            List<int> IDList = skinData.GetPassSkinIds();
            // Picks one id from the unlocked skins: the first value from GetRandomSequence, minus
            // one, indexes IDList, and the chosen id becomes the current skinID.
            int index = IDList[UnityInstanceBase<RandomTool>.Instance.GetRandomSequence(IDList.Count, 1)[0] - 1];
            ClassInstanceBase<MediaTool>.Instance.skinID = index;
            ballSpriteRenderer.sprite = Resources.Load<Sprite>("Icon/SkinIcon/" + index);
        }
        else
        {
            ballSpriteRenderer.sprite = Resources.Load<Sprite>("Icon/SkinIcon/" + ClassInstanceBase<MediaTool>.Instance.skinID);
        }
        // The collider is rebuilt so its outline follows the new sprite, and the Ball physics
        // material is applied again.
        RemoveComponent<PolygonCollider2D>(ball);//移除旧的碰撞器
        PolygonCollider2D pg2d = ball.AddComponent<PolygonCollider2D>();//添加碰撞器
        pg2d.sharedMaterial = Resources.Load<PhysicsMaterial2D>("Materials/Ball");//设置刚体材质
        // The skin's configured Scale is stored in MediaTool and applied to the managed ball and
        // its shadow alike.
        ClassInstanceBase<MediaTool>.Instance.scale = skinData.GetSkinConfig(ClassInstanceBase<MediaTool>.Instance.skinID).Scale;
        ballMng.GetBall().transform.localScale = ClassInstanceBase<MediaTool>.Instance.scale * Vector3.one;
        UnityInstanceBase<BallShadow>.Instance.SetScale(ClassInstanceBase<MediaTool>.Instance.scale);
    }
    /// <summary>
    /// 移除组件
    /// </summary>
    void RemoveComponent<T>(GameObject go) where T : UnityEngine.Object
    {
        T t = go.GetComponent<T>();
        if (t != null)
        {
            // When the component is absent, nothing is destroyed.
            UnityEngine.Object.Destroy(t);
        }
    }

    /// <summary>
    /// 创建站台方法 用于反弹墙壁
    /// </summary>
    /// <param name="horType">水平的方向</param>
    public virtual void SpawnStand(HorType horType)
    {
        GameObject curStand = null;//创建右方建筑
        // Left spawns the left stand and Right the right one, then the stand is registered the
        // same way Init does it.
        switch (horType)
        {
            case HorType.Left:
                curStand = UnityInstanceBase<PoolTool>.Instance.Spawn("Prefabs/BasketStand/", "LeftStand");
                break;
            case HorType.Right:
                curStand = UnityInstanceBase<PoolTool>.Instance.Spawn("Prefabs/BasketStand/", "RightStand");
                break;
        }
        AddIStand(curStand);
        standMng.SetCurStand(this.curStand);
        standMng.AddStand(curStand);
    }

    /// <summary>
    /// 落地回调
    /// </summary>
    public virtual void GroudCallBack()
    {

    }

    /// <summary>
    /// 添加站台行为
    /// </summary>
    protected virtual void AddIStand(GameObject stand)
    {
        // Attaches the stand behaviour for this mode and points curStand at it; Normal and Sky
        // share NormalStand.
        switch (mBattleType)
        {
            case BattleType.Normal:
                curStand = stand.AddComponent<NormalStand>();
                break;
            case BattleType.Sky:
                curStand = stand.AddComponent<NormalStand>();
                break;
            case BattleType.Back:
                curStand = stand.AddComponent<BackStand>();
                break;
            case BattleType.Shake:
                curStand = stand.AddComponent<ShakeStand>();
                break;
            case BattleType.Dunk:
                break;
            case BattleType.Swing:
                break;
        }
    }

    /// <summary>
    /// 进球
    /// </summary>
    public virtual void GoalBall(GoalType goalType)
    {
        // Feedback first: a whistle, then every audience member switches to its goal state.
        audioMng.PlayEffect(MusicType.Whistle);
        if (audiences != null)
        {
            foreach (Audience item in audiences)
            {
                item.SetGoalBall(true);
            }
        }
        // A goal marks the battle as still running, which TSky checks before treating a ground
        // contact as a loss.
        battleSystem.isBattleOver = false;
        // In endless mode each goal refills the countdown, giving the player the full time again.
        if (battleSystem.mGameType == GameType.EndLess)
        {
            //刷新计时条
            battlePanel.RefreshFill();
        }
        tween = null;
        //进球后反转方向
        ClassInstanceBase<MediaTool>.Instance.HorDir = ClassInstanceBase<MediaTool>.Instance.HorDir * -1;
        // Scoring depends on the goal type; both perfect kinds also play the hand effect.
        switch (goalType)
        {
            case GoalType.General:
                ForGeneralBall();
                break;
            case GoalType.Perfect:
                audioMng.PlayEffect(MusicType.hand);
                ForPerfectBall();
                break;
            case GoalType.SurPerfect:
                audioMng.PlayEffect(MusicType.hand);
                SurPerfectBall();
                break;
        }
        // Every goal type counts toward curGoalCount, whatever it scored.
        player.curGoalCount++;//进球增加
        battlePanel.SetScore(player.curScore);
        // After each goal the ball gets a random unlocked skin.
        ChangeSkin(ballMng.GetBall().gameObject);
        curStand.GoalBall(goalType);
        StageModel stageModel = stageData.GetStageConfig(ClassInstanceBase<MediaTool>.Instance.stageID);
        // Stage id 0 returns here, so there is no win check and no progress bar update.
        if (stageModel.ID == 0)
        {
            return;
        }
        int curCount = 0;
        // The stage's GoalType picks which Player counter must reach LockCount; for example, with
        // Perfect and LockCount 5, the fifth perfect goal wins. For SurPerfect the counter is the
        // current chain length.
        switch (stageModel.GoalType)
        {
            case GoalType.General:
                if (player.curGoalCount >= stageModel.LockCount)//进球数达到标准
                {
                    battleSystem.CastAndWinBattle();
                }
                curCount = player.curGoalCount;
                break;
            case GoalType.Perfect:
                if (player.curPerCount >= stageModel.LockCount)
                {
                    battleSystem.CastAndWinBattle();
                }
                curCount = player.curPerCount;
                break;
            case GoalType.SurPerfect:
                if (player.curSurPerfect >= stageModel.LockCount)
                {
                    battleSystem.CastAndWinBattle();
                }
                curCount = player.curSurPerfect;
                break;
        }
        //调用进球显示关卡进度
        battlePanel.SetPassFill(stageModel, curCount);
    }
    /// <summary>
    /// 一般球处理 +1
    /// </summary>
    protected virtual void ForGeneralBall()
    {
        audioMng.PlayEffect(MusicType.Normal);
        // addition is the bonus of the current skin, added on every kind of goal.
        int addition = skinData.GetSkinConfig(ClassInstanceBase<MediaTool>.Instance.skinID).Addition;//获得皮肤分数
        StageModel stageModel = stageData.GetStageConfig(ClassInstanceBase<MediaTool>.Instance.stageID);//当前进度

        // A plain goal breaks the perfect chain.
        player.curSurPerfect = 0;//完美球取消
        player.curGeneralCount++;
        player.curScore++;
        player.curScore += addition;//加皮肤值
        // Example: a skin bonus of 2 shows "+3".
        MessageTool.ShowScoreTxt("+" + (1 + addition), GoalType.General, ColorType.Blue);
    }

    /// <summary>
    /// Perfect +1+5
    /// </summary>
    protected virtual void ForPerfectBall()
    {
        audioMng.PlayEffect(MusicType.Perfect);
        int addition = skinData.GetSkinConfig(ClassInstanceBase<MediaTool>.Instance.skinID).Addition;//皮肤加分
        player.curPerCount++;//完美球增加
        // Adds 1 plus perfectAward plus the skin bonus. An existing chain is kept, not extended; only
        // a chain of 0 becomes 1.
        player.curScore++;
        player.curScore += perfectAward;
        player.curScore += addition;
        if (player.curSurPerfect == 0)//无连续完美球
        {
            player.curSurPerfect = 1;//连续完美球+
        }
        // Shows the chain length, which is 1 right after a break.
        MessageTool.ShowScorePerfect(player.curSurPerfect, ColorType.Pink);
        MessageTool.ShowScoreTxt("+" + (1 + perfectAward + addition), GoalType.General, ColorType.Blue);
    }

    /// <summary>
    /// Base bonus for perfect goals; the chain goal multiplies it by the chain length.
    /// </summary>
    protected int perfectAward = 5;
    /// <summary>
    /// SurPerfect +1+5*缺省值
    /// </summary>
    protected virtual void SurPerfectBall()
    {
        audioMng.PlayEffect(MusicType.Perfect);
        int addition = skinData.GetSkinConfig(ClassInstanceBase<MediaTool>.Instance.skinID).Addition;//皮肤加分
        player.curPerCount++;//完美球增加
        // The chain grows before scoring. Example: chain 1 becomes 2 and adds 1 + 5 × 2 = 11 plus the
        // skin bonus; the next one adds 16.
        player.curSurPerfect++;
        int getScore = perfectAward * player.curSurPerfect;
        player.curScore++;
        player.curScore += getScore;
        player.curScore += addition;
        MessageTool.ShowScorePerfect(player.curSurPerfect, ColorType.Pink);
        MessageTool.ShowScoreTxt("+" + (1 + getScore + addition), GoalType.General, ColorType.Blue);
    }

    /// <summary>
    /// 修改特定动画
    /// 站台抖动动画
    /// </summary>
    void ShakeStandAnim()
    {
        Vector3 standPos = curStand.gameObject.transform.position;
        Vector3 standTargetPos = new Vector3(standPos.x, standPos.y, standPos.z - 1);
        curStand.gameObject.transform.position = standTargetPos;//将站台往前移 防止抖动覆盖
        // Shakes for 0.5 seconds with strength 0.2 and keeps the tween in the tween field.
        tween = curStand.gameObject.transform.DOShakePosition(0.5f, 0.2f);
    }

    /// <summary>
    /// 退出战斗
    /// </summary>
    public virtual void ExitBattle()
    {
        // Tears down in order: ball, stands, bubbles, the whole pool, then pops the top UI panel.
        ballMng.ClearBall();
        standMng.ClearStand();
        bubbleMng.ClearBubble();
        UnityInstanceBase<PoolTool>.Instance.Clear();
        uiMng.PopPanel();
    }
    #endregion
}
