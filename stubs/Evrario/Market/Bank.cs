// Stand-in for the maker's SDK bank (Evrario.Market): balances kept in PlayerPrefs.
using Core.Events;
using Core.Utils;
using UnityEngine;

namespace Evrario.Market
{
    /// <summary>
    /// The player's currency balances.
    /// </summary>
    public class BankManager : MonoSingleton<BankManager>
    {
        internal const string BALANCE_KEY_PREFIX = "BANK_";

        protected override void Init()
        {
        }

        public int GetCurrencyBalance(string currency)
        {
            return int.Parse(PlayerPrefs.GetString(BALANCE_KEY_PREFIX + currency, "0"));
        }
    }

    /// <summary>
    /// Changes a balance, logs why, and raises CurrencyUpdated with the new balance.
    /// </summary>
    public class MutationHistoryManager : MonoSingleton<MutationHistoryManager>
    {
        protected override void Init()
        {
        }

        public void DoBankTransaction(string currency, int amount, string reason)
        {
            int balance = BankManager.Instance.GetCurrencyBalance(currency) + amount;
            PlayerPrefs.SetString(BankManager.BALANCE_KEY_PREFIX + currency, balance.ToString());
            Debug.Log("Bank: " + amount + " " + currency + " for " + reason + ", balance " + balance);
            CurrencyEvents.SendCurrencyUpdated(balance);
        }
    }
}
