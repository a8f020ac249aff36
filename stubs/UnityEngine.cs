// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members that src/ calls,
// plus the few that host/ needs to build scenes. It renders nothing; Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, and not its children. The rotation argument is
            // ignored in favour of the source's eulerAngles, and the copy is active even when the
            // source is not. Unity instead uses the given rotation, copies the hierarchy and keeps
            // the active state.
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            foreach (var component in source.components)
            {
                // Fields are copied as they stand, so a reference to the source's own object or
                // components still points at the source, unlike Unity, which remaps such
                // references to the copy. Only public list fields get a new list with the same
                // items.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                foreach (var field in clone.GetType().GetFields())
                {
                    if (field.GetValue(clone) is IList list)
                    {
                        field.SetValue(clone, Activator.CreateInstance(field.FieldType, list));
                    }
                }
                if (clone is MonoBehaviour script)
                {
                    script.started = false;
                }
                copy.components.Add(clone);
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Engine.doomed.Add(obj);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A parent never moves this position, unlike Unity, where moving a parent moves its
        /// children.
        /// </summary>
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
    }

    public struct Ray
    {
        public Vector3 direction;
    }

    /// <summary>
    /// The screen is 480 x 800 pixels; a ray points left of the middle for a touch left of it.
    /// </summary>
    public class Camera : Behaviour
    {
        public Color backgroundColor;

        public static Camera main
        {
            // Takes the first active object that has a Camera, unlike Unity, which takes the
            // enabled camera tagged MainCamera.
            get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { direction = new Vector3(position.x - 240, position.y - 400, 1) };
        }
    }

    /// <summary>
    /// Nothing is animated here: the intro's animation is not drawn.
    /// </summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static float value
        {
            // NextDouble never gives 1, unlike Unity's Random.value, which can.
            get { return (float)generator.NextDouble(); }
        }

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }
    }

    /// <summary>
    /// Kept in memory for the run of the program.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, double> values = new Dictionary<string, double>();

        public static int GetInt(string key)
        {
            double value;
            return values.TryGetValue(key, out value) ? (int)value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static float GetFloat(string key)
        {
            double value;
            return values.TryGetValue(key, out value) ? (float)value : 0;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public enum SystemLanguage
    {
        Unknown, English, Italian, French, German, Spanish, Portuguese
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                return Enum.TryParse(CultureInfo.CurrentUICulture.Parent.EnglishName, out language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void LoadLevel(int level)
        {
            Engine.next = level;
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public enum TouchPhase
    {
        Began
    }

    public enum KeyCode
    {
        Escape
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>
    /// Holds the keys and touches that the host sets for one frame.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static HashSet<string> keys = new HashSet<string>();

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(string name)
        {
            return keys.Contains(name);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            // A key counts as down for the whole frame that the host sets it, so this agrees with
            // GetKey, unlike Unity, where GetKeyDown is true only on the frame the key goes down.
            return GetKey(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key.ToString().ToLowerInvariant());
        }
    }

    /// <summary>
    /// Hands each call to the platform in Active; with none, the calls do nothing.
    /// </summary>
    public static class Social
    {
        /// <summary>
        /// This is null until a platform is set, unlike Unity, which gives a default platform.
        /// localUser returns the platform itself rather than a separate local user.
        /// </summary>
        public static ISocialPlatform Active;

        public static ISocialPlatform localUser
        {
            get { return Active; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active?.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            Active?.ReportProgress(achievement, progress, callback);
        }

        public static void ShowLeaderboardUI()
        {
            Active?.ShowLeaderboardUI();
        }

        public static void ShowAchievementsUI()
        {
            Active?.ShowAchievementsUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        void Authenticate(Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievement, double progress, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }
}
