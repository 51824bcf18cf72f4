// Stand-in for Unity: the plain types, settings, input and device calls that the scripts use.
namespace UnityEngine
{
    public record struct Vector2(float x, float y);
    public record struct Vector3(float x, float y, float z) { public static Vector3 one => new(1, 1, 1); }
    public record struct Rect(float x, float y, float width, float height);

    public class Sprite : Object
    {
        public Texture2D texture;

        /// <summary>
        /// Ignores rect, pivot and pixelsPerUnit, which Unity's Sprite.Create uses to cut and scale
        /// the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture };
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public AudioClip clip;
        float end = -1;

        public bool isPlaying => Engine.Time < end;

        public void Play() => end = Engine.Time + clip.length;
    }

    public static class PlayerPrefs
    {
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Load() => System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new();

        public static int GetInt(string key) => Load().GetValueOrDefault(key);

        /// <summary>
        /// Writes the file on every SetInt; Unity keeps changes in memory until PlayerPrefs.Save or
        /// quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            var prefs = Load();
            prefs[key] = value;
            System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static HashSet<KeyCode> Held = new();
        static HashSet<KeyCode> now = new(), before = new();

        internal static void Next()
        {
            before = now;
            now = new(Held);
        }

        public static bool GetKey(KeyCode key) => now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !now.Contains(key) && before.Contains(key);
    }

    public static class Application
    {
        public static string persistentDataPath;
        public static bool Quitted;

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Quitted = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 360 by 640; Unity reports the device's screen.
        /// </summary>
        public static int sleepTimeout, width = 360, height = 640;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Next = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}
