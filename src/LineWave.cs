using UnityEngine;
using System.Collections.Generic;

public class LineWave : MonoBehaviour {
  public float speed = 1, amplitude = 1, spacing = 10, width = 1, materialScale = 1, saturation = 1, outWidth = 0.1f, outDepth = 0.5f;
  public Vector3 outlineDir = Vector3.forward;
  public MeshFilter filter;
  public MeshFilter outlineFilter;
  public List<float> intervals = new List<float>();
  public List<Vector3> pts = new List<Vector3>();
  public List<Color> colors = new List<Color>();
  protected float angle = 0;
  public bool invertNormals = false, reverse = false;

  public ParticleSystem particles;
  public float particleFudge = 0;

  /// <summary>
  /// pts, colors and intervals are parallel lists: index 0 is the newest point at local x 0, and
  /// the last index is the oldest. They must always grow and shrink together.
  /// </summary>
  public virtual void AddPointToLine(float nextPointInterval) {
    float interval = nextPointInterval;

    // The raw interval is kept for colour and history. Only the smoothed value drives the wave
    // step. Example: interval 1, deltaTime 0.016, spacing 10 gives 0.17, so angle grows by about
    // 0.094 per frame.
    nextPointInterval = UpdateForInterval(nextPointInterval);

    //  a larger interval value creates a wider separation between peaks and valleys
    //  making the speed smaller each time the user gets more points gives the illusion
    //      that the line is moving faster.
    angle += Time.deltaTime/nextPointInterval;

    //  converts from seconds to x coordinates in the sine wave
    //  avoid the number from growing too large and reversing the direction of the slope
    if (angle > 1000) {
      // Removing whole multiples of 2π leaves the sine value unchanged while keeping the float
      // small enough to stay precise.
      angle %= 2 * Mathf.PI;
    }
    float y = Mathf.Sin(angle) * amplitude;  // y

    // Horizontal scroll of 5 world units per second.
    float scrollSpeed = 5;
    if (reverse) // Left/right as opposed to right/left
      scrollSpeed *= -1;

    //  move all of the points left or right at a predefined speed, to simulate the line marching down the screen
    for (int i = 0; i < pts.Count; i++) {
      pts[i] = pts[i] + new Vector3(scrollSpeed * Time.deltaTime, 0, 0); // x
    }

    Vector3 pt = new Vector3(0, y, 0);
    intervals.Insert(0, interval);
    pts.Insert(0, pt);
    // Hue is 1 - interval, so interval 1 gives hue 0 and interval 0.1 gives hue 0.9.
    colors.Insert(0, GetColor.getColorFromHSV(1 - interval, saturation));

    // Only the oldest point is tested. Viewport x outside 0..1 means it has left the screen, so
    // points are trimmed from the end until the oldest is visible again or only the newest is left.
    Vector2 check = Camera.main.WorldToViewportPoint(transform.position + pts[pts.Count - 1]);
    bool wasRemoved = false;
    while (pts.Count > 1 && (check.x > 1 || check.x < 0)) {
      pts.RemoveAt(pts.Count - 1);
      colors.RemoveAt(colors.Count - 1);
      intervals.RemoveAt(intervals.Count - 1);

      check = Camera.main.WorldToViewportPoint(transform.position + pts[pts.Count - 1]);
      wasRemoved = true;
    }
    // The particles follow the trailing end only when it has just been trimmed.
    if (wasRemoved)
      AdjustParticles(pts[pts.Count - 1], colors[colors.Count - 1]);

    //  update the line mesh
    RegenerateLine();
  }

