using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One straight piece of the zig-zag track. Its position is the middle of its start edge; a
/// vertical section runs along +z and a horizontal one along +x, and the next section starts across
/// its end, so the corner is the start of the next section. On Start its powerup group is given the
/// prefabs and populated; each race lays it afresh.
/// </summary>
public class TrackSection : MonoBehaviour
{
    [SerializeField] private float m_length = 30f;
    [SerializeField] private float m_width = 6f;
    [SerializeField] private bool m_horizontal;
    [SerializeField] private TrackSection m_nextTrackSection;
    [SerializeField] private PowerupGroup m_powerupGroup;
    [SerializeField] private GameObject m_turboBoostPrefab;
    [SerializeField] private GameObject m_slowDownPrefab;
    [SerializeField] private GameObject m_invisibleSlowDownPrefab;

    public TrackSection NextTrackSection
    {
        get { return m_nextTrackSection; }
    }

    public PowerupGroup PowerupGroup
    {
        get { return m_powerupGroup; }
    }

    private void Start()
    {
        if (m_powerupGroup != null)
        {
            m_powerupGroup.Init(m_slowDownPrefab, m_invisibleSlowDownPrefab, m_turboBoostPrefab);
            m_powerupGroup.Populate();
        }
    }

    /// <summary>
    /// Lays the section afresh for a new race: the coins collected before are back and the
    /// powerups are drawn again.
    /// </summary>
    public void Lay()
    {
        foreach (CoinCollectable coin in GetComponentsInChildren<CoinCollectable>(true))
        {
            coin.gameObject.SetActive(true);
        }
        if (m_powerupGroup != null)
        {
            m_powerupGroup.Populate();
        }
    }

    public bool IsHorizontal()
    {
        return m_horizontal;
    }

    public float TrackLength()
    {
        return m_length;
    }

    public float TrackWidth()
    {
        return m_width;
    }

    public Vector3 Forward()
    {
        return m_horizontal ? Vector3.right : Vector3.forward;
    }

    /// <summary>
    /// The side of the coming corner: a vertical section turns toward +x, a horizontal one toward +z.
    /// </summary>
    public Vector3 InsideDirection()
    {
        return m_horizontal ? Vector3.forward : Vector3.right;
    }

    /// <summary>
    /// (across, height, along). Across runs 0 to the width: on a horizontal section it is the
    /// distance from the inside edge, on a vertical one the distance from the outside edge.
    /// </summary>
    public Vector3 PositionWithinTrackSegment(Vector3 world)
    {
        Vector3 local = world - transform.position;
        return m_horizontal
            ? new Vector3(m_width / 2f - local.z, local.y, local.x)
            : new Vector3(local.x + m_width / 2f, local.y, local.z);
    }

    public bool Contains(Vector3 world)
    {
        Vector3 coords = PositionWithinTrackSegment(world);
        return coords.x >= 0f && coords.x <= m_width && coords.z >= 0f && coords.z <= m_length;
    }

    public List<GameObject> PowerUps()
    {
        return m_powerupGroup != null ? m_powerupGroup.PowerUps() : null;
    }

    public List<GameObject> Avoidables()
    {
        return m_powerupGroup != null ? m_powerupGroup.Avoidables() : null;
    }

    public List<GameObject> InvisibleAvoidables()
    {
        return m_powerupGroup != null ? m_powerupGroup.InvisibleAvoidables() : null;
    }
}
