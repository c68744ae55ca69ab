/*
 * Routes physics events from the hoop's parts to game logic according to tiggerType. Net triggers
 * feed GoalCheck's two-step goal check, and air triggers set the rim tilt direction. Rim
 * collisions feed the perfect count, ground contact informs the battle system and the current
 * battle, and clown contact switches the current stand's face. Leaving the net or the circle
 * restarts GoalCheck.
 */
using DebugTool;
using DG.Tweening;
using UnityEngine;

public class Trigger : MonoBehaviour
{

    /// <summary>
    /// 篮筐
    /// </summary>
    private Transform basketTran;

    public TiggerType tiggerType;
    //动画
    Tween tween1;
    Tween tween2;

    Ball ball { get { return GameFacade.Instance.ballMng.GetBall(); } }

    //当前Stand
    IStand currStand { get { return GameFacade.Instance.gameMng.battleSystem.curITBattle.curStand; } }

    BattleSystem battleSystem { get { return GameFacade.Instance.gameMng.battleSystem; } }

    private void Awake()
    {
        // The parent is the basket that ForRote tilts.
        basketTran = transform.parent;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving any net part or the circle restarts GoalCheck's two-step check and its rim
        // count.
        if (tiggerType == TiggerType.NetUp || tiggerType == TiggerType.NetDown || tiggerType == TiggerType.Circle)
        {
            GoalCheck.Instance.Resume();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        switch (tiggerType)
        {
            case TiggerType.AirUp:
                // RoteDir records the pass direction; ForRote tilts the opposite way, to -15° for
                // 1 and +15° for -1.
                MediaTool.Instance.RoteDir = 01;
                break;
            case TiggerType.AriDown:
                MediaTool.Instance.RoteDir = -01;
                break;
            case TiggerType.NetUp:
                // Upper net +1 and lower net -1, so top then bottom makes a goal in GoalCheck.
                GoalCheck.Instance.CheckBall(1);
                break;
            case TiggerType.NetDown:
                GoalCheck.Instance.CheckBall(-1);
                break;

        }

        // Entering the circle also restarts the goal check.
        if (tiggerType == TiggerType.Circle)
        {
            GoalCheck.Instance.Resume();
        }

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        switch (tiggerType)
        {
            case TiggerType.BasketLeft:
                // The left rim adds 2 to perfectIndex, enough alone to rule out a perfect, and is
                // the only part that tilts the basket.
                PerfectIndex(tiggerType);
                ForRote();
                break;
            case TiggerType.BasketRight:
                PerfectIndex(tiggerType);
                break;
            case TiggerType.Ground:
                // Tells the battle system, for the endless fail wait, and then the current battle.
                battleSystem.GroudCallBack(true);
                battleSystem.curITBattle.GroudCallBack();
                break;
            case TiggerType.Clown:
                currStand.SmilingFace(false);
                break;

        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        switch (tiggerType)
        {
            case TiggerType.Clown:
                // Keeps the cry requested for as long as the ball rests on the clown.
                currStand.SmilingFace(false);
                break;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        switch (tiggerType)
        {
            case TiggerType.BasketLeft:
                break;
            case TiggerType.BasketRight:
                break;
            case TiggerType.Ground:
                battleSystem.GroudCallBack(false);
                break;
            case TiggerType.Clown:
                // currStand may be null here; that case is logged and the face is left as it is.
                if (currStand == null)
                {
                    Debuger.LogError("我是空的。。。。。。。。。。");
                    break;
                }
                currStand.SmilingFace(true);
                break;
        }
    }

    /// <summary>
    /// 检测完美球
    /// </summary>
    private void PerfectIndex(TiggerType tiggerType)
    {
        GoalCheck.Instance.CheckPerfect(tiggerType);
    }

    private void ForRote()
    {
        tween1 = null;
        // Tilts the basket to ±15° in 0.1 s, then the completion tween brings it back to 0° in
        // another 0.1 s.
        tween1 = basketTran.DOLocalRotate(new Vector3(0, 0, 15 * -MediaTool.Instance.RoteDir), 0.1f, RotateMode.Fast).OnComplete(() =>
        {
            tween2 = null;
            tween2 = basketTran.DOLocalRotate(new Vector3(0, 0, 0), 0.1f, RotateMode.Fast);

        });
    }

}
