using Core.Audio;
using UnityEngine;

/// <summary>
/// A racing car. Once the race has started and until it is finished, its speed along its target
/// direction rises by its acceleration up to its top speed, and its speed across that direction
/// falls by its braking: the skid the AI plans its turns for. The braking is hard, so the skid from
/// top speed (v * v / 2b, 1.28) is short enough for the AI's fudged braking distance and safety
/// margin to end each turn near the point it picked. It follows the track section by
/// section and collects the coins it reaches, which stay hidden until the track is laid again.
/// </summary>
public class Car : MonoBehaviour
{
    private const float COIN_PICKUP_DISTANCE = 1.5f;

    [SerializeField] private float m_topSpeed = 16f;
    [SerializeField] private float m_acceleration = 10f;
    [SerializeField] private float m_brakingAcceleration = 100f;

    private Vector3 m_velocity;
    private Vector3 m_targetDirection = Vector3.forward;
    private TrackSection m_trackSection;
    private float m_distanceTravelled;
    private bool m_waitingToStart = true;

    public float TopSpeed
    {
        get { return m_topSpeed; }
    }

    public float Acceleration()
    {
        return m_acceleration;
    }

    public float BrakingAcceleration()
    {
        return m_brakingAcceleration;
    }

    /// <summary>
    /// Puts the car still at a point of a section, facing along the track, waiting to start.
    /// </summary>
    public void PlaceOnTrack(TrackSection section, Vector3 position)
    {
        m_trackSection = section;
        transform.position = position;
        m_velocity = Vector3.zero;
        m_targetDirection = Vector3.forward;
        m_distanceTravelled = 0f;
        m_waitingToStart = true;
    }

    public void StartDriving()
    {
        m_waitingToStart = false;
    }

    public bool IsWaitingToStart()
    {
        return m_waitingToStart;
    }

    /// <summary>
    /// Past the end of the last section.
    /// </summary>
    public bool IsFinished()
    {
        return m_trackSection != null && m_trackSection.NextTrackSection == null
            && m_trackSection.PositionWithinTrackSegment(transform.position).z >= m_trackSection.TrackLength();
    }

    /// <summary>
    /// The section the car's position lies in; null off the track.
    /// </summary>
    public TrackSection GetCurrentTrackSection()
    {
        return m_trackSection != null && m_trackSection.Contains(transform.position) ? m_trackSection : null;
    }

    /// <summary>
    /// 0 degrees drives along +z, 90 along +x.
    /// </summary>
    public void SetTargetDirection(float degrees)
    {
        m_targetDirection = Quaternion.Euler(0f, degrees, 0f) * Vector3.forward;
    }

    public float DistanceTravelled()
    {
        return m_distanceTravelled;
    }

    public float SpeedParallelToTrack(TrackSection section)
    {
        return Vector3.Dot(m_velocity, section.Forward());
    }

    /// <summary>
    /// The speed toward the section's inside edge.
    /// </summary>
    public float SideWaysSpeed(TrackSection section)
    {
        return Vector3.Dot(m_velocity, section.InsideDirection());
    }

    public void StartPreEngineSound()
    {
        AudioManager.Instance.PlayOneShot(AudioClips.PRE_ENGINE);
    }

    private void FixedUpdate()
    {
        if (m_waitingToStart || IsFinished())
        {
            return;
        }
        float deltaTime = Time.fixedDeltaTime;
        float speedAlong = Vector3.Dot(m_velocity, m_targetDirection);
        Vector3 velocityAcross = m_velocity - m_targetDirection * speedAlong;
        float speedAcross = velocityAcross.magnitude;
        speedAlong = Mathf.Min(speedAlong + m_acceleration * deltaTime, m_topSpeed);
        velocityAcross = velocityAcross.normalized * Mathf.Max(0f, speedAcross - m_brakingAcceleration * deltaTime);
        m_velocity = m_targetDirection * speedAlong + velocityAcross;
        transform.position += m_velocity * deltaTime;
        m_distanceTravelled += m_velocity.magnitude * deltaTime;

        TrackSection next = m_trackSection.NextTrackSection;
        if (next != null && next.Contains(transform.position))
        {
            m_trackSection = next;
        }
        CollectCoins();
    }

    private void CollectCoins()
    {
        foreach (CoinCollectable coin in m_trackSection.GetComponentsInChildren<CoinCollectable>())
        {
            if (Vector3.Distance(coin.transform.position, transform.position) < COIN_PICKUP_DISTANCE)
            {
                if (this == GameController.Instance.GetPlayerCar())
                {
                    ScoreManager.Instance.AddCoin();
                }
                coin.gameObject.SetActive(false);
            }
        }
    }
}
