using UnityEngine;

/// <summary>
/// Component with one live instance; Instance makes it on a new GameObject when none is alive.
/// </summary>
public class MSingletonComponent<T> : MComponent, ISingletonComponent where T : MSingletonComponent<T>
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            // Unity's == also treats a destroyed instance as missing.
            if (s_Instance == null)
            {
                s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return s_Instance;
        }
    }

    bool ISingletonComponent.isSingletonObject
    {
        get { return ReferenceEquals(s_Instance, this); }
    }

    protected override void Awake()
    {
        base.Awake();
        s_Instance = (T)this;
    }
}
