// Stand-in of Unity's runtime, for running the game's scripts here without Unity: input, time, log,
// scenes and the components the scripts use. It draws nothing; a sound played prints one line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { A, D, E, P, S, W, Space, Tab, LeftShift, UpArrow, DownArrow, LeftArrow, RightArrow }

    /// <summary>The keys the host holds this frame; Down and Up are the change since the frame before.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);
        static float Axis(KeyCode key, KeyCode arrow) => held.Contains(key) || held.Contains(arrow) ? 1 : 0;
    }

    public static class Time
    {
        public static float deltaTime => Engine.frameTime;
        public static float fixedDeltaTime => Engine.frameTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Rigidbody2D : Component
    {
        public Vector2 position => transform.position;
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    /// <summary>Stand-in only: every collider here is a circle (2D) or a sphere (3D) of this radius.</summary>
    public abstract class ColliderBase : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        internal virtual float Gap(ColliderBase other) => Vector3.Distance(transform.position, other.transform.position);
        internal bool Overlaps(ColliderBase other) => Gap(other) < radius + other.radius;
    }

    public class Collider2D : ColliderBase
    {
        internal override float Gap(ColliderBase other) => Vector2.Distance(transform.position, other.transform.position);
    }

    public class Collider : ColliderBase { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        public static bool CheckSphere(Vector3 position, float radius) =>
            Engine.Live<Collider>().Any(c => Vector3.Distance(c.transform.position, position) < c.radius + radius);
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        // The stand-in's loudspeaker.
        public void Play() => Console.WriteLine($"Sound: {clip?.name} (volume {volume}, pitch {pitch}{(loop ? ", loop" : "")})");
    }

    public class Material : Object
    {
        public Color color;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();
        bool ownMaterial;
        // The first read gives this renderer its own copy, as Unity does.
        public Material material
        {
            get
            {
                if (!ownMaterial) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; }
                return sharedMaterial;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>LoadScene takes effect at the end of the frame; a name not registered logs an error.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Request(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object { }

    /// <summary>Cells of one unit, counted from the tilemap's position.</summary>
    public class Tilemap : Component
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();
        public Vector3Int WorldToCell(Vector3 position)
        {
            Vector3 p = position - transform.position;
            return new Vector3Int(Mathf.FloorToInt(p.x), Mathf.FloorToInt(p.y), Mathf.FloorToInt(p.z));
        }
        public TileBase GetTile(Vector3Int position) => tiles.TryGetValue(position, out TileBase tile) ? tile : null;
        public void SetTile(Vector3Int position, TileBase tile) => tiles[position] = tile;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Empty: AudioManager imports this namespace and uses nothing in it.</summary>
    public class AudioMixer : Object { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
