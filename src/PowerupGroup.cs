using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A powerup group consists of all of the objects on the track:
/// - Powerups using a pool of possible powerups, and setting only zero or one to be active.
/// - Avoidable obstacles which visually overlap with powerups.
/// - Invisible avoidble obstacles so that the users must drive on the shoulders to collect cash.
/// </summary>
public class PowerupGroup : MonoBehaviour
{
    [SerializeField] public List<GameObject> m_powerUps;
    [SerializeField] public List<GameObject> m_avoidables;
    [SerializeField] public List<GameObject> m_invisibleAvoidables;

    private GameObject m_avoidablePrefab;
    private GameObject m_invisibleAvoidablePrefab;
    private GameObject m_powerupPrefab;

    void Start()
    {
    }

    void Update()
    {
        
    }

    public void Init(GameObject avoidablePrefab, GameObject invisibleAvoidablePrefab,
                     GameObject powerupPrefab)
    {
        m_avoidablePrefab = avoidablePrefab;
        m_powerupPrefab = powerupPrefab;
        m_invisibleAvoidablePrefab = invisibleAvoidablePrefab;
    }


    public void Populate() {
        // Old boosts and slow-downs are removed first, so calling this again does not stack new
        // instances on the same slots.
        ClearAnyExistingPowerUps();
        foreach (GameObject go in m_powerUps) {
            Transform t = go.transform;
            // A slot with no children gets one instance itself; otherwise each direct child gets
            // one and the slot itself gets none.
            if (t.childCount == 0) {
                AttachPowerup(t);
            } else {
                foreach (Transform ct in t) {
                    AttachPowerup(ct);
                }
            }
        }
        foreach (GameObject go in m_avoidables) {
            Transform t = go.transform;
            if (t.childCount == 0) {
                AttachAvoidable(t);
            } else {
                foreach (Transform ct in t) {
                    AttachAvoidable(ct);
                }
            }
        }
        foreach (GameObject go in m_invisibleAvoidables) {
            Transform t = go.transform;
            if (t.childCount == 0) {
                AttachInvisibleAvoidable(t);
            } else {
                foreach (Transform ct in t) {
                    AttachInvisibleAvoidable(ct);
                }
            }
        }
        // must do last because it uses powerupGroup information:
        RandomlyEnablePowerups();
    }

    /// <summary>
    /// Deletes any existing powerups from the scene.
    /// </summary>
    private void ClearAnyExistingPowerUps() {
        TurboBoost[] boosts = GetComponentsInChildren<TurboBoost>(true);
        foreach (TurboBoost boost in boosts) {
            // Detaching first keeps the object out of this group's hierarchy until Destroy
            // completes at the end of the frame.
            boost.transform.parent = null;  // break relationship with parent
            Destroy(boost.gameObject);
        }
        SlowDown[] slowDowns = GetComponentsInChildren<SlowDown>(true);
        foreach (SlowDown slowDown in slowDowns) {
            slowDown.transform.parent = null;  // break relationship with parent
            Destroy(slowDown.gameObject);
        }
    }

    private void AttachPowerup(Transform transform) {
        GameObject go = Instantiate(m_powerupPrefab, transform);
        // All three attach methods face the instance backwards relative to its slot.
        go.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
    }

    private void AttachAvoidable(Transform transform) {
        GameObject go = Instantiate(m_avoidablePrefab, transform);
        go.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
    }

    private void AttachInvisibleAvoidable(Transform transform) {
        GameObject go = Instantiate(m_invisibleAvoidablePrefab, transform);
        go.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
    }

    /// <summary>
    /// There is a pool of possible powerups and so irrespective of how many
    /// powerups are generated, only zero or one of them should be active.
    /// </summary>
    public void RandomlyEnablePowerups() {
        int num_powerups = m_powerUps.Count;
        int num_avoidables = m_avoidables.Count;
        int level = LevelManager.Instance.GetCurrentLevel();
        // Get the probabilities from the static method
        float prob_powerup = TrackController.OverrideProbabilityOfTurboBoost(level);
        float prob_slow_down = TrackController.OverrideProbabilityOfSlowDown(level);
        // A single roll picks among three outcomes. With turbo 0.2 and slow-down 0.3, p below 0.2
        // gives a powerup, 0.2 to 0.5 gives an avoidable, and anything else gives neither.
        float prob_powerup_cumulative = prob_powerup + prob_slow_down;
        float p = UnityEngine.Random.value;
        if (p < prob_powerup) {
            // The upper bound is exclusive, so any index from zero to count minus one can be
            // chosen. With an empty list the index is zero, which matches no slot, so nothing is
            // enabled.
            int index = UnityEngine.Random.Range(0, num_powerups);
            DisableAllPowerupsExceptOne(index);
            DisableAllAvoidablesExceptOne(-1);  // full disable all
        } else if (p < prob_powerup_cumulative) {
            DisableAllPowerupsExceptOne(-1);  // full disable all
            int index = UnityEngine.Random.Range(0, num_avoidables);
            DisableAllAvoidablesExceptOne(index);            
        } else {
            DisableAllPowerupsExceptOne(-1);  // full disable all
            DisableAllAvoidablesExceptOne(-1);  // full disable all            
        }
    }

    private void DisableAllPowerupsExceptOne(int powerUpNum) {
        // An index of -1 never matches, so it turns every slot off.
        for (int i = 0; i < m_powerUps.Count; i++) {
            m_powerUps[i].SetActive(i == powerUpNum);
        }
    }

    private void DisableAllAvoidablesExceptOne(int avoidableNum) {
        for (int i = 0; i < m_avoidables.Count; i++) {
            m_avoidables[i].gameObject.SetActive(i == avoidableNum);
        }
    }

    public List<GameObject> PowerUps() { return m_powerUps; }

    public List<GameObject> Avoidables() { return m_avoidables; }

    public List<GameObject> InvisibleAvoidables() { return m_invisibleAvoidables;}

    /// <summary>
    /// Given a powerup transform, it will return the 3D vector position along the track.
    /// </summary>
    public Vector3 TrackCoords(Transform powerup) {
        Vector3 pos = powerup.localPosition;
        Transform parent = powerup;
        // Adds each ancestor's local position up to and including this group, without applying
        // rotation or scale. If the transform is not under this group, the loop reaches a null
        // parent, which throws before the null check is reached.
        do {
            parent = parent.parent;
            pos += parent.localPosition;
        } while (parent != this.transform && parent != null);
        return pos;
    }

}
