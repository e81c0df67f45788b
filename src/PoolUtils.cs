using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses objects by name: Despawn deactivates one and keeps it; Spawn takes a kept one of that name,
/// else instantiates what Resources holds under the name, then places and activates it.
/// </summary>
public static class PoolUtils
{
    private static readonly Dictionary<string, List<Transform>> pool = new Dictionary<string, List<Transform>>();
    private static readonly Dictionary<Transform, string> names = new Dictionary<Transform, string>();

    public static T Spawn<T>(string name, Vector3 position, Quaternion rotation)
    {
        return Spawn(name, position, rotation).GetComponent<T>();
    }

    public static Transform Spawn(string name, Vector3 position, Quaternion rotation)
    {
        List<Transform> kept = Kept(name);
        kept.RemoveAll(t => t == null);
        if (kept.Count == 0)
        {
            Transform made = Object.Instantiate(Resources.Load<GameObject>(name), position, rotation).transform;
            names[made] = name;
            made.gameObject.SetActive(true);
            return made;
        }
        Transform reused = kept[kept.Count - 1];
        kept.RemoveAt(kept.Count - 1);
        reused.position = position;
        reused.rotation = rotation;
        reused.gameObject.SetActive(true);
        return reused;
    }

    public static void Despawn(Transform obj)
    {
        obj.gameObject.SetActive(false);
        List<Transform> kept = Kept(names.ContainsKey(obj) ? names[obj] : obj.name);
        if (!kept.Contains(obj))
        {
            kept.Add(obj);
        }
    }

    private static List<Transform> Kept(string name)
    {
        if (!pool.ContainsKey(name))
        {
            pool[name] = new List<Transform>();
        }
        return pool[name];
    }
}
