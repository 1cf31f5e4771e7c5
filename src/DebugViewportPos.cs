/*
 * Prints this object's main-camera viewport position every frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class DebugViewportPos : MonoBehaviour
{
    void Update()
    {
        var point = Camera.main.WorldToViewportPoint(transform.position);
        print(point);
    }
}
