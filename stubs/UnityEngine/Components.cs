// Stand-in for the Unity engine's built-in components and services: rigidbodies and colliders
// without simulation (the host reports contacts), renderers, materials and meshes that draw
// nothing, camera, animator, particles, audio, navigation on one flat plane, Input set by the host,
// PlayerPrefs in memory, Resources from text files, scenes, and the app's Android side, which only
// logs each call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool freezeRotation;
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            // Moves by velocity alone, with no gravity, drag or collisions, unlike Unity, where a
            // new rigidbody falls under gravity and collides.
            transform.position += velocity * dt;
            if (!freezeRotation && angularVelocity != Vector3.zero)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody>();
                    if (rb) return rb;
                }
                return null;
            }
        }
    }
    public class SphereCollider : Collider { public float radius = 0.5f; }
    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider { public bool convex; }
    public class CharacterController : Collider
    {
        /// <summary>
        /// Adds the motion as it is, with no collision or slope handling and no returned flags,
        /// unlike Unity's CharacterController.Move.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }
    public class WheelCollider : Collider
    {
        public float steerAngle;
        public float motorTorque;
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation * Quaternion.AngleAxis(steerAngle, Vector3.up);
        }
    }

    public class Collision { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
    }
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        readonly int width, height;
        readonly Color[] pixels;
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void Apply() { }
    }
    public class Sprite : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
        public void RecalculateNormals()
        {
            var n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
                Vector3 face = Vector3.Cross(b - a, c - a);
                n[triangles[i]] += face; n[triangles[i + 1]] += face; n[triangles[i + 2]] += face;
            }
            normals = n.Select(v => v.normalized).ToArray();
        }
    }
    public class MeshFilter : Component { public Mesh sharedMesh; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; }

    public class Camera : Behaviour
    {
        // Screen points: 10 pixels a world unit on x and y around the camera's position, centred on
        // a 1080 x 1920 screen; z is the depth in front of the camera.
        const float PixelsPerUnit = 10, CentreX = 540, CentreY = 960;
        public float depth;
        public float orthographicSize = 5;
        public static Camera main =>
            Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
        /// <summary>
        /// Ignores rotation, projection and orthographicSize and assumes a 1080 x 1920 screen,
        /// unlike Unity, which uses the camera's projection and the real screen size.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + CentreX, (p.y - c.y) * PixelsPerUnit + CentreY, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3((s.x - CentreX) / PixelsPerUnit + c.x, (s.y - CentreY) / PixelsPerUnit + c.y, s.z + c.z);
        }
    }

    public class Animator : Behaviour
    {
        public List<string> triggers { get; private set; } = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
        // A copy starts with triggers of its own.
        internal override Object CloneShallow()
        {
            var copy = (Animator)base.CloneShallow();
            copy.triggers = new List<string>();
            return copy;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying = true;
        public void Play() => isPlaying = true;
        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren)
                foreach (Transform child in transform)
                    child.GetComponent<ParticleSystem>()?.Stop(true);
        }
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Playback never ends here, so isPlaying stays true; in Unity it turns false when a
        /// non-looping clip finishes.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>A TextAsset of Resources/NAME.txt beside the program, or null.</summary>
        public static Object Load(string path)
        {
            // Only .txt files load, always as a TextAsset; Unity loads any asset type from its
            // Resources folders.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
        }
    }

    public static class Input
    {
        static readonly bool[] buttons = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> keysDown = new HashSet<string>();
        public static Vector3 mousePosition;

        public static bool GetMouseButton(int button) => buttons[button];
        /// <summary>
        /// An axis never set gives 0 here; Unity throws for an axis that is not defined in its
        /// input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetKeyDown(string name) => keysDown.Contains(name);

        // Set by the host.
        public static void SetMouseButton(int button, bool down) => buttons[button] = down;
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        /// <summary>The key is down during the next frame.</summary>
        public static void PressKey(string name) => keysDown.Add(name);

        internal static void EndFrame() => keysDown.Clear();
        internal static void Reset()
        {
            Array.Clear(buttons, 0, buttons.Length);
            axes.Clear();
            keysDown.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// Values live in memory only and are lost when the program exits; Unity keeps them on disk
        /// between runs.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Every call made to the Android side, as "method(arg, ...)".</summary>
        public static readonly List<string> Calls = new List<string>();

        /// <summary>Logs the call and keeps it in Calls; the app's side never answers back here.</summary>
        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Console.WriteLine("[Android] " + call);
        }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        /// <summary>
        /// Ignores the class and field names and returns a fresh object; Unity reads the named
        /// static field through Java.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject();
    }

    public struct UIVertex
    {
        public Vector3 position;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded { get; internal set; }
    }

    public static class SceneManager
    {
        static string active = "", pending;
        static bool unloading;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>While a scene's objects are destroyed on a load, it no longer counts as loaded.</summary>
        public static Scene GetActiveScene() => new Scene { name = active, isLoaded = !unloading };

        /// <summary>The load happens at the end of the frame (or at the start of the next, when asked outside one).</summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            unloading = true;
            foreach (var go in Engine.objects.Where(g => g.transform.parent == null && !g.dontDestroy).ToList())
                Engine.DestroyNow(go);
            unloading = false;
            active = name;
            Engine.loading = true;
            // sceneLoaded runs here before Awake and OnEnable of the new scene's objects; Unity
            // runs it after them, just before Start.
            try { sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single); }
            finally { Engine.AwakeScene(); }
        }

        internal static void Reset()
        {
            active = "";
            pending = null;
        }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        /// <summary>The world is one flat walkable plane at height 0.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // Always succeeds at height 0, whatever maxDistance is; Unity returns false when no
            // navmesh lies within maxDistance.
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        public Vector3 velocity { get; private set; }
        bool hasDestination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        /// <summary>Walks straight toward the destination at speed, facing the way it goes.</summary>
        internal void Step(float dt)
        {
            if (!hasDestination || dt <= 0) { velocity = Vector3.zero; return; }
            Vector3 from = transform.position;
            // Goes straight at full speed and turns at once, with no path around obstacles and
            // none of the acceleration or angular speed of Unity's agent.
            Vector3 to = Vector3.MoveTowards(from, destination, speed * dt);
            transform.position = to;
            velocity = (to - from) / dt;
            Vector3 flat = new Vector3(velocity.x, 0, velocity.z);
            if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }
    public class Text : Graphic
    {
        public string text = "";
    }
    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public bool IsActive() => isActiveAndEnabled;
        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>Vertices of a UI mesh, four a quad, with six indices a quad (0,1,2, 2,3,0).</summary>
    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();
        public int currentVertCount => vertices.Count;
        public int currentIndexCount => indices.Count;

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = vertices.Count;
            vertices.AddRange(verts.Take(4));
            indices.AddRange(new[] { 0, 1, 2, 2, 3, 0 }.Select(i => start + i));
        }
        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = vertices[i];
        public void SetUIVertex(UIVertex vertex, int i) => vertices[i] = vertex;
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(indices.Select(i => vertices[i]));
        }
    }
}
