// Stand-in for the Unity engine: time, screen, application, input, scenes, resources, logging and
// the immediate-mode GUI. Members the player sets are marked as the stand-in's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static float dpi;
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, LinuxPlayer, LinuxEditor, IPhonePlayer, Android }

    public static class Application
    {
        public static bool isPlaying = true;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate;
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        public static void Quit() { Engine.quit = true; }

        /// <summary>Writes a blank one-pixel PNG image.</summary>
        public static void CaptureScreenshot(string path)
        {
            string folder = Path.GetDirectoryName(path);
            if (folder != "") Directory.CreateDirectory(folder);
            File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class LayerMask
    {
        static List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        /// <summary>Project layers get the next free user layer on first use.</summary>
        public static int NameToLayer(string name)
        {
            // Unlike Unity, which returns -1 for a name that is not defined, any unknown name is
            // appended here, so with the eight starting entries the first new name gets 8.
            if (!layers.Contains(name)) layers.Add(name);
            return layers.IndexOf(name);
        }
    }

    public enum KeyCode
    {
        None, Space, Escape, Return, Tab, Backspace, LeftShift, RightShift, LeftControl, LeftArrow, RightArrow, UpArrow, DownArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6,
        JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13,
        JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        // The stand-in's own: what the player holds, presses this frame, points at and touches.
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool[] mouseHeld = new bool[3];
        public static bool[] mousePressed = new bool[3];
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode k) { return held.Contains(k) || pressed.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return pressed.Contains(k); }
        public static bool anyKey { get { return held.Count + pressed.Count > 0 || mouseHeld.Any(b => b) || anyKeyDown; } }
        public static bool anyKeyDown { get { return pressed.Count > 0 || mousePressed.Any(b => b); } }
        public static bool GetMouseButton(int button) { return mouseHeld[button] || mousePressed[button]; }
        public static bool GetMouseButtonDown(int button) { return mousePressed[button]; }
        /// <summary>
        /// An axis name that was never set gives 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int i) { return touches[i]; }

        internal static void endFrame()
        {
            pressed.Clear();
            Array.Clear(mousePressed, 0, 3);
        }
        internal static void clear()
        {
            endFrame();
            held.Clear();
            Array.Clear(mouseHeld, 0, 3);
            axes.Clear();
            touches.Clear();
        }
    }

    public class AsyncOperation
    {
        internal int scene = -1;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Holds at 0.9 until done, whereas Unity's progress rises from 0 towards 0.9 while the
        /// scene loads.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0.9f; } }
        /// <summary>While false the loaded scene waits; once true it is activated at the end of the frame.</summary>
        public bool allowSceneActivation = true;
    }

    public static class Resources
    {
        /// <summary>The stand-in's own: assets the player puts under a Resources path.</summary>
        public static Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();
        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.TryGetValue(path, out List<Object> list) ? list.OfType<T>().ToArray() : new T[0];
        }
        /// <summary>
        /// Returns an operation that is already done, unlike Unity, where unloading runs over later
        /// frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { Console.WriteLine(message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogException(Exception e) { Console.WriteLine(e); }
    }

    public class GUILayoutOption { }

    public static class GUI
    {
        /// <summary>
        /// Starts as all zeros in this stub, unlike Unity, where the default background colour is
        /// white.
        /// </summary>
        public static Color backgroundColor;
    }

    public static class GUILayout
    {
        /// <summary>The stand-in's own: the labels and buttons of the last frame, and the button the player presses.</summary>
        public static List<string> shown = new List<string>();
        public static string pressed;

        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
        public static Vector2 BeginScrollView(Vector2 position, params GUILayoutOption[] options) { return position; }
        public static void EndScrollView() { }
        public static void Space(float pixels) { }
        public static void Label(string text, params GUILayoutOption[] options) { shown.Add(text); }
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            shown.Add("[" + text + "]");
            return text == pressed;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.scenes.Count; } }
        public static Scene GetActiveScene()
        {
            int i = Engine.activeScene;
            return new Scene { buildIndex = i, name = i < 0 ? "" : Engine.scenes[i].name };
        }
        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(int index) { Engine.loadRequest = index; }
        public static AsyncOperation LoadSceneAsync(int index)
        {
            AsyncOperation operation = new AsyncOperation { scene = index };
            Engine.loading.Add(operation);
            return operation;
        }
    }
}
