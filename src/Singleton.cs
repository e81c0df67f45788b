using UnityEngine;

/// <summary>
/// Base of the one-of-a-kind scripts of a scene. Instance is the object that woke last, else the one
/// found in the scene (null when the scene holds none).
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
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
            return instance;
        }
    }

    public virtual void Awake()
    {
        instance = this as T;
    }
}
