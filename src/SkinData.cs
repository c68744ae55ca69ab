/*
 * Skin access is split two ways: static skin definitions come from the XmlTool singleton's
 * skinConfig dictionary, while player state (skin in use, unlocked skins, per-skin values) is read
 * and written through PrefsTool. Unlocked ids are stored as one string of ids joined by '|', with
 * "None" meaning that none are unlocked.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 皮肤数据类
/// </summary>
public class SkinData : IData
{
    public override void OnInit()
    {
        base.OnInit();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void OnRelease()
    {
        base.OnRelease();
    }

    /// <summary>
    /// 获取单个皮肤信息
    /// </summary>
    /// <param name="skinId"></param>
    /// <returns></returns>
    public SkinModel GetSkinConfig(int skinId)
    {
        // The dictionary indexer throws KeyNotFoundException for an id that is not in the config.
        return ClassInstanceBase<XmlTool>.Instance.skinConfig[skinId];
    }

    /// <summary>
    /// 获取皮肤字典
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, SkinModel> GetSkinConfig()
    {
        return ClassInstanceBase<XmlTool>.Instance.skinConfig;
    }

    /// <summary>
    /// 设置当前使用皮肤
    /// </summary>
    public void SetUsingSkinId(int skinId)
    {
        PrefsTool.SetUsingSkinId(skinId);
    }

    /// <summary>
    /// 获得当前使用皮肤Id
    /// </summary>
    /// <returns></returns>
    public int GetUsingSkinId()
    {
        return PrefsTool.GetUsingSkinId();
    }

    /// <summary>
    /// 设置已解锁皮肤
    /// </summary>
    public void SetPassSkinIds(int skinId)
    {
        // Example: with "1|3" stored, skinId 3 makes no write, while skinId 2 is handed to
        // PrefsTool. A stored "None" always leads to a write.
        string str = PrefsTool.GetPassSkinIds();

        if (str != "None")
        {
            string[] temp = str.Split('|');
            List<int> passSkinIds = new List<int>();
            for (int i = 0; i < temp.Length; i++)
            {
                // int.Parse throws FormatException if any piece between '|' is not a whole number.
                passSkinIds.Add(int.Parse(temp[i]));
            }
            if (!passSkinIds.Contains(skinId))
            {
                PrefsTool.SetPassSkinIds(skinId);
            }
        }
        else
        {
            PrefsTool.SetPassSkinIds(skinId);
        }
    }

    /// <summary>
    /// 获取已解锁皮肤
    /// </summary>
    /// <returns></returns>
    public List<int> GetPassSkinIds()
    {
        string str = PrefsTool.GetPassSkinIds();
        if (str != "None")
        {
            string[] temp = str.Split('|');
            List<int> passSkinIds = new List<int>();
            for (int i = 0; i < temp.Length; i++)
            {
                passSkinIds.Add(int.Parse(temp[i]));
            }
            return passSkinIds;
        }
        // Returns null, not an empty list, when nothing is unlocked, so callers must check for it.
        return null;
    }

    /// <summary>
    /// 设置单个皮肤值
    /// </summary>
    public void SetSkinValue(int skinId, int valueCount, bool isAdd = true)
    {
        PrefsTool.SetSkinValue(skinId, valueCount, isAdd);
    }

    /// <summary>
    /// 获得单个皮肤值
    /// </summary>
    public int GetSkinValue(int skinId)
    {
        return PrefsTool.GetSkinValue(skinId);
    }
}
