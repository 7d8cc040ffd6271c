using System.Collections.Generic;
using Core.Analytics;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the race: puts the player's car and the AI cars on the start line, shows the level number
/// and starts the cars after a short countdown, ranks them, and ends the race when the player's car
/// leaves the track: a trial car is handed back and the game over screen opens.
/// </summary>
public class GameController : MonoSingleton<GameController>
{
    private const float COUNTDOWN_SECONDS = 1f;
    private const float START_LINE_FRONT_ROW = 7f;
    private const float START_LINE_ROW_SPACING = 3f;
    private const int CARS_PER_START_LINE_ROW = 3;
    private static readonly Vector3 ARROW_OFFSET = new Vector3(0f, 2f, 0f);

    [SerializeField] private TrackSection m_firstTrackSection;
    [SerializeField] private GameObject m_aiCarPrefab;
    [SerializeField] private GameObject m_carArrowPrefab;
    [SerializeField] private Text m_levelNumberText;
    [SerializeField] private int m_numberOfAICars = 3;
    [SerializeField] private float m_maxAIStupidity = 0.5f;

    private readonly List<Car> m_cars = new List<Car>();
    private Car m_playerCar;
    private float m_countdown = -1f;
    private bool m_racing;
    private float m_defaultFixedDeltaTime;

    protected override void Init()
    {
        m_defaultFixedDeltaTime = Time.fixedDeltaTime;
    }

    public float DefaultFixedDeltaTime
    {
        get { return m_defaultFixedDeltaTime; }
    }

    public void ClearCars()
    {
        foreach (Car car in m_cars)
        {
            Destroy(car.gameObject);
        }
        m_cars.Clear();
        m_playerCar = null;
        m_racing = false;
    }

    /// <summary>
    /// The equipped car's prefab, on the start line.
    /// </summary>
    public void CreatePlayerCar()
    {
        m_playerCar = AddCar(SkiddyCarThemeUtils.Instance.GetCurrentlyEquippedCar().carGO);
    }

    /// <summary>
    /// The AI cars, each driven by an AIController: with a random stupidity when stupidAI is set,
    /// faultless otherwise.
    /// </summary>
    public void AddAICarsSequence(bool stupidAI)
    {
        for (int i = 0; i < m_numberOfAICars; i++)
        {
            AIController ai = AddCar(m_aiCarPrefab).gameObject.AddComponent<AIController>();
            ai.SetStupidity(stupidAI ? Random.Range(0f, m_maxAIStupidity) : 0f);
        }
    }

    private Car AddCar(GameObject prefab)
    {
        Car car = Instantiate(prefab).GetComponent<Car>();
        m_cars.Add(car);
        PlaceOnStartLine(car, m_cars.Count - 1);
        return car;
    }

    private void PlaceOnStartLine(Car car, int index)
    {
        float across = (index % CARS_PER_START_LINE_ROW - 1) * m_firstTrackSection.TrackWidth() / 4f;
        float along = START_LINE_FRONT_ROW - index / CARS_PER_START_LINE_ROW * START_LINE_ROW_SPACING;
        car.PlaceOnTrack(m_firstTrackSection, m_firstTrackSection.transform.position + new Vector3(across, 0f, along));
    }

    /// <summary>
    /// Shows the level number, and starts the cars once the countdown is over.
    /// </summary>
    public void ShowLevelNumberSequence()
    {
        m_levelNumberText.text = "Level " + LevelManager.Instance.GetCurrentLevel();
        m_levelNumberText.gameObject.SetActive(true);
        m_countdown = COUNTDOWN_SECONDS;
    }

    /// <summary>
    /// The track laid afresh, every car back on the start line and waiting, each AI reset;
    /// startDriving starts them at once.
    /// </summary>
    public void Reset(bool startDriving)
    {
        for (TrackSection section = m_firstTrackSection; section != null; section = section.NextTrackSection)
        {
            section.Lay();
        }
        for (int i = 0; i < m_cars.Count; i++)
        {
            PlaceOnStartLine(m_cars[i], i);
            AIController ai = m_cars[i].GetComponent<AIController>();
            if (ai != null)
            {
                ai.Reset();
            }
        }
        if (startDriving)
        {
            StartCars();
        }
    }

    private void StartCars()
    {
        foreach (Car car in m_cars)
        {
            car.StartDriving();
        }
        m_racing = true;
        GameEvents.SendCarsStartedDriving();
    }

    /// <summary>
    /// Puts the arrow with its YOU tag above the car, shown.
    /// </summary>
    public void AddArrowToCar(Car car)
    {
        CarArrow arrow = Instantiate(m_carArrowPrefab, car.transform).GetComponent<CarArrow>();
        arrow.transform.localPosition = ARROW_OFFSET;
        arrow.Config(true);
        arrow.ShowArrow();
        InGameArrowManager.Instance.Add(arrow);
    }

    public Car GetPlayerCar()
    {
        return m_playerCar;
    }

    public float PlayerDistanceTravelled()
    {
        return m_playerCar.DistanceTravelled();
    }

    /// <summary>
    /// The cars by distance travelled, leader first.
    /// </summary>
    public List<CarRank> GetAllCarPositionsInRace()
    {
        List<Car> cars = new List<Car>(m_cars);
        cars.Sort((a, b) => b.DistanceTravelled().CompareTo(a.DistanceTravelled()));
        return cars.ConvertAll(car => new CarRank(car, cars.IndexOf(car) + 1));
    }

    public void SendGameOverEvent(bool won)
    {
        CarRank playerRank = GetAllCarPositionsInRace().Find(rank => rank.car == m_playerCar);
        Dispatcher.SendEvent(Events.GAME_OVER, new Dispatcher.Param[]
        {
            new Dispatcher.Param(Params.LEVEL_NUMBER, LevelManager.Instance.GetCurrentLevel()),
            new Dispatcher.Param(Params.POSITION, playerRank != null ? playerRank.position : 0),
            new Dispatcher.Param(Params.RESULT, won ? "won" : "crashed")
        });
    }

    /// <summary>
    /// The game opens on the start screen with the equipped car in the menu arena.
    /// </summary>
    private void Start()
    {
        SkiddyCarScreenManager.ReplaceAllScreens(SkiddyCarScreenManager.Screen.START_SCREEN);
        Arena.Instance.SetUpForMenu();
    }

    protected override void Update()
    {
        base.Update();
        if (m_countdown >= 0f)
        {
            m_countdown -= Time.deltaTime;
            if (m_countdown < 0f)
            {
                m_levelNumberText.gameObject.SetActive(false);
                StartCars();
            }
        }
        if (m_racing && m_playerCar.GetCurrentTrackSection() == null && !m_playerCar.IsFinished())
        {
            m_racing = false;
            GameEvents.SendPlayerFellOff();
            SkiddyCarThemeUtils.Instance.EndTryTrialCar();
            SkiddyCarScreenManager.ReplaceAllScreens(SkiddyCarScreenManager.Screen.GAME_OVER_SCREEN);
        }
    }
}
