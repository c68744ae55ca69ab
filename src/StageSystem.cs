/// <summary>
/// Records cleared stages: Cast hands the stage id to SetPassStageIds, which fetches that stage's
/// config and then stores the id through StageData.SetPassStageIds. The lifecycle overrides only
/// call ISystem's empty hooks.
/// </summary>
public class StageSystem : ISystem
{
    StageData stageData
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.dataMng.stageData;
        }
    }
    Player player
    {
        get
        {
            return ClassInstanceBase<Player>.Instance;
        }
    }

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
    /// 过关
    /// </summary>
    public void Cast(int stageId)
    {
        SetPassStageIds(stageId);
    }

    /// <summary>
    /// 设置通过的关卡
    /// </summary>
    public void SetPassStageIds(int stageId)
    {
        StageModel stageModel = stageData.GetStageConfig(stageId);//取出当前关卡

        stageData.SetPassStageIds(stageId);
    }
}
