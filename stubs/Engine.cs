// Stand-in of the Unity engine (not the engine): a plain one-process scene with the members the scripts call.
// Scene objects, components, messages, levels, prefs and resources; Host drives frames and events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { DontRequireReceiver }
    public enum KeyCode { E, P, Q }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// This stub removes only a GameObject, and does so at once. Unity also destroys a
        /// component passed in, and delays destruction until the end of the frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            GameObject go = o as GameObject;
            if (go != null) go.Remove();
        }

        /// <summary>
        /// A component argument throws an InvalidCastException here, while Unity keeps that
        /// component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }

        public static Object Instantiate(Object original) { return Clone(original, null, null); }

        // Clones with children and components, which get the original's public fields; references inside the
        // original point at the clone's own parts.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = root.Copy(map, root.name + "(Clone)");
            // Only public fields are copied here, while Unity copies every serialized field,
            // including private ones marked SerializeField.
            foreach (var pair in map.Where(p => p.Key is Component))
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                                                  | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(pair.Key), mapped;
                        if (v is Material) v = new Material { color = ((Material)v).color };
                        else if (v != null && map.TryGetValue(v, out mapped)) v = mapped;
                        f.SetValue(pair.Value, v);
                    }
            if (position != null) copy.transform.position = position.Value;
            if (rotation != null) copy.transform.rotation = rotation.Value;
            copy.Enter();
            return (Object)map[original];
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return GameObject.Active().SelectMany(go => type == typeof(GameObject)
                ? new Object[] { go } : go.components.Where(type.IsInstanceOfType).ToArray()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, kept;
        public bool activeSelf = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool enter)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (enter) Enter();
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal static IEnumerable<GameObject> Active() { return scene.Where(g => g.activeInHierarchy).ToList(); }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        }

        internal void Enter()
        {
            foreach (GameObject go in Tree().ToList()) { go.inScene = true; scene.Add(go); }
            foreach (MonoBehaviour mb in Tree().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                Host.Call(mb, "Awake", new object[0]);
        }

        // Takes the object and its children out of the scene; destroyed, they compare equal to null.
        internal void Remove(bool destroy = true)
        {
            foreach (GameObject go in Tree().ToList())
            {
                go.inScene = false;
                scene.Remove(go);
                foreach (Object o in go.components.Prepend<Object>(go)) o.destroyed = destroy;
            }
        }

        internal GameObject Copy(Dictionary<object, object> map, string copyName)
        {
            var copy = new GameObject(copyName, false) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children)
                child.gameObject.Copy(map, child.name).transform.parent = copy.transform;
            return copy;
        }

        public static GameObject Find(string name) { return Active().FirstOrDefault(g => g.name == name); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Active().Where(g => g.tag == tag).ToArray(); }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (inScene && c is MonoBehaviour) Host.Call(c, "Awake", new object[0]);
            return c;
        }

        public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public void SetActive(bool value) { activeSelf = value; }
        public void SetActiveRecursively(bool value) { foreach (GameObject go in Tree()) go.activeSelf = value; }

        /// <summary>
        /// The option is ignored. Unity's SendMessage without DontRequireReceiver logs an error
        /// when nothing receives the message; this stub never does.
        /// </summary>
        public void SendMessage(string method, SendMessageOptions options) { SendMessage(method); }

        public void SendMessage(string method, object value = null)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                Host.Call(mb, method, value == null ? new object[0] : new[] { value });
        }

        public void BroadcastMessage(string method) { foreach (GameObject go in Tree().ToList()) go.SendMessage(method); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public NetworkView networkView { get { return gameObject.networkView; } }
        public Animation animation { get { return gameObject.animation; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 worldPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Children move with their parent.
        public Vector3 position
        {
            get { return worldPosition; }
            set { Vector3 d = value - worldPosition; worldPosition = value; foreach (Transform c in children) c.position += d; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            // A null parent throws here, whereas in Unity it detaches the transform.
            set { if (parentTransform != null) parentTransform.children.Remove(this); parentTransform = value; value.children.Add(this); }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour { internal bool started; }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }
        public static Camera[] allCameras
        {
            get { return FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); }
        }
    }

    public class AudioListener : Behaviour { }
    /// <summary>
    /// Here isPlaying is a settable field that stays true once Play is called. In Unity it is
    /// read-only and turns false when playback ends.
    /// </summary>
    public class AudioSource : Behaviour { public bool isPlaying; public void Play() { isPlaying = true; } }
    public class GUITexture : Behaviour { }
    public class GUIText : Behaviour { public string text = ""; public Material material = new Material(); }
    public class TextMesh : Component { public string text = ""; }
    public class Collider : Component { }
    public class CharacterController : Component { public Vector3 velocity; }
    public class Renderer : Component { public bool enabled = true; public Material material = new Material(); }
    public class MeshRenderer : Renderer { }
    public class Material { public Color color = new Color(1, 1, 1, 1); }
    public class Font : Object { }
    public class Texture2D : Object { }

    public class AnimationState { public float speed = 1, normalizedTime; }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        public AnimationState this[string clip]
        {
            get { if (!states.ContainsKey(clip)) states[clip] = new AnimationState(); return states[clip]; }
        }
        public void Play(string clip) { playing = clip; }
        public void Stop(string clip) { if (playing == clip) playing = null; }
        public bool IsPlaying(string clip) { return playing == clip; }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static bool runInBackground;

        // Destroys what the old level holds (but what DontDestroyOnLoad keeps); the host then builds the level.
        public static void LoadLevel(string name)
        {
            foreach (GameObject go in GameObject.scene.Where(g => g.transform.parent == null && !g.kept).ToList())
                go.Remove();
            loadedLevelName = name;
            if (Host.Build != null) Host.Build(name);
        }

        /// <summary>
        /// Prints the URL instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static string GetString(string key) { object v; return values.TryGetValue(key, out v) ? v as string ?? "" : ""; }
        /// <summary>
        /// Values live only in memory for this process, unlike Unity, which stores them
        /// persistently.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // Reads Resources/ beside the build: a .prefab is "key: value" lines (name, tag, component), a .ttf a font,
        // a .png a texture.
        public static Object Load(string path)
        {
            Object o;
            if (loaded.TryGetValue(path, out o)) return o;
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
            if (file == null) return null;
            if (file.EndsWith(".prefab"))
            {
                var go = new GameObject(path, false);
                foreach (string[] kv in File.ReadAllLines(file).Select(l => l.Split(':')).Where(kv => kv.Length == 2))
                {
                    string value = kv[1].Trim();
                    if (kv[0] == "name") go.name = value;
                    else if (kv[0] == "tag") go.tag = value;
                    else if (kv[0] == "component")
                        go.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(value) ?? a.GetType("UnityEngine." + value))
                                                 .First(t => t != null));
                }
                o = go;
            }
            else o = file.EndsWith(".ttf") ? new Font() : (Object)new Texture2D();
            o.name = path;
            return loaded[path] = o;
        }
    }

    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
        /// <summary>
        /// This behaves the same as GetKeyDown here: true for any key pressed this frame. Unity's
        /// GetKeyUp is true only in the frame the key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return Host.keys.Contains(key); }
    }

    /// <summary>
    /// These are fixed, writable sizes. In Unity they are read-only and come from the actual
    /// screen.
    /// </summary>
    public static class Screen { public static int width = 800, height = 480; }
}
