using UnityEngine;

/// <summary>
/// Marks a boost pad on the track, which the AI drivers steer for.
/// </summary>
public class TurboBoost : MonoBehaviour
{
}
