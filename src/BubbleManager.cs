/*
 * Tracks bubble objects without duplicates and destroys them all at once in ClearBubble.
 */
using System.Collections.Generic;
using UnityEngine;

public class BubbleManager : IManager
{
    private List<GameObject> bubbleList = new List<GameObject>();

    public override void OnInit()
    {

    }

    public override void OnUpdate()
    {

    }

    public override void OnRelease()
    {

    }

    public void AddBubble(GameObject go)
    {
        if (!bubbleList.Contains(go))
        {
            bubbleList.Add(go);
        }
    }

    public List<GameObject> GetBubbleList()
    {
        return bubbleList;
    }

    public void ClearBubble()
    {
        if(bubbleList != null)
        {
            foreach(var go in bubbleList)
            {
                // Bubbles are destroyed outright rather than returned to PoolTool, and the list is
                // then emptied so it holds no destroyed references.
                GameObject.Destroy(go);
            }
        }
        bubbleList.Clear();
    }
}
