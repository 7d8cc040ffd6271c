// Stand-in for billing (the maker's SDK, Evrario.Market.Subscriptions): no store is reached, and
// the player has no subscription unless a test's own call says so.
using Core.Utils;

namespace Evrario.Market.Subscriptions
{
    /// <summary>
    /// Whether the player subscribes, with the game's switch for subscriptions.
    /// </summary>
    public abstract class SubscriptionManager : MonoSingleton<SubscriptionManager>
    {
        private bool m_subscribedForTest;

        protected override void Init()
        {
        }

        protected abstract bool SubscriptionEnabledClientSwitch();

        protected abstract bool SubscriptionBootFullScreenPopUpEnabledClientSwitch();

        public bool HasActiveSubscription()
        {
            return SubscriptionEnabledClientSwitch() && m_subscribedForTest;
        }

        /// <summary>
        /// Tests only: what the store would report for a subscriber.
        /// </summary>
        public void SetSubscribedForTest(bool subscribed)
        {
            m_subscribedForTest = subscribed;
        }
    }
}
