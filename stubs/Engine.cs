// Stand-in for the Unity engine: the player loop, scene loading and the UI components the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The host's side of the engine: it runs frames, keeps prefabs out of the scene and starts anew.
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();

        internal static T[] Live<T>() =>
            scene.Where(g => g && g.activeInHierarchy).SelectMany(g => g.components).Where(c => c).OfType<T>().ToArray();

        // A prefab is neither found nor updated until Instantiate copies it in.
        public static void Prefab(GameObject prefab) => scene.Remove(prefab);

        // One frame in Unity's order; the clock moves 1/60 s.
        public static void Frame()
        {
            Time.frameCount++;
            Physics2D.Step();
            foreach (var s in Live<MonoBehaviour>().Where(s => !s.awoken)) { s.awoken = true; s.Send("Awake"); }
            foreach (var s in Live<MonoBehaviour>().Where(s => !s.started)) { s.started = true; s.Send("Start"); }
            Call("Update");
            foreach (var s in scene.ToArray().SelectMany(g => g.components).OfType<MonoBehaviour>()) s.Resume();
            foreach (var a in Live<Animator>())
                try { if (a.gameObject.activeInHierarchy) a.Step(); } catch (Exception e) { Console.Error.WriteLine(e); }
            Call("LateUpdate");
            foreach (var d in doomed.Where(d => d.at <= Time.time)) d.obj.destroyed = true;
            doomed.RemoveAll(d => d.obj.destroyed);
            scene.RemoveAll(g => !g);
            SceneManager.Finish();
            Input.before = new HashSet<string>(Input.held);
        }

        static void Call(string message)
        {
            foreach (var s in Live<MonoBehaviour>()) if (s.started && s && s.gameObject.activeInHierarchy) s.Send(message);
        }

        // Destroys every object and sets the clock back, for a new game in the same process.
        public static void Reset()
        {
            foreach (var g in scene) g.destroyed = true;
            scene.Clear();
            doomed.Clear();
            Physics2D.Reset();
            SceneManager.loading = null;
            Time.frameCount = 0;
            Input.held.Clear();
            Input.before.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string loading;
        static Scene active;

        // Where the host builds the content of the scene that has just loaded.
        public static event Action<Scene> sceneLoaded;

        public static void LoadScene(string sceneName) => loading = sceneName;
        public static Scene GetActiveScene() => active;

        // At the end of the frame: every object that DontDestroyOnLoad does not keep is destroyed.
        internal static void Finish()
        {
            if (loading == null) return;
            foreach (var g in Engine.scene.Where(g => !g.Kept)) g.destroyed = true;
            Engine.scene.RemoveAll(g => !g);
            active = new Scene { name = loading };
            loading = null;
            sceneLoaded?.Invoke(active);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text;
        public UnityEngine.Color color = UnityEngine.Color.white;
    }
}
