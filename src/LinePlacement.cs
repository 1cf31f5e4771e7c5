/*
 * Moves the object once at start to the left or right screen edge at a set normalized height,
 * keeping its depth.
 */
using UnityEngine;

public class LinePlacement : MonoBehaviour
{
    public float normalizedScreenHeight;
    public LinePlace linePlace;

    public enum LinePlace
    {
        Left,
        Right
    }

    void Start()
    {
        var z = transform.position.z;
        var normalizedScreenWidth = 0.0f;
        if (linePlace == LinePlace.Right)
            normalizedScreenWidth = 1.0f;
        var point = Camera.main.ViewportToWorldPoint(new Vector3(normalizedScreenWidth, normalizedScreenHeight, z));
        // The viewport z is a distance from the camera, so the original world z is restored.
        point.z = z;
        transform.position = point;
    }

}
