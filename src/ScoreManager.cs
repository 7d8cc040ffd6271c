using Core.Utils;

/// <summary>
/// Counts the coins the player's car collects in a race; the race's score is its coins.
/// </summary>
public class ScoreManager : MonoSingleton<ScoreManager>
{
    private int m_coinsCollectedInRace;

    protected override void Init()
    {
    }

    public void AddCoin()
    {
        m_coinsCollectedInRace++;
    }

    public int GetCoinsCollectedInRace()
    {
        return m_coinsCollectedInRace;
    }

    public void ResetCoinsCollectedInRace()
    {
        m_coinsCollectedInRace = 0;
    }

    public void ResetScore()
    {
        ResetCoinsCollectedInRace();
    }
}
