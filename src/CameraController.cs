using UnityEngine;

/// <summary>
/// The race camera. Instance is the scene's camera, null when the scene has none.
/// </summary>
public class CameraController : MonoBehaviour
{
    private static CameraController m_instance;

    [SerializeField] private Transform m_startLine;
    [SerializeField] private Vector3 m_offset = new Vector3(0f, 12f, -10f);

    public static CameraController Instance
    {
        get { return m_instance; }
    }

    private void Awake()
    {
        m_instance = this;
    }

    /// <summary>
    /// Puts the camera behind and above the start line, looking at it.
    /// </summary>
    public void SetUpForStartLine()
    {
        transform.position = m_startLine.position + m_offset;
        transform.LookAt(m_startLine);
    }
}
