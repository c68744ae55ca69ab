/*
 * Plays a short crowd cheer animation on a sprite. Awake picks a sprite folder from audienceType
 * and loads three frames. SetGoalBall arms the animation, and Update then swaps frames every
 * showTime seconds until htimer runs out, after which it disarms itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Audience : MonoBehaviour
{
    //配置界面直接选可配置值
    public AudienceType audienceType;

    private Sprite sprite01;
    private Sprite sprite02;
    private Sprite sprite03;
    private float showTime = 0.2f;
    private int spriteCount = 2;
    private float timer = 1.5f;
    private bool IsGoalBall = false;

    /// <summary>
    /// 当前帧已显示的时间，用来计时
    /// </summary>
    private float hshowTime;

    private float htimer = 1.5f;
    private int spriteIndex;
    private int tempIndex;
    private SpriteRenderer spriteRenderer;

    /// <summary>
    /// 是否能播放观众欢呼动画
    /// </summary>
    /// <param name="isGoal"></param>
    public void SetGoalBall(bool isGoal = true)
    {
        IsGoalBall = isGoal;
    }

    private void Awake()
    {
        // Any audienceType other than the two listed leaves 0, so the load paths become
        // "Icon/Audience/Audience00/...".
        int audience = 0;
        switch (audienceType)
        {
            case AudienceType.Audience01:
                audience = 1;
                break;
            case AudienceType.Audience02:
                audience = 2;
                break;
        }

        spriteRenderer = transform.GetComponent<SpriteRenderer>();
        sprite01 = Resources.Load<Sprite>("Icon/Audience/Audience0" + audience + "/1");
        sprite02 = Resources.Load<Sprite>("Icon/Audience/Audience0" + audience + "/2");
        sprite03 = Resources.Load<Sprite>("Icon/Audience/Audience0" + audience + "/3");
    }

    private void Update()
    {
        // Nothing advances while disarmed, so hshowTime and spriteIndex keep their values and the
        // next cheer continues the cycle where it stopped.
        if (!IsGoalBall) return;
        htimer -= Time.deltaTime;
        if (htimer >= 0)
        {
            hshowTime += Time.deltaTime;
            if (hshowTime >= showTime)
            {
                Sprite temp = null;
                tempIndex = spriteIndex + 1;
                // spriteIndex wraps modulo spriteCount, so with spriteCount 2 tempIndex alternates
                // 1, 2, 1, ... At 0.2 s per frame over 1.5 s, that is about seven swaps.
                switch (tempIndex)
                {
                    case 1:
                        temp = sprite01;
                        break;
                    case 2:
                        temp = sprite02;
                        break;
                    case 3:
                        temp = sprite03;
                        break;
                }
                spriteRenderer.sprite = temp;
                hshowTime = 0;

                spriteIndex++;
                spriteIndex %= spriteCount;
            }
        }
        else
        {
            // Reloading htimer here lets the next SetGoalBall play a full 1.5 s; the last frame
            // shown stays on the renderer.
            htimer = timer;
            IsGoalBall = false;
        }
    }
}
