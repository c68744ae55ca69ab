/*
 * Player progress stored through PrefsTool: points, coins and best score, with adding and spending
 * done as a read followed by a write.
 */
using UnityEngine;

/// <summary>
/// 用户数据类
/// </summary>
public class UserData : IData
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
    /// 增加积分
    /// </summary>
    public void AddIntegral(int count)
    {
        int integral = GetIntegral();
        SetIntegral(integral + count);
    }

    /// <summary>
    /// 增加/扣除金币
    /// </summary>
    /// <returns></returns>
    public bool SetCoin(bool isAdd, int count)
    {
        // Adding always succeeds, while spending writes only when the balance covers it. Example:
        // with 100 coins, spending 30 leaves 70 and returns true, while spending 150 returns false
        // and leaves 100.
        if(isAdd)
        {
            int coin = GetCoin();
            SetCoin(coin + count);
            return true;
        }
        else
        {
            int coin = GetCoin();
            if(coin >= count)
            {
                SetCoin(coin - count);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 设置/获取积分
    /// </summary>
    public void SetIntegral(int count)
    {
        PrefsTool.SetIntegral(count);
    }

    public int GetIntegral()
    {
        return PrefsTool.GetIntegral();
    }

    /// <summary>
    /// Private overload that writes the raw balance with no check; outside code goes through
    /// SetCoin(bool, int).
    /// </summary>
    private void SetCoin(int count)
    {
        PrefsTool.SetCoin(count);
    }

    public int GetCoin()
    {
        return PrefsTool.GetCoin();
    }

    /// <summary>
    /// 设置/获取玩家最高分
    /// </summary>
    public int GetUserBestScore()
    {
        return PrefsTool.GetUserBestScore();
    }

    public void SetUserBestScore(int score)
    {
        PrefsTool.SetUserBestScore(score);
    }
}
