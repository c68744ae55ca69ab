/*
 * Persists per-user progress in Unity PlayerPrefs. Every key is built as "User" + userId + a
 * suffix, so with the id 1001 the integral key is "User1001Integral". Integral and per-skin values
 * are read, added to and written back, while coin, best score and using-skin id are plain
 * overwrites. Passed stages and unlocked skins are each kept as one string of ids joined by '|'.
 * Each getter falls back to 0, or to "None" for the id lists, when its key has never been written.
 */
using UnityEngine;


/// <summary>
/// 本地存储工具
/// </summary>
public class PrefsTool
{
    /// <summary>
    /// 用户id
    /// </summary>
    private static int userId = 1001;

    /// <summary>
    /// 存储积分数据
    /// </summary>
    /// <param name="count">存储积分数量</param>
    public static void SetIntegral(int count)
    {
        // count is added to the stored total, so a negative count lowers it; the sum is ordinary
        // int addition and wraps past int.MaxValue in the default unchecked context.
        var key = "User" + userId + "Integral";
        if (PlayerPrefs.HasKey(key))
        {
            int _count = PlayerPrefs.GetInt(key);
            PlayerPrefs.SetInt(key, _count + count);
        }
        else
        {
            // The first write stores count as it is, the same result as adding it to 0.
            PlayerPrefs.SetInt(key, count);
        }
    }


    /// <summary>
    /// 获取积分数据
    /// </summary>
    public static int GetIntegral()
    {
        var key = "User" + userId + "Integral";
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        else
        {
            // A missing key reads as 0, the same starting point SetIntegral assumes.
            return 0;
        }
    }

    /// <summary>
    /// 存储金币信息
    /// </summary>
    public static void SetCoin(int count)
    {
        var key = "User" + userId + "Coin";
        // Overwrites rather than adds, unlike SetIntegral: SetCoin(50) after a stored 100 leaves
        // 50.
        PlayerPrefs.SetInt(key, count);
    }

    /// <summary>
    /// 获取金币数据
    /// </summary>
    public static int GetCoin()
    {
        var key = "User" + userId + "Coin";
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 获取历史最高分数据
    /// </summary>
    public static int GetUserBestScore()
    {
        var key = "User" + userId + "BestScore";
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 设置历史最高分数据
    /// </summary>
    public static void SetUserBestScore(int score)
    {
        var key = "User" + userId + "BestScore";
        // No comparison with the current best is made here, so a lower score passed in replaces
        // the stored one.
        PlayerPrefs.SetInt(key, score);
    }





    /// <summary>
    /// 通过获取关卡数据
    /// </summary>
    /// <param name="stageId">关卡Id</param>
    public static void SetPassStageIds(int stageId)
    {
        string key = "User" + userId + "StageIds";
        if (PlayerPrefs.HasKey(key))
        {
            string finalStr = PlayerPrefs.GetString(key);
            // Appends with a '|' separator and no duplicate check: passing 3, then 5, then 3
            // stores "3|5|3".
            PlayerPrefs.SetString(key, finalStr + "|" + stageId);
        }
        else
        {
            // The first id is stored without a separator, so the string never starts with '|'.
            PlayerPrefs.SetString(key, stageId.ToString());
        }
    }

    /// <summary>
    /// 获取通关关卡的序号
    /// </summary>
    /// <returns></returns>
    public static string GetPassStageIds()
    {
        string key = "User" + userId + "StageIds";
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }
        else
        {
            // Returns the text "None" rather than an empty string when nothing is stored, so
            // callers reading the list must treat it as a no-data marker.
            return "None";
        }
    }

    /// <summary>
    /// 使用皮肤配置
    /// </summary>
    public static void SetUsingSkinId(int skinId)
    {
        string key = "User" + userId + "UsingSkinId";
        PlayerPrefs.SetInt(key, skinId);
    }


    /// <summary>
    /// 取出皮肤的id
    /// </summary>
    public static int GetUsingSkinId()
    {
        string key = "User" + userId + "UsingSkinId";
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        else
        {
            return 0;
        }
    }


    /// <summary>
    /// 设置已经解锁皮肤配置
    /// </summary>
    public static void SetPassSkinIds(int skinId)
    {
        string key = "User" + userId + "SkinIds";
        if (PlayerPrefs.HasKey(key))
        {
            string finalStr = PlayerPrefs.GetString(key);
            // Same '|'-joined format as the stage list; a skin passed in twice appears twice.
            PlayerPrefs.SetString(key, finalStr + "|" + skinId);
        }
        else
        {
            PlayerPrefs.SetString(key, skinId.ToString());
        }
    }


    /// <summary>
    /// 取出皮肤的id
    /// </summary>
    public static string GetPassSkinIds()
    {
        string key = "User" + userId + "SkinIds";
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }
        else
        {
            // Same "None" marker as GetPassStageIds.
            return "None";
        }
    }

    /// <summary>
    /// 存储当前皮肤游玩数值
    /// </summary>
    /// <param name="skinId">皮肤id</param>
    /// <param name="valueCount">数值大小</param>
    /// <param name="isAdd">数值是不是添加处理</param>
    public static void SetSkinValue(int skinId, int valueCount, bool isAdd = true)
    {
        // One key per skin, formed by appending the skin id: skin 7 uses
        // "User1001SkinValueCount7".
        string key = "User" + userId + "SkinValueCount" + skinId;
        if (PlayerPrefs.HasKey(key))
        {
            int nowValueCount = PlayerPrefs.GetInt(key);
            // With isAdd true, a stored 4 plus valueCount 3 gives 7; with isAdd false the stored
            // value is replaced by 3.
            if (isAdd)
            {
                PlayerPrefs.SetInt(key, valueCount + nowValueCount);
            }
            else
            {
                PlayerPrefs.SetInt(key, valueCount);
            }
        }
        else
        {
            // A missing key stores valueCount directly, whatever isAdd is.
            PlayerPrefs.SetInt(key, valueCount);
        }
    }

    /// <summary>
    /// 获取皮肤的相应解决条件的当前数值
    /// </summary>
    /// <param name="skinId"></param>
    /// <returns></returns>
    public static int GetSkinValue(int skinId)
    {
        string key = "User" + userId + "SkinValueCount" + skinId;
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        else
        {
            return 0;
        }
    }

}
