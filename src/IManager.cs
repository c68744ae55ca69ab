/*
 * Base for managers, with empty lifecycle hooks that GameFacade calls.
 */
using UnityEngine;

public class IManager
{
    public virtual void OnInit()
    {

    }

    public virtual void OnUpdate()
    {

    }

    public virtual void OnRelease()
    {

    }
}
