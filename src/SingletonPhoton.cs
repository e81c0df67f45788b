using UnityEngine;

/// <summary>
/// The same as SingletonGame, deriving from Photon.MonoBehaviour so that PUN's callbacks reach it.
/// </summary>
public class SingletonPhoton<T> : Photon.MonoBehaviour where T : UnityEngine.MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }

    public virtual void Awake()
    {
        instance = this as T;
    }
}
