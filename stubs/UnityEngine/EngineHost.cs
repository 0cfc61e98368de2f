// The host-facing side of the engine stand-in (not engine API): what the player and the tests
// use to load scenes, register prefabs and text assets, run frames, and act as the user.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameLength = 1f / 30f;

        /// <summary>Where the stand-ins print what the device would show (URLs, toasts, dialogs...).</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Where Debug messages go; Log-level ones only when VerboseLog is set.</summary>
        public static Action<string> LogOutput = Console.Error.WriteLine;
        public static bool VerboseLog = Environment.GetEnvironmentVariable("UNITY_VERBOSE") == "1";
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested { get; internal set; }

        public static void Print(string line) => Output?.Invoke(line);

        internal static void Log(string level, object message)
        {
            if (level == "Log" && !VerboseLog) return;
            LogOutput?.Invoke("[" + level + "] " + message);
        }

        /// <summary>An exception thrown by game code: logged and kept, and the frame goes on, as in the engine.</summary>
        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            LogOutput?.Invoke("[Exception] " + e);
        }

        /// <summary>Clears every object, asset, scene and the clock; data is kept under the given folder.</summary>
        public static void Reset(string persistentDataPath = null)
        {
            Engine.Clear();
            Engine.Scenes.Clear();
            Resources.Registered.Clear();
            Time.Reset();
            Exceptions.Clear();
            QuitRequested = false;
            if (persistentDataPath != null) Application.persistentDataPath = persistentDataPath;
        }

        public static string ResourceFolder { get => Resources.Folder; set => Resources.Folder = value; }
        public static void RegisterScene(string name, Action build) => Engine.Scenes[name] = build;
        public static void RegisterResource(string path, Object asset) => Resources.Registered[path] = asset;

        /// <summary>Objects created inside this scope are assets (prefabs): they never wake up.</summary>
        public static IDisposable AssetScope() { Engine.AssetScope++; return new Scope(() => Engine.AssetScope--); }

        public static void LoadScene(string name) => Engine.LoadScene(name);
        public static IReadOnlyList<GameObject> Roots => Engine.Roots();

        public static void Step(float dt = FrameLength) => Engine.Frame(dt);
        public static void Run(float seconds, float dt = FrameLength)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Engine.Frame(dt);
        }

        /// <summary>Finds an object by a path from a root, inactive ones too.</summary>
        public static GameObject Find(string path)
        {
            var parts = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (var root in Engine.Roots().Where(r => r.name == parts[0]))
            {
                var t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        /// <summary>Pointer down, click when the button can be clicked, pointer up; returns whether it clicked.</summary>
        public static bool Press(Selectable control)
        {
            var go = control.gameObject;
            var data = new PointerEventData(null);
            bool usable = go.activeInHierarchy && control.IsInteractable();
            if (!go.activeInHierarchy) return false;
            Guard(() =>
            {
                foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
                if (usable) foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
                foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
            });
            return usable;
        }

        public static bool SetToggle(Toggle toggle, bool isOn)
        {
            if (!toggle.gameObject.activeInHierarchy || !toggle.IsInteractable()) return false;
            Guard(() => toggle.isOn = isOn);
            return true;
        }

        /// <summary>Runs what a user's action sets off; an exception is logged and kept, as the engine does.</summary>
        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        /// <summary>A touch at a point of the screen, seen by Input during the next frame.</summary>
        public static void Tap(Vector2 screenPoint) => Input.Tap(screenPoint);
        public static void PressKey(KeyCode key) => Input.PressKey(key);

        public static void Pause(bool paused)
        {
            foreach (var mb in Engine.ActiveBehaviours()) Messages.Invoke(mb, "OnApplicationPause", paused, true);
        }

        /// <summary>An animation event: after the trigger (or "" for the entry state), the method is called after the delay.</summary>
        public static void AddClipEvent(Animator animator, string trigger, float delay, string method) =>
            animator.AddClipEvent(trigger, delay, method);

        sealed class Scope : IDisposable
        {
            readonly Action _end;
            public Scope(Action end) { _end = end; }
            public void Dispose() => _end();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the start of the next frame, as the engine does.</summary>
        public static void LoadScene(string sceneName) => Engine.PendingScene = sceneName;
    }
}
