using Evrario.Market;
using UnityEngine;

/// <summary>
/// The game's coin rewards, paid through the bank, and its VIP subscription.
/// </summary>
public static class SkiddyCarProducts
{
    private const string COIN = "coin";

    /// <summary>
    /// The collected coins, multiplied while the timed double-coins boost runs.
    /// </summary>
    public static int GetCoinsToAward(int coinsCollected)
    {
        if (DoubleCoinsForXMinsButton.DoesHaveDoubleCoins())
        {
            return Mathf.RoundToInt(coinsCollected * DoubleCoinsForXMinsButton.GetMultiplierAmount());
        }
        return coinsCollected;
    }

    public static void AwardCoins(int amount, string reason)
    {
        MutationHistoryManager.Instance.DoBankTransaction(COIN, amount, reason);
    }

    public static bool HasSubscriptionProduct()
    {
        return SkiddyCarSubscriptionManager.Instance.HasActiveSubscription();
    }
}
