// Stand-in for the Unity engine (not available on these machines): attributes, logging, Resources
// read from the game's own files, PlayerPrefs kept in a file, JsonUtility over Newtonsoft.Json,
// sprites and textures, and AndroidJavaClass calling the stand-in registered for a Java class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public static class Debug
    {
        /// <summary>Where the game's logs go; the player sends them to stderr.</summary>
        public static TextWriter Out = Console.Error;

        public static void Log(object message) => Out.WriteLine(message);
        public static void LogWarning(object message) => Out.WriteLine("Warning: " + message);
        public static void LogError(object message) => Out.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Out.WriteLine("Exception: " + e);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
    }

    public static class Resources
    {
        /// <summary>The game's Resources folder, copied beside the build.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Loads a text asset by its path under Resources, without the file extension, as Unity does.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Only text loads in this stub: a Sprite, Texture2D or any other asset type gives
            // null, where Unity would load it.
            if (typeof(T) != typeof(TextAsset) && typeof(T) != typeof(Object)) return null;
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault();
            return file == null ? null : (T)(Object)new TextAsset(File.ReadAllText(file));
        }
    }

    /// <summary>Kept in a JSON file, so a second start of the player remembers.</summary>
    public static class PlayerPrefs
    {
        static string _path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
        static Dictionary<string, JToken> _values;

        public static string FilePath
        {
            get => _path;
            set { _path = value; _values = null; }
        }

        static Dictionary<string, JToken> Values
        {
            get
            {
                if (_values == null)
                    _values = File.Exists(_path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(_path))
                        : new Dictionary<string, JToken>();
                return _values;
            }
        }

        /// <summary>
        /// Each Set writes the whole file at once. Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, JToken value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save() => File.WriteAllText(_path, JsonConvert.SerializeObject(Values, Formatting.Indented));
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v.Value<int>() : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
    }

    public static class JsonUtility
    {
        /// <summary>
        /// This is Newtonsoft rather than Unity's serializer, so public properties and dictionaries
        /// are filled too. Unity's JsonUtility fills only public or [SerializeField] fields.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }

    public static class LayerMask
    {
        /// <summary>
        /// Only these two names are known. Unity's other built-in layers, such as "Ignore Raycast"
        /// (2) or "Water" (4), give -1 here.
        /// </summary>
        public static int NameToLayer(string layerName) => layerName == "UI" ? 5 : layerName == "Default" ? 0 : -1;
    }

    public static class ScreenCapture
    {
        /// <summary>There is no screen here to capture.</summary>
        public static void CaptureScreenshot(string filename) => Debug.Log("CaptureScreenshot: no screen to capture " + filename);
    }



    public class AssetBundle : Object { }

    public class Sprite : Object
    {
        internal Sprite(string name, Texture2D texture, Rect rect, Vector2 pivot)
        {
            this.name = name;
            this.texture = texture;
            this.rect = rect;
            this.pivot = pivot;
        }

        public Texture2D texture { get; }
        public Rect rect { get; }
        public Vector2 pivot { get; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite(texture?.name, texture, rect, pivot);

        /// <summary>A blank placeholder for art the project does not have.</summary>
        public static Sprite Blank(string name, float width = 100, float height = 100) => new Sprite(name, null, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    /// <summary>Pixels kept row by row from the bottom, as in Unity.</summary>
    public class Texture2D : Texture
    {
        Color32[] _pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        /// <summary>
        /// The format and mipChain arguments are ignored: pixels are always stored as one Color32
        /// each.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color32[width * height];
        }

        public Color32[] GetPixels32() => (Color32[])_pixels.Clone();

        public void SetPixels32(Color32[] colors) => SetPixels32(0, 0, width, height, colors);

        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors)
        {
            if (colors.Length < blockWidth * blockHeight || x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height)
                throw new ArgumentException("SetPixels32 called with invalid number of pixels in the array");
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(colors, j * blockWidth, _pixels, (y + j) * width + x, blockWidth);
        }

        public Color GetPixel(int x, int y) => _pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color color) => _pixels[y * width + x] = color;

        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
            float fx = x - x0, fy = y - y0;
            Color Lerp(Color a, Color b, float t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
            return Lerp(Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx), Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx), fy);
        }

        /// <summary>
        /// The body is empty. In Unity this uploads pixel changes to the GPU; here the pixel array
        /// is already the only copy.
        /// </summary>
        public void Apply() { }

        public void Reinitialize(int w, int h)
        {
            width = w;
            height = h;
            _pixels = new Color32[w * h];
        }

        /// <summary>Rows from the top, four bytes a pixel, for the image libraries.</summary>
        internal byte[] ToRgbaTopDown()
        {
            var data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var p = _pixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * 4;
                    data[i] = p.r; data[i + 1] = p.g; data[i + 2] = p.b; data[i + 3] = p.a;
                }
            return data;
        }

        /// <summary>
        /// This never returns false. Data that cannot be decoded surfaces as an exception from the
        /// decoder instead of Unity's false.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            var image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            Reinitialize(image.Width, image.Height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = (y * width + x) * 4;
                    _pixels[(height - 1 - y) * width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            return true;
        }

        public byte[] EncodeToJPG(int quality = 75)
        {
            using (var ms = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WriteJpg(ToRgbaTopDown(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms, quality);
                return ms.ToArray();
            }
        }

        public byte[] EncodeToPNG()
        {
            using (var ms = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(ToRgbaTopDown(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
                return ms.ToArray();
            }
        }
    }

    public static class ImageConversion
    {
        public static byte[] EncodeToJPG(this Texture2D tex, int quality = 75) => tex.EncodeToJPG(quality);
        public static bool LoadImage(this Texture2D tex, byte[] data) => tex.LoadImage(data);
    }

    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, object> _standIns = new Dictionary<string, object>();
        readonly string _className;

        /// <summary>
        /// The arguments are ignored, and no Java object is constructed.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { _className = className; }

        /// <summary>Registers the object whose methods answer for a Java class here.</summary>
        public static void Register(string className, object standIn) => _standIns[className] = standIn;

        object Target => _standIns.TryGetValue(_className, out var t)
            ? t
            : throw new Exception($"AndroidJavaException: java.lang.ClassNotFoundException: {_className}");

        public void CallStatic(string methodName, params object[] args) => Call(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            var result = Call(methodName, args);
            return result == null ? default : (T)Convert.ChangeType(result, typeof(T));
        }

        /// <summary>
        /// The method is matched only by name and argument count, not by argument types. Overloads
        /// with the same count resolve to whichever one reflection lists first.
        /// </summary>
        object Call(string methodName, object[] args)
        {
            var target = Target;
            var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
                throw new Exception($"AndroidJavaException: java.lang.NoSuchMethodError: no static method {methodName} in {_className}");
            return method.Invoke(method.IsStatic ? null : target, args);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine
{
    /// <summary>A sound asset; there is no sound here, only its length.</summary>
    public class AudioClip : Object
    {
        /// <summary>
        /// Clips have no audio data here, so a clip lasts 1 second unless set internally.
        /// </summary>
        public float length { get; internal set; } = 1;
    }

    /// <summary>No sound device here: playing marks the source as playing for the clip's length and logs it.</summary>
    public class AudioSource : Behaviour
    {
        float _until = -1;
        public AudioClip clip;
        public bool isPlaying => Time.time < _until;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip audioClip)
        {
            _until = Time.time + (audioClip == null ? 0 : audioClip.length);
            Debug.Log("AudioSource: play " + audioClip?.name);
        }

        public void Stop() => _until = -1;
    }
}
