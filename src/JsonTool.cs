using DebugTool;
using UnityEngine;

/// <summary>
/// Json数据存储工具
/// </summary>
public class JsonTool
{
    private void Start()
    {
        Test();
    }

    /// <summary>
    /// Json定义测试类中的写法
    /// </summary>
    private void Test()
    {
        //Json定义
        JsonTool.AdvertJson jsonDebugTest = new JsonTool.AdvertJson();
        // JsonUtility writes only the public fields of [Serializable] types, so the nested
        // AdvertData needs the attribute too.
        string testStr = JsonUtility.ToJson(jsonDebugTest);


        //强制转换json格式，读文件
        string readStr = Resources.Load<TextAsset>("JsonTest").text;
        // JsonUtility matches JSON keys to field names. Keys that are absent leave those fields at
        // their defaults.
        JsonTool.AdvertJson readData = JsonUtility.FromJson<JsonTool.AdvertJson>(readStr);
        Debuger.LogError(readData.FucID + "--->");
        Debuger.LogError(readData.Data.Name + "--->");
        Debuger.LogError(readData.Data.Dec + "--->");
    }



    /// <summary>
    /// 广告数据类型
    /// </summary>
    [System.Serializable]
    public class AdvertJson
    {
        /// <summary>
        /// 功能标识符ID
        /// </summary>
        public int FucID;
        /// <summary>
        /// 广告数据
        /// </summary>
        public AdvertData Data;
    }

    /// <summary>
    /// 广告数据类型
    /// </summary>
    [System.Serializable]
    public class AdvertData
    {
        /// <summary>
        /// 出现广告类型的ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 名字
        /// </summary>
        public string Name;
        /// <summary>
        /// 描述
        /// </summary>
        public string Dec;
        /// <summary>
        /// 现在是否有广告
        /// </summary>
        public bool HaveAdvert;
        /// <summary>
        /// 这次广告返回是否成功
        /// </summary>
        public bool AdvertOver;
    }


}
