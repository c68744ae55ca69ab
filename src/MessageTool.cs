/*
 * Shows short floating text on the scene object named Canvas. Show makes a new object with a Text
 * component, moves it up to toY with DOTween, and has TimerTool destroy it after showTime seconds.
 * The public methods only choose the object name, the start and end heights, the timings and the
 * text. GetColor turns the ColorType into a Color.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示工具：在Canvas下显示一段上浮的文字，到时移除
/// </summary>
public static class MessageTool
{
    /// <summary>
    /// 提示信息，moveTime内上浮，showTime后移除
    /// </summary>
    public static void ShowMessage(string msg, ColorType color = ColorType.White, float moveTime = 0.5f, float showTime = 1.5f)
    {
        Show("Message", msg, color, 0, 200, moveTime, showTime);
    }

    /// <summary>
    /// 进球得分
    /// </summary>
    public static void ShowScoreTxt(string txt, GoalType goalType, ColorType color)
    {
        Show("ScoreMessage", txt, color, 300, 500, 0.5f, 1f);
    }

    /// <summary>
    /// 完美球，连续时带上次数
    /// </summary>
    public static void ShowScorePerfect(int count, ColorType color)
    {
        // A count of 3 gives "Perfect x3", and a count of 1 or less gives plain "Perfect".
        string txt = count > 1 ? "Perfect x" + count : "Perfect";
        Show("PerfectMessage", txt, color, 400, 600, 0.5f, 1f);
    }

    private static void Show(string name, string txt, ColorType color, float fromY, float toY, float moveTime, float showTime)
    {
        GameObject go = new GameObject(name);
        // An active object named Canvas must exist, and the start height set next is local to it.
        go.transform.SetParent(GameObject.Find("Canvas").transform);
        go.transform.localPosition = new Vector3(0, fromY, 0);
        Text text = go.AddComponent<Text>();
        text.text = txt;
        text.color = GetColor(color);
        go.transform.DOLocalMoveY(toY, moveTime);
        TimerTool.Instance.Invoke(showTime, () => { Object.Destroy(go); });
    }

    private static Color GetColor(ColorType color)
    {
        switch (color)
        {
            case ColorType.Pink:
                return new Color(1f, 0.5f, 0.8f);
            case ColorType.Blue:
                return new Color(0.2f, 0.5f, 1f);
            case ColorType.Yellow:
                return new Color(1f, 0.9f, 0.2f);
            case ColorType.Red:
                return new Color(1f, 0.2f, 0.2f);
            case ColorType.Green:
                return new Color(0.2f, 0.9f, 0.3f);
            case ColorType.Purple:
                return new Color(0.6f, 0.3f, 0.9f);
            // Any other ColorType, White included, gives opaque white.
            default:
                return new Color(1f, 1f, 1f);
        }
    }
}
