/// <summary>
/// Base for game systems: empty lifecycle hooks to override, plus a GameManager shortcut.
/// </summary>
public class ISystem
{
    protected GameManager gameMng { get { return UnityInstanceBase<GameFacade>.Instance.gameMng; } }

    public virtual void OnInit()
    { }
    public virtual void OnUpdate()
    { }
    public virtual void OnRelease()
    { }
}
