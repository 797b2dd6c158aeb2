// Stand-in for Unity's runtime services: time, application, logging, screen, saved
// preferences, JSON, resources and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        /// <summary>
        /// Each frame here lasts fixedDeltaTime scaled by timeScale, for example 0.02 × 1 = 0.02
        /// seconds, whereas Unity measures the real time of the last frame.
        /// </summary>
        public static float deltaTime { get { return fixedDeltaTime * timeScale; } }

        public static float time { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    public enum ThreadPriority
    {
        Low,
        BelowNormal,
        Normal,
        High
    }

    public static class Application
    {
        private static string _persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");

        public static ThreadPriority backgroundLoadingPriority { get; set; }

        /// <summary>
        /// Settable by the host: the folder that keeps the saved preferences.
        /// </summary>
        public static string persistentDataPath
        {
            get { return _persistentDataPath; }
            set
            {
                _persistentDataPath = value;
                PlayerPrefs.Forget();
            }
        }

        public static void OpenURL(string url)
        {
            // Only logs the address; Unity opens it in the browser.
            Debug.Log("open url: " + url);
        }

        public static void Quit()
        {
            Debug.Log("quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here; Unity reports the real size of the screen or window.
        /// </summary>
        public static int width { get { return 1920; } }

        public static int height { get { return 1080; } }

        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>
    /// Keeps its values in a file under Application.persistentDataPath.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        internal static void Forget()
        {
            _values = null;
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }
    }

    /// <summary>
    /// Hands on to Newtonsoft.Json: public fields, enums as numbers, overwrite in place.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            // Newtonsoft writes public properties as well as fields, which Unity's JsonUtility
            // leaves out.
            return JsonConvert.SerializeObject(obj);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite);
        }
    }

    /// <summary>
    /// Loads sprites from the Resources folder beside the build output.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            // Only sprites whose .png file exists load here; Unity's Resources.Load serves any
            // asset type.
            if (typeof(T) != typeof(Sprite) || !File.Exists(file))
            {
                return null;
            }
            return (T)(Object)new Sprite { name = Path.GetFileName(path) };
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            // Only logs the clip name; no sound plays, unlike Unity.
            Debug.Log("sound: " + (clip == null ? "none" : clip.name));
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Debug.Log("particles: " + name + " at " + transform.position);
        }
    }

    public class AnimatorControllerParameter
    {
        public string name;
    }

    public struct AnimatorStateInfo
    {
        private readonly string _state;

        internal AnimatorStateInfo(string state, float normalizedTime)
        {
            _state = state;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; private set; }

        public bool IsName(string name)
        {
            return _state == name;
        }
    }

    /// <summary>
    /// The state is the bool parameter last set true that is still true, else "Idle"; each
    /// state plays a one-second clip.
    /// </summary>
    public class Animator : Behaviour
    {
        private List<string> _on = new List<string>();
        private string _state = "Idle";
        private float _time;

        public float speed = 1f;

        /// <summary>
        /// Settable by the host, as the controller asset gives them.
        /// </summary>
        public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];

        public void SetBool(string name, bool value)
        {
            _on.Remove(name);
            if (value)
            {
                _on.Add(name);
            }
            string state = _on.Count > 0 ? _on[_on.Count - 1] : "Idle";
            if (state != _state)
            {
                _state = state;
                _time = 0f;
            }
        }

        public bool GetBool(string name)
        {
            return _on.Contains(name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(_state, _time);
        }

        public bool IsInTransition(int layerIndex)
        {
            // Always false here; Unity's version is true while the Animator blends from one state
            // to another.
            return false;
        }

        private void Update()
        {
            _time += Time.deltaTime * speed;
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            _on = new List<string>();
        }
    }
}
