/*
 * Singleton base for components. Instance returns the last instance whose Awake ran. When none
 * exists, or it was destroyed, Instance creates a new GameObject named after the type and adds the
 * component to it.
 */
using UnityEngine;

//整体的思路：
//1. 定义一个T类型的静态变量instance
//2. 定义一个Instance静态属性，外部可以通过它来访问instance的值
//3. 使用Awake函数，提前存储实例，保证实例的唯一性。如果其他脚本继承此Instance，使用虚函数，用virtual让其他子类重写此函数
//4. 在子类中将自身实例传递给父类名为instance的变量中
//5. 将定义好的Instance单例模式脚本存储为公共继承类
public class UnityInstanceBase<T> : MonoBehaviour where T : UnityInstanceBase<T>
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                //创建一个新的对象
                GameObject tempObj = new GameObject(typeof(T) + "(Instance)");
                //将此脚本挂载到这个物体上
                instance = tempObj.AddComponent<T>();
            }
            return instance;
        }
    }

    //提前为instance赋值，保证实例的唯一性。
    //其他调用脚本如果有定义Awake方法，需要重写此部分代码。
    protected virtual void Awake()
    {
        // Subclasses that override Awake must call base.Awake, or Instance will not see the copy
        // in the scene.
        instance = this as T;
    }

}
