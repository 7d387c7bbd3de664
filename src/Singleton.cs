using UnityEngine;

/// <summary>
/// One live instance per type, kept across scene loads; Instance creates it on a new GameObject
/// when there is none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    static T instance;

    public static bool isUsed => instance != null;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }

    public virtual void Awake()
    {
        instance = (T)this;
        DontDestroyOnLoad(gameObject);
    }
}
