using UnityEngine;

/// <summary>
/// Marks a slow-down on the track, which the AI drivers steer around by its BoxCollider's width.
/// </summary>
public class SlowDown : MonoBehaviour
{
}
