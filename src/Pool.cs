/*
 * Keeps inactive copies of one prefab for reuse. Spawn reuses the first stored copy or
 * instantiates a new one from Resources, and UnSpawn parks and deactivates a copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pool
{
    private List<GameObject> _avaliables = new List<GameObject>();

    /// <summary>
    /// 获取对象，如果当前可用列表中存在对象即返回可用列表中的对象，不存在创建一个新的对象并返回。
    /// </summary>
    /// <returns></returns>
    public GameObject Spawn(string path, string name)
    {
        GameObject go = null;

        if (_avaliables.Count <= 0)
        {
            go = Object.Instantiate(Resources.Load(path + name)) as GameObject;
            // Renaming drops the "(Clone)" suffix, so the name matches the key PoolTool uses to
            // find this pool on UnSpawn.
            go.name = name;
        }
        else
        {
            go = _avaliables[0];
            go.SetActive(true);
            _avaliables.Remove(go);
        }

        return go;
    }

    /// <summary>
    /// 回收对象。
    /// </summary>
    public void UnSpawn(GameObject go)
    {
        // The object is moved far off-screen as well as deactivated.
        go.transform.position = new Vector3(-100f, -1000f, -100f);
        go.SetActive(false);
        _avaliables.Add(go);
    }

    /// <summary>
    /// 清理池数据。
    /// </summary>
    public void Clear()
    {
        // Only forgets the stored copies; they are not destroyed.
        _avaliables.Clear();
    }
}
