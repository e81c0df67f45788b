// Stand-in for the Unity engine's host side (not a Unity API): the example and the tests play
// Unity with it, running frames, clicks, contacts and key releases, and resetting everything.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class UnityHost
    {
        // What Debug.Log and the engine's own messages wrote.
        public static readonly List<string> log = new List<string>();

        // An object as a scene holds it: its fields are set before it wakes.
        public static T Build<T>(string name, Action<T> setup = null, GameObject parent = null) where T : Component
        {
            var go = new GameObject(name);
            go.SetActive(false);
            if (parent != null)
                go.transform.SetParent(parent.transform);
            T c = go.AddComponent<T>();
            if (setup != null)
                setup(c);
            go.SetActive(true);
            return c;
        }

        // One frame: Start where due, physics, Update, then the coroutines and Invokes due.
        public static void Frame(float seconds)
        {
            Engine.Frame(seconds);
        }

        // A click on the object's collider, as Unity reports it.
        public static void Click(GameObject target)
        {
            if (!target.activeInHierarchy)
                return;
            foreach (MonoBehaviour c in target.components.OfType<MonoBehaviour>().ToList())
                if (c.enabled && !c.destroyed)
                    Messages.Call(c, "OnMouseUpAsButton");
        }

        // A trigger contact between two objects, reported to both.
        public static void Touch(GameObject a, GameObject b)
        {
            Report(a, b.GetComponent<Collider2D>());
            Report(b, a.GetComponent<Collider2D>());
        }

        static void Report(GameObject target, Collider2D other)
        {
            foreach (MonoBehaviour c in target.components.OfType<MonoBehaviour>().ToList())
                if (c.enabled && !c.destroyed && target.activeInHierarchy)
                    Messages.Call(c, "OnTriggerEnter2D", other);
        }

        // Input.GetKeyUp reports the key during the next frame.
        public static void ReleaseKey(KeyCode key)
        {
            Engine.keysUp.Add(key);
        }

        // An asset under a Resources path: a game object put here leaves the scene.
        public static void PutResource(string path, Object asset)
        {
            if (asset is GameObject go)
                Engine.roots.Remove(go);
            Engine.resources[path] = asset;
        }

        public static void Reset()
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Time.deltaTime = 0;
            AudioListener.volume = 1;
            log.Clear();
            PhotonNetwork.ResetStandIn();
            OnePF.OpenIAB.ResetStandIn();
            GooglePlayGames.PlayGamesPlatform.ResetStandIn();
        }
    }
}
