// Stand-in for the game engine (UnityEngine), which cannot be had here: time, input, screen,
// application, logging, resources, audio, scenes, web requests and attributes, written for this
// project. Only what the game's code calls, plus host-facing setters (marked below).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        static float levelLoadTime;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// In this stub smoothDeltaTime returns the last step without smoothing, while Unity gives
        /// a smoothed frame time.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step;
            time += step;
        }

        internal static void LevelLoaded() { levelLoadTime = time; }

        internal static void Reset() { time = deltaTime = levelLoadTime = frameCount = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape = 27 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static Touch[] _touches = new Touch[0];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Touch[] touches { get { return _touches; } }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        // Host-facing: the fingers on the screen from the next frame on, and a key down for one frame.
        public static void SetTouches(params Touch[] touches) { _touches = touches; }
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        internal static void EndFrame() { keysDown.Clear(); }

        internal static void Reset()
        {
            _touches = new Touch[0];
            keysDown.Clear();
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static float dpi = 216;
    }

    public enum RuntimePlatform { OSXEditor, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public enum SystemLanguage { English, Russian, Unknown }

    public static class Application
    {
        static string _persistentDataPath;
        internal static readonly List<string> openedUrls = new List<string>();
        public static RuntimePlatform platform = RuntimePlatform.Android;
        /// <summary>
        /// isEditor is always false in this stub, while Unity reports true when running inside the
        /// editor.
        /// </summary>
        public static bool isEditor { get { return false; } }

        /// <summary>
        /// In this stub systemLanguage is a settable field, taken once from the current UI culture
        /// and limited to English, Russian or Unknown. In Unity it is a read-only property.
        /// </summary>
        public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian
            : CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "en" ? SystemLanguage.English : SystemLanguage.Unknown;

        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath == null) _persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; }
        }

        // Host-facing: the addresses asked to open, in order (there is no browser here).
        public static IList<string> OpenedUrls { get { return openedUrls; } }

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Debug.Log("OpenURL " + url);
        }

        public static void Quit() { Engine.Quit(); }

        public static string loadedLevelName { get { return Engine.activeScene; } }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoadAsync(name); }
    }

    public static class Debug
    {
        // Host-facing: where log lines go; none by default.
        public static TextWriter Output;
        public static bool isDebugBuild;

        public static void Log(object message, Object context = null) { if (Output != null) Output.WriteLine(message); }
        public static void LogError(object message, Object context = null) { if (Output != null) Output.WriteLine("Error: " + message); }
        /// <summary>
        /// This is an empty body, so this stub draws nothing, while Unity draws the line in the
        /// scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }

        internal static AudioClip FromWav(string file)
        {
            var bytes = File.ReadAllBytes(file);
            int channels = BitConverter.ToInt16(bytes, 22), rate = BitConverter.ToInt32(bytes, 24), bits = BitConverter.ToInt16(bytes, 34);
            var data = 12;
            while (data + 8 <= bytes.Length && System.Text.Encoding.ASCII.GetString(bytes, data, 4) != "data")
                data += 8 + BitConverter.ToInt32(bytes, data + 4);
            var size = BitConverter.ToInt32(bytes, data + 4);
            return new AudioClip(Path.GetFileNameWithoutExtension(file), size / (float)(channels * rate * bits / 8));
        }
    }

    public static class Resources
    {
        static string Folder(string path) { return Path.Combine(AppContext.BaseDirectory, "Resources", path); }

        /// <summary>
        /// This stub only reads files from a Resources folder beside the program: .wav files as
        /// AudioClip and files as TextAsset. Other requested types such as Sprite or Material give
        /// null, while Unity loads them.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var dir = Path.GetDirectoryName(Folder(path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : Read<T>(file);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Folder(path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Read<T>).Where(a => a != null).ToArray();
        }

        static T Read<T>(string file) where T : Object
        {
            if (typeof(T).IsAssignableFrom(typeof(AudioClip)) && file.EndsWith(".wav")) return AudioClip.FromWav(file) as T;
            if (typeof(T).IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) } as T;
            return null;
        }

        public static void UnloadUnusedAssets() { }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startTime;
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool mute;
        public float maxDistance = 500;

        /// <summary>
        /// isPlaying is worked out from Time.time and the clip length, and Play only logs a line.
        /// Unity actually plays the audio.
        /// </summary>
        public bool isPlaying { get { return playing && clip != null && (loop || Time.time < startTime + clip.length); } }

        public void Play() { PlayDelayed(0); }

        public void PlayDelayed(float delay)
        {
            if (clip != null) Debug.Log(string.Format(CultureInfo.InvariantCulture, "Sound: {0} at volume {1:0.00}", clip.name, mute ? 0 : volume));
            playing = true;
            startTime = Time.time + delay;
        }

        public void Stop() { playing = false; }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<KeyValuePair<string, string>> request;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form) { request = Send(url, form); }

        static async Task<KeyValuePair<string, string>> Send(string url, WWWForm form)
        {
            try
            {
                using (var response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields)))
                {
                    // Decoded as UTF-8 the way the engine's WWW.text is: a leading byte order mark stays in the text.
                    var body = System.Text.Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync());
                    return response.IsSuccessStatusCode ? new KeyValuePair<string, string>(body, null)
                        : new KeyValuePair<string, string>(body, (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                return new KeyValuePair<string, string>("", e.Message);
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return isDone ? request.Result.Key : ""; } }
        public string error { get { return isDone ? request.Result.Value : null; } }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    /// <summary>
    /// These attributes ignore their arguments in this stub, while Unity's RangeAttribute keeps min
    /// and max.
    /// </summary>
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }

        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene, buildIndex = Engine.activeIndex }; }

        internal static void Loaded()
        {
            if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset() { sceneLoaded = null; }
    }
}
