// Stand-in for the Unity engine's services and plain components (Time, Input, Application, Debug,
// PlayerPrefs, WWW, SystemInfo, Social, audio, animation, 2D physics, renderers, textures):
// only the members the game's scripts, the example and the tests call. There is no renderer, sound
// or animation: textures, sprites and clips are blank placeholders, and what is asked is recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>
    /// What the player does in the coming frame; cleared after it, the phone then lies still.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration = new Vector3(0, 0, -1);
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount => touches.Length;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        internal static void Clear()
        {
            touches = new Touch[0];
            acceleration = new Vector3(0, 0, -1);
            keysDown.Clear();
        }
    }

    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static readonly List<string> openedURLs = new List<string>();

        public static void Quit() => Engine.Quit();

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Debug.Log("[open] " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "device-" + Environment.MachineName;
    }

    /// <summary>
    /// Kept in a file (PLAYERPREFS, else PlayerPrefs.json in the working folder), so a second start
    /// reads back what the first saved.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.json";
        static Dictionary<string, JsonElement> values;

        static Dictionary<string, JsonElement> Values =>
            values ??= File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }

        public static void SetString(string key, string value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, value);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;

        public static void DeleteAll()
        {
            values = new Dictionary<string, JsonElement>();
            File.Delete(path);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// A real HTTP GET, done when made; http_proxy, when set, is the proxy it goes through.
    /// </summary>
    public class WWW
    {
        public readonly string text, error;
        public readonly byte[] bytes;

        public WWW(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            HttpClientHandler handler = new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy == null ? null : new WebProxy(proxy) };
            try
            {
                using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5) })
                using (HttpResponseMessage reply = client.GetAsync(url).GetAwaiter().GetResult())
                {
                    bytes = reply.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    text = System.Text.Encoding.UTF8.GetString(bytes);
                    if (!reply.IsSuccessStatusCode)
                        error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
                text = string.Empty;
            }
        }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s);

        /// <summary>
        /// Takes the size of a PNG; its pixels stay blank.
        /// </summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (bytes != null && bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                texture.width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                texture.height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
            }
        }
    }

    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public int width, height;
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = "sprite" };
    }

    public class Material : Object
    {
        public Texture mainTexture = new Texture2D(1, 1);
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public string sortingLayerName;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public static readonly List<AudioClip> played = new List<AudioClip>();
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => played.Add(clip);
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public List<string> triggers { get; } = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>
    /// A box of the given size at the object's position.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider2D other)
        {
            Vector2 d = transform.position - other.transform.position;
            return Mathf.Abs(d.x) < (size.x + other.size.x) / 2 && Mathf.Abs(d.y) < (size.y + other.size.y) / 2;
        }
    }

    /// <summary>
    /// The Google Play leaderboard as the game reaches it; each report is kept and printed.
    /// </summary>
    public static class Social
    {
        public static readonly List<long> reported = new List<long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            reported.Add(score);
            Debug.Log("[leaderboard] " + board + " " + score);
            callback(true);
        }
    }

    public class SerializeField : Attribute { }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // ScoreManager names this namespace; Social itself is in UnityEngine.
    public enum TimeScope { Today, Week, AllTime }
}
