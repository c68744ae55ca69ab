/*
 * Gives any class with a parameterless constructor one shared instance, created on first access to
 * Instance and kept for the life of the program.
 */
using UnityEngine;

/// <summary>
/// 无继承单例格式（加泛型可复用）（Entity）
/// </summary>
/// <typeparam name="T"></typeparam>
public class ClassInstanceBase<T> where T : new()
{
    private static T intance;
    public static T Instance
    {
        get
        {
            if (intance == null)
            {
                //当实例为空时，创建实例
                intance = new T();//实例化工作
            }
            return intance;
        }
    }
}
