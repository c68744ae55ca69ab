/*
 * Decides whether a pass through the net is a goal and how good it was. Trigger calls CheckBall
 * with +1 for the upper net and -1 for the lower. A +1 followed by a -1 (difference 2) is a goal;
 * any other pair is a miss. Rim hits reported through CheckPerfect raise perfectIndex. A goal with
 * perfectIndex at most 1 is perfect and builds a streak in perfectCount, which sets the ball's
 * look and the goal type passed to the current battle.
 */
using UnityEngine;

public class GoalCheck : ClassInstanceBase<GoalCheck>
{
    /// <summary>
    /// Holds the first net direction. On the second call it becomes first minus second, e.g. 1 -
    /// (-1) = 2 for top then bottom.
    /// </summary>
    private int tempBall;
    /// <summary>
    /// Run of perfect goals; only a general goal resets it.
    /// </summary>
    private int perfectCount;
    /// <summary>
    /// Rim score since the last Resume: the right rim adds 1 and the left rim adds 2.
    /// </summary>
    private int perfectIndex;
    /// <summary>
    /// Step of the two-call check: 1 stores the first net direction, 2 evaluates the pair.
    /// </summary>
    private int check = 01;
    private Ball _Ball { get { return GameFacade.Instance.ballMng.GetBall(); } }

    private BattleSystem battleSystem { get { return GameFacade.Instance.gameMng.battleSystem; } }

    /// <summary>
    /// 进球检测冷却时间
    /// </summary>
    private float goalTime = 0.3f;
    /// <summary>
    /// False for goalTime after each evaluation; CheckBall returns at once while it is false.
    /// </summary>
    private bool isCanCheck = true;

    public void ResumeCheck()
    {

    }

    public void CheckBall(int ballDir)
    {
        if (!isCanCheck)
        {
            return;
        }
        if (check == 1)
        {
            tempBall = ballDir;
            check++;
        }
        else if (check == 2)
        {
            // After each evaluated pair, further checks are blocked for goalTime (0.3 s).
            isCanCheck = false;
            TimerTool.Instance.Invoke(goalTime, () =>
           {
               isCanCheck = true;
           });
            tempBall -= ballDir;

            if (tempBall == 2)
            {
                // Perfect allows at most one right-rim touch and no left-rim touch. A left-rim hit
                // alone makes the index 2 and the goal general.
                if (perfectIndex <= 1)
                {
                    perfectCount++;

                    // Streak example: the first perfect gives Perfect with look 01, the second
                    // gives SurPerfect with look 02, and the third and later give SurPerfect with
                    // look 03.
                    if (perfectCount == 2)
                    {
                        SurPerfectBallTwo();
                    }
                    else if (perfectCount >= 3)
                    {
                        SurPerfectBallThree();
                    }
                    else if (perfectCount == 1)
                    {
                        PerfectBallOne();
                    }
                    if (MediaTool.Instance.isShake)
                    {
                        // Vibrates on a perfect goal only when the shake setting is on.
                        Handheld.Vibrate();
                    }
                }
                else
                {
                    GeneralBall();
                }
            }
            else
            {
                tempBall -= ballDir;

                FailBall();
            }
            check++;
            // Goes back to step 1 for the next pass, whatever the result.
            check = 1;
        }
    }

    /// <summary>
    /// A missed pair only logs; the streak and the rim count are left as they are.
    /// </summary>
    private void FailBall()
    {
        Debug.LogError("进球失败");
    }

    /// <summary>
    /// Ends the perfect streak and restores the first ball look.
    /// </summary>
    private void GeneralBall()
    {
        perfectCount = 0;
        _Ball.transform.Find("RealBall/01").gameObject.SetActive(true);
        _Ball.transform.Find("RealBall/02").gameObject.SetActive(false);
        _Ball.transform.Find("RealBall/03").gameObject.SetActive(false);
        battleSystem.curITBattle.GoalBall(GoalType.General);
    }

    private void PerfectBallOne()
    {
        _Ball.transform.Find("RealBall/01").gameObject.SetActive(true);
        _Ball.transform.Find("RealBall/02").gameObject.SetActive(false);
        _Ball.transform.Find("RealBall/03").gameObject.SetActive(false);
        battleSystem.curITBattle.GoalBall(GoalType.Perfect);
    }

    private void SurPerfectBallTwo()
    {
        _Ball.transform.Find("RealBall/01").gameObject.SetActive(false);
        _Ball.transform.Find("RealBall/02").gameObject.SetActive(true);
        _Ball.transform.Find("RealBall/03").gameObject.SetActive(false);
        battleSystem.curITBattle.GoalBall(GoalType.SurPerfect);
    }

    private void SurPerfectBallThree()
    {
        _Ball.transform.Find("RealBall/01").gameObject.SetActive(false);
        _Ball.transform.Find("RealBall/02").gameObject.SetActive(false);
        _Ball.transform.Find("RealBall/03").gameObject.SetActive(true);
        battleSystem.curITBattle.GoalBall(GoalType.SurPerfect);
    }

    /// <summary>
    /// perfectCount is left alone, so a perfect streak carries over from shot to shot.
    /// </summary>
    public void Resume()
    {
        check = 1;
        perfectIndex = 0;
    }

    /// <summary>
    /// 检测完美球
    /// </summary>
    public void CheckPerfect(TiggerType tiggerType)
    {
        // Trigger types other than the two rims are ignored.
        switch (tiggerType)
        {
            case TiggerType.BasketRight:
                perfectIndex++;
                break;
            case TiggerType.BasketLeft:
                perfectIndex += 2;
                break;

        }
    }
}
