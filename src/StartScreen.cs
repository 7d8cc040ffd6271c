using Core.Utils;
using UnityEngine;

/// <summary>
/// The start screen: the upgrade buttons, the win-a-car button, and Play, which starts a race.
/// </summary>
public class StartScreen : UI.Screen
{
    [SerializeField] private UpgradeButtonsGroup m_upgradeButtons;

    protected override void Start()
    {
        base.Start();
        m_upgradeButtons.TryShow();
    }

    public void OnPlayPressed()
    {
        GameController.Instance.ClearCars();
        GameController.Instance.CreatePlayerCar();
        GameController.Instance.AddAICarsSequence(true);
        GameController.Instance.ShowLevelNumberSequence();
        SkiddyCarScreenManager.ReplaceAllScreens(SkiddyCarScreenManager.Screen.GAME_SCREEN);
        GameController.Instance.Reset(false);
        GameController.Instance.AddArrowToCar(GameController.Instance.GetPlayerCar());
        GameController.Instance.GetPlayerCar().StartPreEngineSound();
        MonoSingleton<UseStatsManager>.Instance.RecordANewPlay();
    }
}
