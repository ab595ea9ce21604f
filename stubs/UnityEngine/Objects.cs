// Stand-in for the Unity engine, not Unity itself: game objects, components and the script
// lifecycle, with only the members that the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

  public class Object {
    public virtual string name { get; set; }

    /// <summary>
    /// Only checks for null. In Unity a destroyed object also converts to false.
    /// </summary>
    public static implicit operator bool(Object o) { return o != null; }
  }

  public class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    public int layer;
    public bool activeSelf { get; private set; }
    public Transform transform { get; private set; }

    public GameObject(string name) {
      this.name = name;
      activeSelf = true;
      transform = AddComponent<Transform>();
      Engine.objects.Add(this);
    }

    public bool activeInHierarchy {
      get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public Animation animation { get { return GetComponent<Animation>(); } }

    /// <summary>On an active object a new script gets Awake, then OnEnable.</summary>
    public T AddComponent<T>() where T : Component, new() {
      T component = new T();
      component.gameObject = this;
      components.Add(component);
      MonoBehaviour script = component as MonoBehaviour;
      if (script != null && activeInHierarchy)
        script.Enable(true);
      return component;
    }

    public T GetComponent<T>() where T : Component {
      return components.OfType<T>().FirstOrDefault();
    }

    /// <summary>This object and its children, active objects only.</summary>
    public T[] GetComponentsInChildren<T>() where T : Component {
      List<T> found = new List<T>();
      Collect(found);
      return found.ToArray();
    }

    public T GetComponentInChildren<T>() where T : Component {
      return GetComponentsInChildren<T>().FirstOrDefault();
    }

    void Collect<T>(List<T> found) where T : Component {
      if (!activeInHierarchy)
        return;
      found.AddRange(components.OfType<T>());
      foreach (Transform child in transform.children)
        child.gameObject.Collect(found);
    }

    /// <summary>OnEnable or OnDisable reach the scripts here and on the children that follow this object.</summary>
    public void SetActive(bool value) {
      if (activeSelf == value)
        return;
      bool wasActive = activeInHierarchy;
      activeSelf = value;
      if (wasActive != activeInHierarchy)
        Propagate(value);
    }

    void Propagate(bool active) {
      foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
        script.Enable(active);
      foreach (Transform child in transform.children.ToArray())
        if (child.gameObject.activeSelf)
          child.gameObject.Propagate(active);
    }

    /// <summary>Calls the named method, private or not, on every script of an active object.</summary>
    public void SendMessage(string methodName, object value) {
      // A script with no method of that name is skipped silently. Unity's SendMessage by default
      // logs an error when no receiver is found.
      if (!activeInHierarchy)
        return;
      foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
        script.Call(methodName, value);
    }
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public Collider collider { get { return GetComponent<Collider>(); } }
    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

    public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
    public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
  }

  public class Behaviour : Component {
    public bool enabled = true;
  }

  public class Transform : Component {
    internal readonly List<Transform> children = new List<Transform>();
    Transform _parent;
    public Vector3 localPosition = Vector3.zero;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1f, 1f, 1f);

    public Transform parent {
      get { return _parent; }
      set {
        if (_parent != null)
          _parent.children.Remove(this);
        _parent = value;
        if (value != null)
          value.children.Add(this);
      }
    }

    public Transform root { get { return _parent == null ? this : _parent.root; } }

    public Quaternion rotation { get { return _parent == null ? localRotation : _parent.rotation * localRotation; } }

    public Vector3 position {
      // Parent scale is ignored here. Unity's world position also applies each parent's
      // localScale.
      get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
      set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
    }

    public Vector3 up { get { return rotation * Vector3.up; } }
  }

  /// <summary>
  /// Message methods (Awake, Start, Update, OnTriggerEnter...) are found by name, private or not.
  /// Invokes and coroutines are run by the Engine's frames; a coroutine's yield waits one frame.
  /// </summary>
  public class MonoBehaviour : Behaviour {
    bool awoken;
    internal bool started;
    readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();
    readonly List<(string name, IEnumerator routine, int frame)> coroutines = new List<(string name, IEnumerator routine, int frame)>();

    internal object Call(string methodName, params object[] args) {
      MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      if (method == null)
        return null;
      return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
    }

    internal void Enable(bool active) {
      if (active && !awoken) {
        awoken = true;
        Call("Awake");
      }
      // OnEnable and OnDisable are called whatever the script's enabled field holds, and changing
      // enabled calls neither. Unity calls them only for enabled scripts, and also when enabled
      // changes.
      Call(active ? "OnEnable" : "OnDisable");
    }

    public void Invoke(string methodName, float time) {
      invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
    }

    /// <summary>Runs the coroutine up to its first yield at once, then once a frame from the next one, as Unity does.</summary>
    public void StartCoroutine(string methodName) {
      IEnumerator routine = (IEnumerator)Call(methodName);
      if (routine.MoveNext())
        coroutines.Add((methodName, routine, Time.frameCount));
    }

    public void StopCoroutine(string methodName) {
      coroutines.RemoveAll(c => c.name == methodName);
    }

    internal void RunDue() {
      foreach (KeyValuePair<string, float> invoke in invokes.ToArray())
        if (invoke.Value <= Time.time) {
          invokes.Remove(invoke);
          Call(invoke.Key);
        }
      foreach (var coroutine in coroutines.ToArray())
        if (coroutine.frame < Time.frameCount && coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
          coroutines.Remove(coroutine);
    }
  }
}
