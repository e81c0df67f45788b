using UnityEngine;

/// <summary>
/// A Singleton that scenes may lack: Instance makes a new object holding a T when there is none.
/// </summary>
public class SingletonGame<T> : Singleton<T> where T : MonoBehaviour
{
    public new static T Instance
    {
        get
        {
            T found = Singleton<T>.Instance;
            if (found == null)
            {
                found = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return found;
        }
    }
}
