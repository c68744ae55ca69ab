/// <summary>
/// 计时器小工具
/// </summary>
using UnityEngine;
using System;
using System.Collections.Generic;
public class TimerTool : UnityInstanceBase<TimerTool>
{
    /// <summary>
    /// Active timers. Each FixedUpdate steps them in insertion order and removes those whose End
    /// flag is set.
    /// </summary>
    private List<Timer> _timers = new List<Timer>();

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// 定时器
    /// </summary>
    public void Invoke(float waitTime, Action action, bool repeat = false)
    {
        // Repeated registration of the same action is allowed and creates independent timers.
        // Remove drops every one of them.
        _timers.Add(new Timer(waitTime, action, repeat));

    }
    void FixedUpdate()
    {
        float fixedDeltaTime = Time.fixedDeltaTime;
        for (int i = 0; i < _timers.Count; i++)
        {
            Timer timer = _timers[i];
            // A one-shot timer fires during one pass and is removed on the next pass. The i--
            // keeps the index on the element that shifted into the freed slot.
            if (timer.End)
            {
                _timers.Remove(timer);
                i--;
                continue;
            }
            timer.FixedUpdate(fixedDeltaTime);
        }
    }
    public void Remove(Action action)
    {
        for (int i = 0; i < _timers.Count; i++)
        {
            // Delegates are compared by target and method, so every matching registration is
            // removed in one call.
            if (_timers[i].Action == action)
            {
                _timers.Remove(_timers[i]);
                i--;
            }
        }
    }
    public void Clear()
    {
        _timers.Clear();
    }


}
public class Timer
{
    /// <summary>
    /// 传进来的等待时间
    /// </summary>
    private float waitTime;
    /// <summary>
    /// 帮助等待时间
    /// </summary>
    private float helpWaitTime;
    /// <summary>
    /// 是否重复执行
    /// </summary>
    private bool repeat;
    private Action action;
    private bool end;
    public Timer(float waitTime, Action action, bool repeat)
    {
        this.waitTime = waitTime;
        this.action = action;
        this.repeat = repeat;
    }

    public Action Action
    {
        get
        {
            return action;
        }
    }
    public bool End
    {
        get
        {
            return end;
        }
    }
    public void FixedUpdate(float fdt)
    {
        helpWaitTime += fdt;
        // The comparison is strict. With waitTime 0.5 and a step of 0.25, the sum reaches 0.5
        // after two steps, which is not greater, so the action runs on the third step.
        if (helpWaitTime > waitTime)
        {
            if (repeat)
            {
                // Subtracting keeps the overshoot. Firing at 0.75 carries 0.25 forward, so the
                // next firing comes two steps later. A timer fires at most once per step, even
                // when the step exceeds waitTime.
                helpWaitTime -= waitTime;
                action();
            }
            else
            {
                // End is set before the action runs, so the timer is still removed on the next
                // pass even if the action throws.
                end = true;
                action();
            }
        }
    }

}
