// Stand-in for Unity: meshes, lines, particles, audio and UI hold what is set; nothing is drawn or
// heard. A Text writes its content to the console when set.
using System;
using System.Collections.Generic;

namespace UnityEngine {
  public class Mesh : Object {
    public Vector3[] vertices, normals;
    public int[] triangles;
    public Vector2[] uv;
    public Color[] colors;
  }

  public class MeshFilter : Component {
    public Mesh mesh;
  }

  public struct GradientColorKey {
    public Color color;
    public float time;
    public GradientColorKey(Color col, float time) { color = col; this.time = time; }
  }

  public struct GradientAlphaKey {
    public float alpha, time;
    public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
  }

  public class Gradient {
    public GradientColorKey[] colorKeys;
    public GradientAlphaKey[] alphaKeys;

    public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) {
      this.colorKeys = colorKeys;
      this.alphaKeys = alphaKeys;
    }
  }

  public class LineRenderer : Component {
    public Gradient colorGradient;
  }

  public class ParticleSystem : Component {
    public Color startColor;
  }

  public class AudioClip : Object {
    public float length { get; private set; }

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
      return new AudioClip { name = name, length = lengthSamples / (float)frequency };
    }
  }

  public class AudioSource : Behaviour {
    public AudioClip clip;
    public float pitch = 1;
    public bool isPlaying { get; private set; }

    /// <summary>
    /// In this stub isPlaying turns false only through Stop; in Unity it also goes false when a
    /// non-looping clip plays to its end.
    /// </summary>
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
  }

  public class CanvasGroup : Component {
    public float alpha = 1;
  }
}

namespace UnityEngine.UI {
  public class Image : Component {
    public Color color;
  }

  public class Text : Component {
    public Color color;
    string content;

    public string text {
      get { return content; }
      set {
        content = value;
        // Printing the text with the object's name belongs to this stub; Unity's Text prints
        // nothing.
        Console.WriteLine("[" + gameObject.name + "] " + value);
      }
    }
  }
}

namespace UnityEngine.Events {
  public delegate void UnityAction<T0>(T0 arg0);

  public class UnityEvent<T0> {
    readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

    public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

    public void Invoke(T0 arg0) { listeners.ForEach(call => call(arg0)); }
  }
}
