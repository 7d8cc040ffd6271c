using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a coin prize; collecting pays it and closes the popup.
/// </summary>
public class PrizeBoxCollectPopup : PopupBase
{
    public enum State
    {
        DAILY_REWARD
    }

    [SerializeField] private Text m_coinsText;

    private int m_coins;
    private State m_state;

    public void Config(int coins, State state)
    {
        m_coins = coins;
        m_state = state;
        m_coinsText.text = coins.ToString();
    }

    public void OnCollectPressed()
    {
        SkiddyCarProducts.AwardCoins(m_coins, m_state.ToString());
        Close(0);
    }
}
