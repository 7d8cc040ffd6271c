/*
 * Steers an AI car by choosing when to turn onto each next track section. AIWaveFunction keeps 64
 * weights over fractions 0..1 of the next section's width and draws a weighted random point from
 * them. On each physics step AIController finds how much track is left and how far the car needs
 * to brake, using speed tables. Once the remaining track drops below that margin, it builds a
 * fresh wave function, pulls weight toward turbo boosts and away from slowdowns, and samples a
 * turn distance. When that distance is reached, it flips the target heading between 0 and 90
 * degrees and moves on to the next section.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIWaveFunction
{
    /// <summary>
    /// Bucket count. A fraction f maps to bucket (int)(f*64), clamped to 0..63, so 0.5 lands in
    /// bucket 32.
    /// </summary>
    private const int ARRAY_SIZE = 64;
    private const float BASIC_PROBABILTY = 1.0f;
    /// <summary>
    /// Relative weights per bucket. They are never normalised, because sampling only compares each
    /// weight with the running total.
    /// </summary>
    private float[] m_probabilityArray = new float[ARRAY_SIZE];


    public AIWaveFunction()
    {
    }

    public void DebugPrint()
    {
        Debug.Log("Wave function :");
        foreach(float f in m_probabilityArray)
        {
            Debug.Log("  " + f);
        }
    }

    /// <summary>
    /// Overwrites every bucket, so it must run before any Set call. Buckets from inside to outside
    /// inclusive get 0.1 and the rest get 0. A nonzero skew then replaces one end bucket with
    /// |skew| times the band's bucket count. Example: inside 0.25, outside 0.5 and skew 2 give
    /// buckets 16..32 at 0.1 and bucket 16 at 34, about 95% of the total.
    /// </summary>
    public void InitArray(float inside, float outside, float insideSkew)
    {
        int intInside = (int)(inside * ARRAY_SIZE);
        intInside = Mathf.Clamp(intInside, 0, ARRAY_SIZE - 1);
        int intOutside = (int)(outside * ARRAY_SIZE);
        intOutside = Mathf.Clamp(intOutside, 0, ARRAY_SIZE - 1);
        for(int i = 0; i < ARRAY_SIZE; i++)
        {
            if(i >= intInside && i <= intOutside)
            {
                m_probabilityArray[i] = BASIC_PROBABILTY * 0.1f;
            }
            else
            {
                m_probabilityArray[i] = 0.0f;
            }
        }
        if(insideSkew > 0.0f)
        {
            m_probabilityArray[intInside] = BASIC_PROBABILTY * (insideSkew * (intOutside - intInside + 1));
        } else if(insideSkew < 0.0f)
        {
            m_probabilityArray[intOutside] = -BASIC_PROBABILTY * (insideSkew * (intOutside - intInside + 1)); 
        }
    }


    /// <summary>
    /// Scales the buckets in the range and does not pass the removed weight elsewhere, so sampling
    /// shifts toward the other buckets. A percentage of 0.05 keeps 5%.
    /// </summary>
    public void SetAvoidRange(float inside, float outside, float percentage)
    {
        int intInside = (int)(inside * ARRAY_SIZE);
        intInside = Mathf.Clamp(intInside, 0, ARRAY_SIZE - 1);
        int intOutside = (int)(outside * ARRAY_SIZE);
        intOutside = Mathf.Clamp(intOutside, 0, ARRAY_SIZE - 1);
        for(int i = intInside; i <= intOutside; i++)
        {
            m_probabilityArray[i] *= percentage;
        }
    }

    /// <summary>
    /// Takes the given share from every bucket outside the range and spreads it evenly over the
    /// range, so the total weight stays the same.
    /// </summary>
    public void SetDesiredRange(float inside, float outside, float percentage)
    {
        int intInside = (int)(inside * ARRAY_SIZE);
        intInside = Mathf.Clamp(intInside, 0, ARRAY_SIZE - 1);
        int intOutside = (int)(outside * ARRAY_SIZE);
        intOutside = Mathf.Clamp(intOutside, 0, ARRAY_SIZE - 1);
        float extraProbability = 0.0f;
        for(int i = 0; i < ARRAY_SIZE; i++)
        {
            if(i < intInside || i > intOutside)
            {
                // With inside equal to outside, one bucket gains 60% (at 0.6) of all the weight
                // lying outside it.
                float f = m_probabilityArray[i] * percentage;
                extraProbability += f;
                m_probabilityArray[i] -= f;
            }
        }
        int gap = intOutside - intInside + 1;
        float extraBit = extraProbability / gap;
        for(int i = intInside; i <= intOutside; i++)
        {
            m_probabilityArray[i] += extraBit;
        }
    }

    /// <summary>
    /// Weighted draw limited to buckets inside..outside. It picks Random.value times their summed
    /// weight and walks the running sum until that sum exceeds the draw.
    /// </summary>
    public float PickTurnPointAtRandom(float inside, float outside)
    {
        float result;
        int intInside = (int)(inside * ARRAY_SIZE);
        intInside = Mathf.Clamp(intInside, 0, ARRAY_SIZE - 1);
        int intOutside = (int)(outside * ARRAY_SIZE);
        intOutside = Mathf.Clamp(intOutside, 0, ARRAY_SIZE - 1);
        float totalProbability = 0.0f;
        for(int i = intInside; i <= intOutside; i++)
        {
            totalProbability += m_probabilityArray[i];
        }
        float randProbabilty = Random.value * totalProbability;
        float soFar = 0.0f;
        // Kept when no running sum exceeds the draw, for example when every weight in range is
        // zero.
        result = outside;
        for(int i = intInside; i <= intOutside; i++)
        {
            soFar += m_probabilityArray[i];
            if(soFar > randProbabilty)
            {
                // Returns the bucket's centre, so bucket 16 gives 33/128, about 0.258.
                result = ((i * 2) + 1.0f) / (ARRAY_SIZE * 2.0f);
                break;
            }
        }
        // A bucket centre can lie past an edge that falls mid-bucket, so the result is pulled back
        // into the requested span.
        result = Mathf.Clamp(result, inside, outside);
        return result;        
    }
}

/// <summary>
/// Sets the desired direction for the car to try to drive in.
/// The direction will be either 0 (i.e. vertical) or 90 (i.e. horizontal)
/// </summary>
public class AIController : MonoBehaviour
{
    private const bool STUPIDITY_ENABLED = true; // If true, the NPC occasional gets confused.
    /// <summary>
    /// Speed breakpoints in ascending order. The other fudge tables are indexed the same way and
    /// must keep this length.
    /// </summary>
    private float[] FudgeSpeed = {6.0f, 10.0f, 12.0f, 14.0f, 16.0f, 18.0f, 20.0f, 22.0f, 24.0f, 28.0f, 32.0f, 36.0f};
    /// <summary>
    /// Multiplier applied to a computed braking distance, interpolated between the breakpoints
    /// around the speed.
    /// </summary>
    private float[] FudgeFactorMultiplier = {0.3f, 0.45f, 0.5f, 0.7f, 0.8f, 0.8f, 1.4f, 1.5f, 1.75f, 1.75f, 1.8f, 1.9f};
	/// <summary>
	/// Term added after the multiplier, looked up the same way.
	/// </summary>
	private float[] FudgeFactorAddition = new float[12];

    /// <summary>
    /// Subtracted from braking distance according to the car's top speed, so negative entries widen
    /// the margin.
    /// </summary>
    private float[] FudgeSafetyMargin = {1.0f, 1.0f, -0.8f, -1.4f, -1.0f, -0.2f, 1.0f, 1.0f, 1.2f, 1.2f, 1.2f, 1.2f};

    private Car m_car = null;
    private TrackSection m_currentTrackSection = null;
    /// <summary>
    /// The section being planned for. It moves to the next section only when a turn fires, so it
    /// can differ from the car's actual section.
    /// </summary>
    private TrackSection m_track = null;
    private bool m_drivingVertically = true;
    private AIWaveFunction m_waveFunction = null;
    /// <summary>
    /// Set once a turn distance is drawn for m_track, so the draw is not repeated on every physics
    /// step.
    /// </summary>
    private bool m_hasChosenTurnDistance = false;
    private float m_turnDistance = 0.0f;
    private float m_stupidity = 0.0f;

    // Use this for initialization
    void Start()
    {
        m_car = GetComponent<Car>();
        Reset();
    }

    /// <summary>
    /// Clears planning state. With m_track null, the next Anticipate adopts the car's current
    /// section.
    /// </summary>
    public void Reset()
    {
        m_drivingVertically = true;
        m_track = null;
        m_waveFunction = new AIWaveFunction();
        m_hasChosenTurnDistance = false;
        m_turnDistance = 0.0f;
        int curLevel = LevelManager.Instance.GetCurrentLevel();
        
    }

    public void SetStupidity(float s)
    {
        if(STUPIDITY_ENABLED == false)
        {
            m_stupidity = 0.0f;
        }
        else
        {
            m_stupidity = s;
        }
    }

	// Update is called once per frame
	void Update () 
    {
        // On resuming the app from backgrond m_car can be lost
        if(m_car == null)
        {
            m_car = GetComponent<Car>();
        }
    }

    void FixedUpdate()
    {
        // Plans only while the race is running for this car.
        if(m_car != null && !m_car.IsFinished() && (m_car.IsWaitingToStart() == false))
        {
            Anticipate();
        }
    }

    /// <summary>
    /// Flips direction when the car enters a different section. The first section it sees is only
    /// recorded.
    /// </summary>
    private void SimpleAI()
    {
        TrackSection track = m_car.GetCurrentTrackSection();
        if(track != null)
        {
            if((m_currentTrackSection != null) && (track != m_currentTrackSection))
            {
                m_drivingVertically = !track.IsHorizontal();                
            }
            m_currentTrackSection = track;
            SetDirection();
        }
    }

    private void Anticipate()
    {
        // Noise of up to ±5 times the stupidity value is added to the margin. insideSkew falls
        // between 1/(1+s) and 1+s.
        float bogus = ((Random.value - 0.5f) * 10.0f) * m_stupidity;
        float insideSkew = Mathf.Pow(1.0f + m_stupidity, Random.Range(-1.0f, 1.0f));

        // When this car is more than 0.3 behind the player, the noise is removed.
        float playerDist = m_car.DistanceTravelled() - GameController.Instance.PlayerDistanceTravelled();
        if(playerDist < -0.3f)
        {
            bogus = 0.0f;
            insideSkew = 1.0f;
        }

        TrackSection track = m_car.GetCurrentTrackSection();
        if(m_track == null)
        {
            m_track = track;
        }
        if((m_track != null) && (m_track.NextTrackSection != null))
        {
            // In the section's local coordinates, z runs along the track and x across it.
            Vector3 coords = m_track.PositionWithinTrackSegment(transform.position);
            float trackRemaining = m_track.TrackLength() - coords.z; // Track remaining ahead of us.
            // The inside edge lies on opposite sides of x depending on the section's orientation.
            float distanceAcrossTrack = m_track.IsHorizontal() ? coords.x : (m_track.TrackWidth() - coords.x);

            float speedParallel = m_car.SpeedParallelToTrack(m_track);
            float speedAcross = m_car.SideWaysSpeed(m_track);

            // The time to drift to the inside edge limits how long braking is counted, and the
            // safety margin is then subtracted.
            float tToReachInsideEdge = TimeToReachInsideEdge(distanceAcrossTrack, speedAcross);
            float brakingDistance = BrakingDistance(speedParallel, tToReachInsideEdge);
            float fudgeMargin = brakingDistance - GetFudgeSafetyMargin(m_car.TopSpeed); // So we can brake in time.

            fudgeMargin += bogus;
            // Turn planning starts only once the remaining track is shorter than the braking
            // margin.
            if(trackRemaining < fudgeMargin)
            {
                if(m_hasChosenTurnDistance == false)
                {
                    // Part of full stopping distance beyond the margin, used as the nearest
                    // reachable point across the next section.
                    float t = BrakingDistance(speedParallel, float.MaxValue) - fudgeMargin;
                    float nextTrackWidth = m_track.NextTrackSection.TrackWidth() * 0.9f;

                    nextTrackWidth *= insideSkew;
                    float outsideEdge = nextTrackWidth;
                    // outsideEdge equals nextTrackWidth, so outEdge starts at 1. It is raised to
                    // inEdge when inEdge is larger, which keeps the span from being empty.
                    float inEdge = t / nextTrackWidth;
                    float outEdge = outsideEdge / nextTrackWidth;
                    if(inEdge > outEdge)
                    {
                        outEdge = inEdge;
                    }

                    // Skew 2 puts most of the weight on the inside bucket before boosts and
                    // slowdowns adjust it.
                    m_waveFunction.InitArray(inEdge, outEdge, 2.0f);

                    // Look for powerups on next track
                    PowerupGroup pg = m_track.NextTrackSection.PowerupGroup;
                    // pg converts each boost position to track coordinates. x is read as an offset
                    // from the centre, mirrored on horizontal sections, and Lerp clamps the result
                    // to 0..1.
                    List<GameObject> powerups = m_track.NextTrackSection.PowerUps();
                    if(powerups != null)
                    {
                        foreach(GameObject go in powerups)
                        {
                            if(go != null && go.activeSelf == true)
                            {
                                TurboBoost[] turboBoosts = go.GetComponentsInChildren<TurboBoost>();
                                foreach(TurboBoost tb in turboBoosts)
                                {
                                    Vector3 coord = pg.TrackCoords(tb.transform);
                                    float desired = coord.x / nextTrackWidth;
                                    if(m_track.NextTrackSection.IsHorizontal())
                                    {
                                        desired = 0.5f - desired;
                                    }
                                    else
                                    {
                                        desired = 0.5f + desired;
                                    }
                                    float ix = Mathf.Lerp(0.0f, 1.0f, desired);

                                    // Applied once per boost, so each later boost also draws
                                    // weight from the buckets earlier boosts raised.
                                    m_waveFunction.SetDesiredRange(ix, ix, 0.6f);
                                }
                            }
                        }
                    }

                    // Applied after the boosts, so slowdowns can also cut weight that boosts
                    // added.
                    List<GameObject> avoidables = m_track.NextTrackSection.Avoidables();
                    if(avoidables != null)
                    {
                        ModifyWaveFunctionWithAvoidables(avoidables, nextTrackWidth);
                    }
                    List<GameObject> invisibleAvoidables = m_track.NextTrackSection.InvisibleAvoidables();
                    if(invisibleAvoidables != null)
                    {
                        ModifyWaveFunctionWithAvoidables(invisibleAvoidables, nextTrackWidth);
                    }

                    float turningPoint = m_waveFunction.PickTurnPointAtRandom(inEdge, outEdge);

                    // Converts the sampled fraction to a distance across the width and then to a
                    // distance before the corner.
                    m_turnDistance = GetTurnDistance(m_track, turningPoint * nextTrackWidth);
                    // Capped so the turn is never planned earlier than the margin that triggered
                    // planning.
                    if(m_turnDistance > fudgeMargin)
                    {
                        m_turnDistance = fudgeMargin;
                    }
                    m_hasChosenTurnDistance = true;
                }
                // Switches heading, then advances m_track and clears the flag so the next section
                // gets its own plan.
                if(trackRemaining < m_turnDistance)
                {
                    m_drivingVertically = !m_track.NextTrackSection.IsHorizontal();
                    m_track = m_track.NextTrackSection;
                    m_hasChosenTurnDistance = false;
                }
            }
            // Re-sent on every step, including before any turn.
            SetDirection();
        }
    }

    /// <summary>
    /// Each SlowDown with a BoxCollider cuts the buckets covered by its box width to 5%. Other
    /// slowdowns are skipped.
    /// </summary>
    private void ModifyWaveFunctionWithAvoidables(List<GameObject> avoidables, float nextTrackWidth)
    {
        PowerupGroup pg = m_track.NextTrackSection.PowerupGroup;
        foreach(GameObject go in avoidables)
        {
            if(go.activeSelf == true)
            {
                SlowDown[] slowdowns = go.GetComponentsInChildren<SlowDown>();
                foreach(SlowDown sd in slowdowns)
                {
                    Vector3 coord = pg.TrackCoords(sd.transform);
                    BoxCollider bc = sd.GetComponent<BoxCollider>();
                    if(bc != null)
                    {
                        Vector3 bcSize = bc.size;
                        float avoid = coord.x / nextTrackWidth;
                        float width = bcSize.x / nextTrackWidth;
                        width *= 1.0f; // Just in case we want to add a margin.
                        if(m_track.NextTrackSection.IsHorizontal())
                        {
                            avoid = 0.5f - avoid;
                        }
                        else
                        {
                            avoid = 0.5f + avoid;
                        }
                        float ix = Mathf.Lerp(0.0f, 1.0f, avoid);
                        m_waveFunction.SetAvoidRange(ix - (width / 2.0f), ix + (width / 2.0f), 0.05f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Full stopping distance minus the lateral distance. Past 0.9, stopping is computed at 1.05
    /// times top speed.
    /// </summary>
    private float GetTurnDistance(TrackSection track, float distanceAcrossTrack)
    {
        float speedParallel = m_car.SpeedParallelToTrack(track);
        if(distanceAcrossTrack > 0.9f)
        {
            speedParallel = m_car.TopSpeed * 1.05f;
        }
        float maxBrakingDist = BrakingDistance(speedParallel, float.MaxValue);
        float distToTurn = - distanceAcrossTrack + maxBrakingDist;

        return distToTurn;
    }

    /// <summary>
    /// Positive root of d = v1·t + a·t²/2, returning 0 for a distance of zero or less.
    /// </summary>
    private float TimeToReachInsideEdge(float distance, float v1)
    {
        if(distance <= 0)
        {
            return 0;
        }

        float accel = m_car.Acceleration();

        float time = (- v1 + Mathf.Sqrt((v1 * v1) + 2.0f * accel * distance)) / accel;

        return time;
    }
    
    /// <summary>
    /// t is capped at the time needed to stop. Example: speed 20 and braking 10 give 2 s and 20
    /// units, and the fudge tables then scale that at index 6 (multiplier 1.4).
    /// </summary>
    private float BrakingDistance(float speed, float t)
    {
        float brakingAccel = - m_car.BrakingAcceleration();
        float timeAccelerating = - (speed / brakingAccel); // NB brakingAccel is -ve.
        if(t > timeAccelerating)
        {
            t = timeAccelerating;
        }
        float distance = (brakingAccel * t * t * 0.5f) + (speed * t);
        distance = ApplyFudgeFactors(speed, distance);
        return distance;
    }

    /// <summary>
    /// Finds the first breakpoint above the speed and interpolates from the previous one. Below the
    /// first breakpoint it uses the first entry, and at or above the last it keeps the last entry.
    /// </summary>
    private float ApplyFudgeFactors(float speed, float distance)
    {

        float multi = FudgeFactorMultiplier[FudgeFactorMultiplier.Length - 1];
        float plus = FudgeFactorAddition[FudgeFactorAddition.Length - 1];

        for(int i = 0; i < FudgeSpeed.Length; i++)
        {
            if(FudgeSpeed[i] > speed)
            {
                if(i == 0)
                {
                    multi = FudgeFactorMultiplier[i];
                    plus = FudgeFactorAddition[i];
                    break;
                }
                multi = FudgeLerp(speed, FudgeSpeed[i - 1], FudgeSpeed[i], FudgeFactorMultiplier[i - 1], FudgeFactorMultiplier[i]);
                plus = FudgeLerp(speed, FudgeSpeed[i - 1], FudgeSpeed[i], FudgeFactorAddition[i - 1], FudgeFactorAddition[i]);
                break;
            }
        }
        distance = (distance * multi) + plus;

        return distance;
    }

    private float FudgeLerp(float s, float a0, float a1, float b0, float b1)
    {
        // Here s lies between a0 and a1, so ix stays within 0..1.
        float ix = (s - a0) / (a1 - a0);
        return Mathf.Lerp(b0, b1, ix);
    }

    /// <summary>
    /// Same lookup as ApplyFudgeFactors. A top speed of 15 falls between 14 (-1.4) and 16 (-1.0),
    /// giving -1.2.
    /// </summary>
    private float GetFudgeSafetyMargin(float speed)
    {
        float result = FudgeSafetyMargin[FudgeSafetyMargin.Length - 1];
        for(int i = 0; i < FudgeSpeed.Length; i++)
        {
            if(FudgeSpeed[i] > speed)
            {
                if(i == 0)
                {
                    result = FudgeSafetyMargin[i];
                    break;
                }
                result = FudgeLerp(speed, FudgeSpeed[i - 1], FudgeSpeed[i], FudgeSafetyMargin[i - 1], FudgeSafetyMargin[i]);
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// 0 degrees for vertical sections and 90 for horizontal ones.
    /// </summary>
    private void SetDirection()
    {
        if(m_drivingVertically)
        {
            m_car.SetTargetDirection(0);
        }
        else
        {
            m_car.SetTargetDirection(90); // degrees
        }
    }
}
