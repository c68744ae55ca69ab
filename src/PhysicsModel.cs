using UnityEngine;

/// <summary>
/// Plain data record of physics tuning values, keyed by ID. It holds no behaviour of its own.
/// </summary>
public class PhysicsModel
{
    /// <summary>
    /// 数据ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 重力
    /// </summary>
    public float Gravity;

    /// <summary>
    /// 重力缩放
    /// </summary>
    public float GravityScale;

    /// <summary>
    /// 反弹强度
    /// </summary>
    public float Bounciness;

    /// <summary>
    /// 垂直力
    /// </summary>
    public float VerForce;

    /// <summary>
    /// 水平力
    /// </summary>
    public float HorForce;

}
