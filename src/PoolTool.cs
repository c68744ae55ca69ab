using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that keeps one Pool per object name, creating it on the first Spawn of that name.
/// </summary>
public class PoolTool : UnityInstanceBase<PoolTool>
{
    private Dictionary<string, Pool> _pools = new Dictionary<string, Pool>();

    public GameObject Spawn(string path, string name)
    {
        GameObject go = null;
        if (_pools.ContainsKey(name))
        {
            // The lookup uses name only, so path matters only when a pool must instantiate a new
            // copy.
            go = _pools[name].Spawn(path, name);
        }
        else
        {
            Pool pool = new Pool();
            go = pool.Spawn(path, name);
            _pools.Add(name, pool);
        }
        return go;
    }

    public void UnSpawn(GameObject go)
    {
        if (go != null)
        {
            // Throws if no pool was ever created for the object's name.
            _pools[go.name].UnSpawn(go);
        }
    }

    public void Clear()
    {
        foreach (Pool pool in _pools.Values)
        {
            pool.Clear();
        }
    }
}
