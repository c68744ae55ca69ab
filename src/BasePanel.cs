/*
 * Base for UI panels: entering or resuming moves the panel to the top of its parent and plays
 * EnterAnim, while pausing or exiting plays HideAnim; subclasses override the empty animation
 * hooks.
 */
using UnityEngine;

public class BasePanel : MonoBehaviour
{
    public UIManager uiMng;
    public AudioManager audioMng { get { return GameFacade.Instance.audioMng; } }

    public virtual void OnEnter()
    {
        SetSibIndex();
        EnterAnim();
    }

    public virtual void OnPause()
    {
        HideAnim();
    }

    public virtual void OnResume()
    {
        SetSibIndex();
        EnterAnim();
    }

    public virtual void OnExit()
    {
        HideAnim();
    }

    /// <summary>
    /// 设置层级，当前面板应该在层级最顶层
    /// </summary>
    public virtual void SetSibIndex()
    {
        // The last sibling is drawn over the others under the same parent; for example, with 5
        // children the panel moves to index 4.
        int canvasLength = transform.parent.childCount;
        transform.SetSiblingIndex(canvasLength - 1);
    }

    /// <summary>
    /// 进入面板的动画
    /// </summary>
    public virtual void EnterAnim()
    {
        
    }

    /// <summary>
    /// 隐藏的动画
    /// </summary>
    public virtual void HideAnim()
    {

    }

    public virtual void Refresh()
    {

    }
}
