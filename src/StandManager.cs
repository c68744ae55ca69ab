/*
 * Tracks the stand objects in play, without duplicates, plus which one is current, and tears them
 * all down in ClearStand.
 */
using System.Collections.Generic;
using UnityEngine;

public class StandManager : IManager
{
    private IStand curStand;
    private List<GameObject> standList = new List<GameObject>();

    public override void OnInit()
    {

    }

    public override void OnUpdate()
    {

    }

    public override void OnRelease()
    {

    }

    public void SetCurStand(IStand stand)
    {
        curStand = stand;
    }

    public IStand GetCurStand()
    {
        return curStand;
    }

    public void AddStand(GameObject go)
    {
        if (!standList.Contains(go))
        {
            standList.Add(go);
        }
    }

    public List<GameObject> GetStandList()
    {
        return standList;
    }

    public void ClearStand()
    {
        if( standList != null)
        {
            foreach(var go in standList)
            {
                // Each object loses its IStand script, goes back to PoolTool and is then
                // destroyed, in that order.
                RemoveComponent<IStand>(go);
                PoolTool.Instance.UnSpawn(go);
                GameObject.Destroy(go);
            }
            // The current stand is cleared together with the list, so GetCurStand returns null
            // afterwards.
            curStand = null;
            standList.Clear();
        }
    }

    /// <summary>
    /// The Object constraint means IStand must derive from UnityEngine.Object for this call to
    /// compile.
    /// </summary>
    private void RemoveComponent<T>(GameObject go) where T : Object
    {
        T _script = go.GetComponent<T>();
        if(_script != null)
        {
            GameObject.Destroy(_script);
        }
    }

}
