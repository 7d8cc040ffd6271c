/*
 * Keeps a cached ranking of the cars in the race, refreshed from GameController while the race
 * runs. The start of driving fills the list and starts the frame count; the player falling off
 * stops refreshing and leaves the last list in place.
 */
using Core.Utils;
using System.Collections.Generic;

public class PositionManager : MonoSingleton<PositionManager>
{
    private const int UPDATE_POSITIONS_EVERY_X_FRAMES = 5;
    bool m_started;
    List<CarRank> m_orderedList;
    int m_frameCount = 0;

    protected override void Awake()
    {
        base.Awake();
        GameEvents.CarsStartedDriving += HandleCarsStartedDriving;
        GameEvents.PlayerFellOff += HandlePlayerFellOff;
        // Starting with an empty list means GetPositions returns a non-null list before the race
        // begins.
        m_orderedList = new List<CarRank>();
    }

    protected override void Init()
    {

    }

    void OnDestroy()
    {
        GameEvents.CarsStartedDriving -= HandleCarsStartedDriving;
        GameEvents.PlayerFellOff -= HandlePlayerFellOff;
    }

    void HandlePlayerFellOff()
    {
        m_started = false;
    }

    void HandleCarsStartedDriving()
    {
        UpdateOrder();
        m_started = true;
        m_frameCount = 0;
    }

    void UpdateOrder()
    {
        m_orderedList = GameController.Instance.GetAllCarPositionsInRace();
    }

    protected override void Update()
    {
        // if game has started count the frames, so are not updating every frame
        base.Update();
        if (m_started)
        {
            m_frameCount++;
            // Counting from zero at the start of driving, refreshes land on frames 5, 10, 15 and
            // so on.
            if (m_frameCount % UPDATE_POSITIONS_EVERY_X_FRAMES == 0)
            {
                UpdateOrder();
            }
        }
    }

    public List<CarRank> GetPositions()
    {
        return m_orderedList;
    }
}
