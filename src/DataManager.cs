/*
 * Owns the user, stage and skin data objects and forwards init, update and release to each of them
 * in the same order.
 */
using UnityEngine;

/// <summary>
/// 数据管理中心
/// </summary>
public class DataManager : IManager
{
    /// <summary>
    /// 用户的数据类
    /// </summary>
    public UserData userData;

    /// <summary>
    /// 闯关的数据类
    /// </summary>
    public StageData stageData;

    /// <summary>
    /// 皮肤的数据类
    /// </summary>
    public SkinData skinData;

    public override void OnInit()
    {
        userData = new UserData();
        stageData = new StageData();
        skinData = new SkinData();

        userData.OnInit();
        stageData.OnInit();
        skinData.OnInit();
    }

    public override void OnUpdate()
    {
        // OnUpdate and OnRelease assume OnInit ran; before that the fields are null and these
        // calls throw.
        userData.OnUpdate();
        stageData.OnUpdate();
        skinData.OnUpdate();
    }

    public override void OnRelease()
    {
        userData.OnRelease();
        stageData.OnRelease();
        skinData.OnRelease();
    }
}
