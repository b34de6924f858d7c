// A plain stand-in for the Unity engine, not Unity: time, scenes, rendering, audio, UI and the
// Social service, as far as the scripts use them. Nothing is drawn or played, and the sign-in,
// leaderboard and achievement service is not rebuilt: it only keeps what it is told.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        internal static float unscaledTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        static string path = Path.Combine(Path.GetTempPath(), "unity-stand-in");
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(path); return path; }
            set => path = value;
        }

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub, whereas Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            Engine.objects.Where(o => o.CompareTag("MainCamera") && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault();
    }

    public class Animator : Behaviour
    {
        System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;

        internal override Component CopyTo(GameObject owner)
        {
            var copy = (Animator)base.CopyTo(owner);
            copy.bools = new System.Collections.Generic.Dictionary<string, bool>(bools);
            return copy;
        }
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class Renderer : Behaviour
    {
        /// <summary>
        /// Settable and never computed here; in Unity, isVisible is read-only and follows whether
        /// any camera renders the object.
        /// </summary>
        public bool isVisible { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class BoxCollider : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Stays true for good once called; in Unity, isPlaying turns false when the clip ends or
        /// is stopped.
        /// </summary>
        public void Play() => isPlaying = true;
        /// <summary>
        /// Does nothing here, while Unity creates a temporary object that plays the clip at that
        /// position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// Nothing is drawn: the text only goes to Engine.Label, and the position and style are
        /// ignored.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Engine.Label = text;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonDocument document;
            try { document = JsonDocument.Parse(json); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            foreach (var property in document.RootElement.EnumerateObject())
            {
                var field = objectToOverwrite.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.Public);
                field?.SetValue(objectToOverwrite, property.Value.Deserialize(field.FieldType));
            }
        }
    }

    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        static LocalUser user = new LocalUser();
        public static ILocalUser localUser => user;
        internal static void Reset() => user = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Engine.Reported.Add(board + ":" + score);
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Engine.Reported.Add(achievementID + ":" + progress);
            callback(true);
        }

        public static void ShowAchievementsUI() => Debug.Log("Social: achievements");
        public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboard");
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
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
        internal static Scene active;
        public static Scene GetActiveScene() => active;

        /// <summary>Scenes are not written: the old scene's objects go, and nothing is loaded.</summary>
        public static void LoadScene(string sceneName)
        {
            active.name = sceneName;
            Engine.LoadScene();
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
