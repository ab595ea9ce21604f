// Stand-in for the Unity engine, not Unity itself: the components that the game's scripts use, the
// engine's statics, and the frame loop that Unity would run (Engine.Run, Engine.Unload).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

  public class Collider : Behaviour { }
  public class BoxCollider : Collider { }
  public class MeshCollider : Collider { }
  public class Animation : Behaviour { }
  public class Collision { }

  public class AudioSource : Behaviour {
    public bool mute;
  }

  public enum ForceMode { Impulse = 1, VelocityChange = 2 }

  /// <summary>Awake bodies fall under Physics.gravity and move by their velocity each fixed step; nothing collides.</summary>
  public class Rigidbody : Component {
    public Vector3 velocity = Vector3.zero;
    public Vector3 angularVelocity = Vector3.zero;
    public float mass = 1f;
    bool sleeping;

    public void Sleep() {
      sleeping = true;
      velocity = Vector3.zero;
      angularVelocity = Vector3.zero;
    }

    public void WakeUp() { sleeping = false; }

    public bool IsSleeping() { return sleeping; }

    public void AddForce(Vector3 force, ForceMode mode) {
      WakeUp();
      velocity += mode == ForceMode.Impulse ? force / mass : force;
    }

    public void AddTorque(Vector3 torque) {
      WakeUp();
      angularVelocity += torque * Time.fixedDeltaTime / mass;
    }

    internal void Step() {
      if (sleeping)
        return;
      velocity += Physics.gravity * Time.fixedDeltaTime;
      transform.position += velocity * Time.fixedDeltaTime;
    }
  }

  public class Material {
    readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

    public void SetVector(string propertyName, Vector4 value) { vectors[propertyName] = value; }

    public Vector4 GetVector(string propertyName) {
      Vector4 value;
      vectors.TryGetValue(propertyName, out value);
      return value;
    }
  }

  public class Renderer : Behaviour {
    Material _material;

    /// <summary>This renderer's own material.</summary>
    public Material material { get { return _material ?? (_material = new Material()); } }
  }

  public static class Physics {
    public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
  }

  public static class Time {
    public const float deltaTime = 0.02f;
    public const float fixedDeltaTime = 0.02f;
    public static int frameCount { get; internal set; }
    public static float time { get { return frameCount * deltaTime; } }
  }

  public static class Random {
    static readonly System.Random generator = new System.Random();

    public static float value { get { return (float)generator.NextDouble(); } }
  }

  /// <summary>Kept in memory; a missing key reads as 0 or "".</summary>
  public static class PlayerPrefs {
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) ? (int)v : 0; }
    public static void SetInt(string key, int value) { values[key] = value; }
    public static string GetString(string key) { object v; return values.TryGetValue(key, out v) ? (string)v : ""; }
    public static void SetString(string key, string value) { values[key] = value; }
    public static void DeleteAll() { values.Clear(); }
  }

  public static class LayerMask {
    // Unity's built-in layers, and the game's own "Ragdoll" as the first user layer.
    static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Ragdoll" };

    public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
  }

  /// <summary>The engine's part: runs the scene's frames and unloads it.</summary>
  public static class Engine {
    internal static readonly List<GameObject> objects = new List<GameObject>();

    /// <summary>
    /// Each frame: Start before a script's first Update, FixedUpdate, a physics step, Update, then
    /// due Invokes and coroutines.
    /// </summary>
    public static void Run(float seconds) {
      for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--) {
        Time.frameCount++;
        MonoBehaviour[] scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        Each(scripts, s => { if (!s.started) { s.started = true; s.Call("Start"); } });
        Each(scripts, s => s.Call("FixedUpdate"));
        foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToArray())
          foreach (Rigidbody body in o.components.OfType<Rigidbody>())
            body.Step();
        Each(scripts, s => s.Call("Update"));
        Each(scripts, s => s.RunDue());
      }
    }

    static void Each(MonoBehaviour[] scripts, Action<MonoBehaviour> step) {
      foreach (MonoBehaviour script in scripts)
        if (script.enabled && script.gameObject.activeInHierarchy)
          step(script);
    }

    /// <summary>Drops every object of the scene and starts the clock again.</summary>
    public static void Unload() {
      objects.Clear();
      Time.frameCount = 0;
    }
  }
}
