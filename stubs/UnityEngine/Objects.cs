// Stand-in for Unity: objects, components, transforms, the camera and coroutines. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object obj) { return obj is not null && !obj.destroyed; }

    /// <summary>
    /// Copies the object with its components. Fields that pointed at the original's own components
    /// point at the copy's.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object {
      GameObject source = original as GameObject ?? (original as Component).gameObject;
      var copy = new GameObject(source.name + "(Clone)");
      var map = new Dictionary<Object, Object> { [source] = copy };
      copy.components.Clear();
      foreach (var c in source.components) {
        var clone = (Component)c.MemberwiseClone();
        clone.gameObject = copy;
        if (clone is MonoBehaviour m) m.awoken = m.started = false;
        copy.components.Add(clone);
        map[c] = clone;
      }
      foreach (var c in copy.components)
        for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
          foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
      copy.transform = (Transform)map[source.transform];
      copy.transform.parent = null;
      // The copy gets no children: Unity copies the whole hierarchy under the original, but this
      // stub copies only the object's own components.
      copy.transform.children = new List<Transform>();
      copy.SetActive(source.activeSelf);
      return (T)map[original];
    }

    public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object {
      foreach (var o in EngineLoop.objects)
        if (includeInactive || o.activeInHierarchy)
          foreach (var c in o.components)
            if (c is T t) return t;
      return null;
    }
  }

  public class GameObject : Object {
    internal List<Component> components = new List<Component>();
    public Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name) {
      this.name = name;
      EngineLoop.objects.Add(this);
      AddComponent<Transform>();
    }

    public GameObject gameObject { get { return this; } }

    public bool activeInHierarchy {
      get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
    }

    public void SetActive(bool value) {
      activeSelf = value;
      // Only Awake runs on activation here; Unity also calls OnEnable, and OnDisable on
      // deactivation, which this stub never calls.
      if (value && !EngineLoop.loading && activeInHierarchy) Wake();
    }

    /// <summary>A RectTransform takes the place of the Transform, as on a UI object.</summary>
    public T AddComponent<T>() where T : Component, new() {
      var c = new T { gameObject = this };
      if (c is Transform t) {
        components.Remove(transform);
        transform = t;
      }
      components.Add(c);
      if (!EngineLoop.loading && activeInHierarchy) Wake();
      return c;
    }

    // Awake once for each script of this object and of its active children.
    internal void Wake() {
      foreach (var c in components.ToArray())
        if (c is MonoBehaviour m && !m.awoken) {
          m.awoken = true;
          m.Call("Awake");
        }
      foreach (var child in transform.children.ToArray())
        if (child.gameObject.activeSelf) child.gameObject.Wake();
    }
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
  }

  public class Behaviour : Component {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour {
    internal bool awoken, started;

    internal object Call(string method) {
      var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      return m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public Coroutine StartCoroutine(IEnumerator routine) {
      var c = new Coroutine { routine = routine };
      // The coroutine has no owner here: unlike in Unity, it keeps running after the script's
      // object is deactivated, until it ends or a scene loads.
      if (c.Next()) EngineLoop.coroutines.Add(c);
      return c;
    }

    public static void print(object message) { Debug.Log(message); }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public class RequireComponent : Attribute {
    /// <summary>
    /// The type is ignored: Unity adds the required component along with the script, but this stub
    /// does not.
    /// </summary>
    public RequireComponent(Type requiredComponent) { }
  }

  public class Coroutine {
    internal IEnumerator routine;
    internal int frame;
    internal float time;

    // Runs to the next yield; false once the routine has ended.
    internal bool Next() {
      if (!routine.MoveNext()) return false;
      frame = EngineLoop.frame + 1;
      time = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
      return true;
    }
  }

  public class WaitForSeconds {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
  }

  public class Transform : Component {
    public Vector3 localPosition, localScale = new Vector3(1, 1, 1), eulerAngles;
    internal Transform parent;
    internal List<Transform> children = new List<Transform>();

    // Parents move their children; their rotation and scale are not applied.
    public Vector3 position {
      get { return parent ? parent.position + localPosition : localPosition; }
      set { localPosition = parent ? value - parent.position : value; }
    }

    public Vector3 forward {
      get {
        float x = eulerAngles.x * Mathf.PI / 180, y = eulerAngles.y * Mathf.PI / 180;
        return new Vector3(MathF.Sin(y) * MathF.Cos(x), -MathF.Sin(x), MathF.Cos(y) * MathF.Cos(x));
      }
    }

    public int childCount { get { return children.Count; } }
    public Transform GetChild(int index) { return children[index]; }

    public void SetParent(Transform parent, bool worldPositionStays) {
      var world = position;
      if (this.parent) this.parent.children.Remove(this);
      this.parent = parent;
      if (parent) parent.children.Add(this);
      if (worldPositionStays) position = world;
    }
  }

  public class RectTransform : Transform {
    public Vector2 anchoredPosition, sizeDelta;
    public Rect rect { get { return new Rect { width = sizeDelta.x, height = sizeDelta.y }; } }
  }

  public struct Rect {
    public float width, height;
  }

  /// <summary>Orthographic only, looking along +z.</summary>
  public class Camera : Behaviour {
    public float orthographicSize = 5, aspect = 16f / 9;

    /// <summary>
    /// Any active camera is returned; Unity's Camera.main needs the camera to be tagged MainCamera.
    /// </summary>
    public static Camera main { get { return FindObjectOfType<Camera>(); } }

    public Vector3 WorldToViewportPoint(Vector3 position) {
      var p = position - transform.position;
      return new Vector3(p.x / (2 * orthographicSize * aspect) + 0.5f, p.y / (2 * orthographicSize) + 0.5f, p.z);
    }

    public Vector3 ViewportToWorldPoint(Vector3 position) {
      return transform.position + new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
    }
  }
}
