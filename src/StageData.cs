/*
 * Stage access mirrors SkinData: definitions come from XmlTool's stageConfig, and unlocked stage
 * ids are kept through PrefsTool as a '|'-joined string, with "None" meaning none.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡数据类
/// </summary>
public class StageData : IData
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
    /// 获取单个关卡信息
    /// </summary>
    public StageModel GetStageConfig(int stageId)
    {
        // Throws KeyNotFoundException for an unknown stage id.
        return ClassInstanceBase<XmlTool>.Instance.stageConfig[stageId];
    }

    /// <summary>
    /// 获取关卡字典信息
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, StageModel> GetStageConfig()
    {
        return ClassInstanceBase<XmlTool>.Instance.stageConfig;
    }


    /// <summary>
    /// 设置已解锁关卡信息
    /// </summary>
    public void SetPassStageIds(int stageId)
    {
        string str = PrefsTool.GetPassStageIds();

        if (str != "None")
        {
            string[] temp = str.Split('|');
            List<int> passStageIds = new List<int>();
            for (int i = 0; i < temp.Length; i++)
            {
                passStageIds.Add(int.Parse(temp[i]));
            }
            // Parsing and the Contains check keep an id from being handed to PrefsTool twice; for
            // example, with "1|2" stored, stageId 2 writes nothing.
            if (!passStageIds.Contains(stageId))
            {
                PrefsTool.SetPassStageIds(stageId);
            }
        }
        else
        {
            PrefsTool.SetPassStageIds(stageId);
        }
    }

    /// <summary>
    /// 获取已解锁关卡信息
    /// </summary>
    public List<int> GetPassStageIds()
    {
        string str = PrefsTool.GetPassStageIds();
        if (str != "None")
        {
            string[] temp = str.Split('|');
            List<int> passStageIds = new List<int>();
            for (int i = 0; i < temp.Length; i++)
            {
                passStageIds.Add(int.Parse(temp[i]));
            }
            return passStageIds;
        }
        // Returns null when nothing is unlocked; parsing above throws FormatException on a
        // non-numeric piece.
        return null;
    }
}