  //  clears the line and recalculates the verticies
  private void RegenerateLine() {
    // Two vertices per point: index i*2 on the +perp side and i*2+1 on the -perp side. The outline
    // uses the same layout.
    Vector3[] verts = new Vector3[pts.Count * 2], outVerts = new Vector3[verts.Length];
    for (int i = 1; i < pts.Count; i++) {
      var a = pts[i];
      var b = pts[i - 1];

      var dir = (a - b).normalized; // direction of the point
      // Crossing with forward turns the segment direction 90° within the XY plane.
      var perp = Vector3.Cross(dir, Vector3.forward); // perpendicular line to this point

      //  the width of the line should always be perpendicular to the direction of the end of the line
      //  because there is a lot of calculation involved, it's easier to just have two cases
      if (i == 1) { // "angle" the start of the line so it's as straight as it used to be
        verts[0] = b + perp * width;
        verts[1] = b - perp * width;
        // The outline is outWidth wider on each side and offset by outDepth along outlineDir, so
        // it sits behind or in front of the line.
        outVerts[0] = b + perp * (width + outWidth) + outlineDir * outDepth;
        outVerts[1] = b - perp * (width + outWidth) + outlineDir * outDepth;
      }
      if (i == pts.Count - 1) { // "angle" the end of the line so it's as straight as it used to be
        if (a == pts[0]) { // if this is the first point
          var dir2 = (pts[1] - pts[0]).normalized; // direction of the point after it
          var perp2 = Vector3.Cross(dir2, Vector3.forward); // perpendicular line to the second point
          var perpLerp = ((perp + perp2) / 2f).normalized; // lerp these two lines for a more vertical angle without stretching

          verts[i * 2] = a + perpLerp * width;
          verts[i * 2 + 1] = a - perpLerp * width;
          outVerts[i * 2] = a + perpLerp * (width + outWidth) + outlineDir * outDepth;
          outVerts[i * 2 + 1] = a - perpLerp * (width + outWidth) + outlineDir * outDepth;

          verts[0] = a + perpLerp * width;
          verts[1] = a - perpLerp * width;
          outVerts[0] = a + perpLerp * (width + outWidth) + outlineDir * outDepth;
          outVerts[1] = a - perpLerp * (width + outWidth) + outlineDir * outDepth;
        } else {
          verts[verts.Length - 2] = a + perp * width;
          verts[verts.Length - 1] = a - perp * width;
          outVerts[verts.Length - 2] = a + perp * (width + outWidth) + outlineDir * outDepth;
          outVerts[verts.Length - 1] = a - perp * (width + outWidth) + outlineDir * outDepth;
        }
      } else { // find the best perpendicular line, by averaging the two lines on either side
        var pt2 = pts[i + 1];
        var dir2 = (pt2 - a).normalized;
        var perpB = Vector3.Cross(dir2, Vector3.forward); // perpendicular line to the second point
        var perpLerp = ((perp + perpB) / 2f).normalized; // lerp these two lines for a more vertical angle without stretching

        verts[i * 2] = a + perpLerp * width;
        verts[i * 2 + 1] = a - perpLerp * width;
        outVerts[i * 2] = a + perpLerp * (width + outWidth) + outlineDir * outDepth;
        outVerts[i * 2 + 1] = a - perpLerp * (width + outWidth) + outlineDir * outDepth;
      }
    }

    //  generate 6 points from 4 existing points (two triangles) and write them to triangles[]
    int[] triangles = new int[pts.Count * 6 - 6];
    for (int i = 0; i < pts.Count - 1; i++) { // this is done for each pair of coords
      triangles[i * 6] = i * 2 + 1;
      triangles[i * 6 + 1] = i * 2;
      triangles[i * 6 + 2] = i * 2 + 2;
      triangles[i * 6 + 3] = i * 2 + 1;
      triangles[i * 6 + 4] = i * 2 + 2;
      triangles[i * 6 + 5] = i * 2 + 3;
    }

    Vector2[] uv = new Vector2[pts.Count * 2];
    Color[] debugColours = new Color[pts.Count * 2];
    float ycoord = 0;
    for (int i = 0; i < pts.Count; i++) {
      // u goes across the width and v grows by materialScale per point, so the texture repeats
      // along the line.
      uv[i * 2] = new Vector2(0, ycoord);
      uv[i * 2 + 1] = new Vector2(1, ycoord);

      debugColours[i*2] = colors[i];
      debugColours[i*2+1] = colors[i];
      ycoord += materialScale;
    }
    Vector3[] normals = new Vector3[verts.Length];
    // Every vertex shares one normal: -Z by default, +Z when inverted.
    var norm = -Vector3.forward;
    if (invertNormals)
      norm = -norm;

    for (int i = 0; i < verts.Length; i++) {
      normals[i] = norm;
    }

    Mesh m = new Mesh();
    m.vertices = verts;
    m.triangles = triangles;
    m.uv = uv;
    m.colors = debugColours;
    m.normals = normals;
    m.name = "Line";

    // The outline reuses the triangles and uv, but has no vertex colours.
    Mesh m2 = new Mesh();
    m2.vertices = outVerts;
    m2.triangles = triangles;
    m2.uv = uv;
    m2.normals = normals;
    m2.name = "Outline";

    filter.mesh = m;
    if (outlineFilter)	outlineFilter.mesh = m2;
  }

  //  factors the global interval scale in to an interval, 
  //      and the user's framerate to help with motion across different framerates,
  //      and finally adds a bit of the last point the the interval to smooth the transition between the two points' motions
  private float smoothDeltaTime = 0;
  public float UpdateForInterval(float interval) {
    // The first call seeds from the raw deltaTime. Later calls blend 10% of each new frame in,
    // which damps spikes.
    if (smoothDeltaTime == 0) {
      smoothDeltaTime = Time.deltaTime;
    } else {
      smoothDeltaTime = Mathf.Lerp(smoothDeltaTime, Time.deltaTime, 0.1f);
    }
    // The 0.01 keeps the result above zero for interval 0, so the angle step never divides by
    // zero.
    return interval * smoothDeltaTime * spacing + 0.01f;
  }

  void AdjustParticles(Vector3 pos, Color col) {
    if (!particles)	return;

    // particleFudge pushes the emitter along its own forward axis.
    particles.transform.position = transform.position + pos + particles.transform.forward * particleFudge;
    if (!particles.gameObject.activeInHierarchy)
      particles.gameObject.SetActive(true);
    particles.startColor = col;
  }

  public void scoreChange(float saturation) {
    // Only points added after this call use the new saturation. Existing points keep their
    // colours.
    this.saturation = saturation;
  }
}
