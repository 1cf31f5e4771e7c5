/*
 * Serializable float event, so listeners can be wired in Unity's Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
[System.Serializable]
public class ScoreEvent : UnityEvent<float> { }
