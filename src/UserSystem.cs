/*
 * Wraps user data for skin purchases and best scores. BuySkin asks userData.SetCoin to spend the
 * skin's Value and unlocks the skin only when that call reports success; otherwise it shows a
 * not-enough-money message. SetUserBestScore keeps a new score only when it beats the stored one.
 */
using LitJson;

public class UserSystem : ISystem
{
    SkinData skinData
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.dataMng.skinData;
        }
    }
    UserData userData
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.dataMng.userData;
        }
    }

    /// <summary>
    /// 购买皮肤
    /// </summary>
    public bool BuySkin(SkinModel skinModel)
    {
        bool isOk = userData.SetCoin(false, skinModel.Value);//用金币购买
        if (isOk)
        {
            skinData.SetPassSkinIds(skinModel.ID);//设置这个皮肤为可用
            return true;
        }
        else
        {
            MessageTool.ShowMessage("您的金钱不足", ColorType.White);
            return false;
        }
    }

    /// <summary>
    /// 获得单个玩家的最高分
    /// </summary>
    public int GetUserBestScore()
    {
        return userData.GetUserBestScore();
    }
    /// <summary>
    /// 战斗结束后记录玩家最高分
    /// </summary>
    public void SetUserBestScore(int score)
    {
        
        int bestScore = userData.GetUserBestScore();
        // An equal score leaves the record unchanged.
        if (score > bestScore)
        {
            userData.SetUserBestScore(score);
        }
    }

}
