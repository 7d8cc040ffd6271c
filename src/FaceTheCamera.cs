using UnityEngine;

/// <summary>
/// Makes this object face toward the camera.
/// </summary>
public class FaceTheCamera : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        // When no camera controller instance exists, this object keeps its last rotation.
        CameraController camera = CameraController.Instance;
        if (camera != null) {
            transform.LookAt(camera.transform);
        }
    }
}
