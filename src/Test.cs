/*
 * Declares JSON payload shapes for advert and purchase messages as serializable classes nested in
 * a MonoBehaviour. Each message pairs an integer FucID with a Data object. AdvertData carries the
 * HaveAdvert and AdvertOver flags along with Code, and PayData carries OrderID, Amount, Attach and
 * Code. JsonUtility serializes their public fields.
 */
using System;
using UnityEngine;

public class Test : MonoBehaviour {
    void Start () {

    }
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// 1.unity发送广告JSON序列化数据
    /// </summary>
    [Serializable]
    public class AdvertJson
    {
        public int FucID;
        public AdvertData Data;
    }
    [Serializable]
    public class AdvertData
    {
        public int ID;
        public string Name;
        public string Dec;
        public bool HaveAdvert;
        public bool AdvertOver;
        public string Code;
    }

    /// <summary>
    /// 2.unity发送购买JSON序列化数据
    /// </summary>
    [Serializable]
    public class PayJson
    {
        public int FucID;
        public PayData Data;
    }
    [Serializable]
    public class PayData
    {
        public int ID;
        public string OrderID;
        public int Amount;
        public string Name;
        public string Dec;
        public string Attach;
        public string Code;
    }
}
