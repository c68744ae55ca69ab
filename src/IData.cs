/*
 * Base for data classes, with empty lifecycle hooks that DataManager calls.
 */
using UnityEngine;

public class IData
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
