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
        GameOverScreen.StartRace();
    }
}
