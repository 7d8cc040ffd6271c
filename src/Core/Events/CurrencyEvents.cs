using System;

namespace Core.Events
{
    /// <summary>
    /// Raised by the bank when a balance changes, with the new balance.
    /// </summary>
    public static class CurrencyEvents
    {
        public static event Action<int> CurrencyUpdated;

        public static void SendCurrencyUpdated(int newBalance)
        {
            if (CurrencyUpdated != null)
            {
                CurrencyUpdated(newBalance);
            }
        }
    }
}
