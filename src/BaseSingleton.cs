using UnityEngine;

/// <summary>
/// 单例组件基类：Instance 找到或创建唯一的 T（放在以类型命名的 GameObject 上），并只调用一次 Initialize
/// </summary>
public class BaseSingleton<T> : MonoBehaviour where T : BaseSingleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // Unity's null check is also true for a destroyed object. A destroyed instance is
            // therefore replaced, and Initialize runs again for the new one.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                _instance.Initialize();
            }
            return _instance;
        }
    }

    protected virtual void Initialize()
    {
    }
}
