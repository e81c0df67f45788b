// Stand-in for the Unity engine's player loop: the scene, the life-cycle calls, coroutines,
// Invoke and one frame at a time, driven by UnityHost. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait, waited;
        internal int frame;
        internal bool done;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static string activeScene = "";
        // While a scene is being unloaded, its objects' OnDestroy sees the scene as not loaded.
        internal static bool unloading;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, MethodInfo method, float left)> invokes = new List<(MonoBehaviour, MethodInfo, float)>();
        static int frameCount;

        internal static IEnumerable<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in roots.ToList())
                Collect(root.transform, list);
            return list;
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.children)
                Collect(child, list);
        }

        internal static IEnumerable<Component> ActiveComponents()
        {
            return AllObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components.ToList()).Where(c => !c.destroyed);
        }

        // Awake once, then OnEnable, as Unity does when a component first becomes active.
        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Messages.Call(c, "Awake");
            }
            if (!c.destroyed && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
                Messages.Call(c, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c.destroyed)
                    continue;
                if (nowActive)
                    Wake(c);
                else if (c.awoken && c is Behaviour b && b.enabled)
                    Messages.Call(c, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.active)
                    ActiveChanged(child.gameObject, nowActive);
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go.destroyed)
                return;
            if (go.activeInHierarchy)
                ActiveChanged(go, false);
            Transform parent = go.transform.parent;
            if (parent != null)
                parent.children.Remove(go.transform);
            roots.Remove(go);
            Finish(go);
        }

        static void Finish(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c.awoken)
                    Messages.Call(c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToList())
                Finish(child.gameObject);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.awoken && c.gameObject.activeInHierarchy && c is Behaviour b && b.enabled)
                Messages.Call(c, "OnDisable");
            if (c.awoken)
                Messages.Call(c, "OnDestroy");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        // Copies the object with its children and each component's field values; references to
        // objects inside the copied tree point at their copies, as in Unity.
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            roots.Add(copy);
            if (position.HasValue)
                copy.transform.position = position.Value;
            if (rotation.HasValue)
                copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy)
                ActiveChanged(copy, true);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                // Copies every instance field, private ones included, whereas Unity's Instantiate
                // copies only serialized fields (public or marked SerializeField) and leaves the
                // others at their defaults.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        value = mapped;
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        var copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (copied.GetValue(i) is Object item && map.TryGetValue(item, out Object m))
                                copied.SetValue(m, i);
                        value = copied;
                    }
                    f.SetValue(to, value);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.frame = frameCount;
            co.waited = 0;
            if (!co.routine.MoveNext())
            {
                co.done = true;
                return;
            }
            // Only WaitForSeconds delays the next step. Any other yielded value, a nested
            // IEnumerator or Coroutine included, resumes on the next frame, whereas Unity waits
            // for a yielded coroutine to finish.
            co.wait = co.routine.Current is WaitForSeconds w ? w.seconds : 0;
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            MethodInfo method = Messages.Find(owner.GetType(), methodName, 0);
            if (method == null)
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
            else
                invokes.Add((owner, method, time));
        }

        static bool Running(Component c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy;
        }

        internal static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            foreach (MonoBehaviour b in ActiveComponents().OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken && !b.started).ToList())
            {
                if (!Running(b) || b.started)
                    continue;
                b.started = true;
                Messages.Call(b, "Start");
            }
            foreach (Rigidbody2D body in ActiveComponents().OfType<Rigidbody2D>().ToList())
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            foreach (MonoBehaviour b in ActiveComponents().OfType<MonoBehaviour>().Where(b => b.started).ToList())
                if (Running(b) && b.enabled)
                    Messages.Call(b, "Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || !Running(co.owner))
                {
                    coroutines.Remove(co);
                    continue;
                }
                if (co.frame == frameCount)
                    continue;
                co.waited += Time.deltaTime;
                if (co.waited >= co.wait)
                    Step(co);
                if (co.done)
                    coroutines.Remove(co);
            }
            foreach (var call in invokes.ToList())
            {
                invokes.Remove(call);
                float left = call.left - Time.deltaTime;
                if (call.owner.destroyed)
                    continue;
                if (left > 0)
                    invokes.Add((call.owner, call.method, left));
                else
                    Messages.Call(call.owner, call.method.Name);
            }
            keysUp.Clear();
        }

        internal static void LoadScene(string sceneName)
        {
            // The old scene's objects are destroyed at once, inside this call, whereas Unity's
            // SceneManager.LoadScene finishes loading in the next frame.
            unloading = true;
            foreach (GameObject root in roots.ToList())
                if (!root.keep)
                    DestroyTree(root);
            unloading = false;
            activeScene = sceneName;
            Debug.Log("Scene loaded: " + sceneName);
        }

        internal static void Reset()
        {
            unloading = true;
            foreach (GameObject root in roots.ToList())
                DestroyTree(root);
            unloading = false;
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            resources.Clear();
            keysUp.Clear();
            activeScene = "";
        }
    }
}
