/*
 * Keeps open panels on a stack: pushing pauses the current top and enters the new panel, and
 * popping exits the top and resumes the one under it. Each PanelType is built once from a prefab
 * under Prefabs/Panel, parented to Canvas, given this manager and cached in panelDict, so later
 * pushes reuse the same instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 面板管理器：面板栈，顶层面板在最上面
/// </summary>
public class UIManager : IManager
{
    private Dictionary<PanelType, BasePanel> panelDict = new Dictionary<PanelType, BasePanel>();
    private Stack<BasePanel> panelStack = new Stack<BasePanel>();
    private Transform canvasTransform;

    /// <summary>
    /// 入栈：暂停当前顶层面板，显示新面板
    /// </summary>
    public void PushPanel(PanelType panelType)
    {
        if (panelStack.Count > 0)
        {
            panelStack.Peek().OnPause();
        }
        // Pushing a type that is already on the stack puts the same cached instance on it twice.
        BasePanel panel = GetPanel<BasePanel>(panelType);
        panel.OnEnter();
        panelStack.Push(panel);
    }

    /// <summary>
    /// 出栈：关闭顶层面板，恢复下一层面板
    /// </summary>
    public void PopPanel()
    {
        if (panelStack.Count <= 0)
        {
            return;
        }
        panelStack.Pop().OnExit();
        if (panelStack.Count > 0)
        {
            panelStack.Peek().OnResume();
        }
    }

    /// <summary>
    /// 获取面板，第一次从Resources加载到Canvas下
    /// </summary>
    public T GetPanel<T>(PanelType panelType) where T : BasePanel
    {
        BasePanel panel;
        if (!panelDict.TryGetValue(panelType, out panel))
        {
            if (canvasTransform == null)
            {
                canvasTransform = GameObject.Find("Canvas").transform;
            }
            GameObject go = Object.Instantiate(Resources.Load("Prefabs/Panel/" + panelType)) as GameObject;
            go.transform.SetParent(canvasTransform);
            panel = go.GetComponent<BasePanel>();
            panel.uiMng = this;
            panelDict.Add(panelType, panel);
        }
        // If the cached panel is not a T, the as cast gives null instead of throwing.
        return panel as T;
    }
}
