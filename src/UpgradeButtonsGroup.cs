/*
 * Drives three upgrade buttons (speed, boost, offline earnings): each refresh writes cost and
 * reward texts, then plays Active, Locked or AdActive on each button's animator, based on the coin
 * balance and the cost from UpgradeSystem. TryShow runs ConfigureAll before
 * CheckForVideoUpgradeOpportunity, because the second picks its button from the unaffordable list
 * that the first rebuilds. The picked button turns its next press into a rewarded video request,
 * and a Finished result grants that upgrade for free. Currency updates and finished press
 * animations rebuild every button. An upgrade tutorial stays up until the speed button is pressed
 * once.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UI;

using Core.Analytics;
using Core.Utils;
using Core.Events;
using Core.Audio;
using Core.Ads;
using Core.Localisation;

using Evrario.Market;

public class UpgradeButtonsGroup : BaseBehaviour
{
    [SerializeField] private UIAnimator m_animatorBoost;
    [SerializeField] private UIAnimator m_animatorEarnings;
    [SerializeField] private UIAnimator m_animatorSpeed;

    [SerializeField] private Text m_offlineEarningsRewardValueText;
    [SerializeField] private Text m_boostRewardValueText;
    [SerializeField] private Text m_speedRewardValueText;
    [SerializeField] private Text m_offlineEarningsCostText;
    [SerializeField] private Text m_boostCostText;
    [SerializeField] private Text m_speedCostText;
    [SerializeField] private Transform m_upgradeButtonsContainer;
    [SerializeField] private UpgradeButtonFTUE m_upgradeButtonFTUE;

    /// <summary>
    /// Rebuilt by ConfigureAll on every refresh; holds the animators of buttons whose cost exceeds
    /// the coin balance, in speed, boost, earnings order before any shuffle.
    /// </summary>
    private List<UIAnimator> m_animatorButtonsUnaffordable = new List<UIAnimator>();
    /// <summary>
    /// Null outside a video offer; the press handlers and Configure methods compare it by reference
    /// with each button's animator.
    /// </summary>
    private UIAnimator m_animatorVideoReward; // stores the current button during a video reward flow

    protected override void Awake()
    {
        base.Awake();
        // Subscribed for the object's whole lifetime and removed in OnDestroy, so any currency
        // change rebuilds the buttons, even while the container is hidden.
        CurrencyEvents.CurrencyUpdated += HandleCurencyUpdated;
    }

    #region startup

    public void TryShow()
    {
        var gameSettings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();
        if(gameSettings.upgradeSystemSettings.upgradeSystemOn)
        {
            m_upgradeButtonsContainer.gameObject.SetActive(true);
            ConfigureAll();
            CheckForVideoUpgradeOpportunity();

            // The count is at most 2 when at least one of the three buttons is affordable. For
            // example, with coins covering only the speed cost, boost and earnings are listed, the
            // count is 2, and the tutorial appears unless its saved flag is set.
            if(m_animatorButtonsUnaffordable.Count <= 2)
            {
                if(!SaveDataManager.GetBool("UPGRADE_BUTTONS_FTUE_SHOWN", false))
                {
                    m_upgradeButtonFTUE.gameObject.SetActive(true);
                    m_upgradeButtonFTUE.Initialise(m_animatorSpeed.gameObject.transform);
                }
            }
        }
        else
        {
            m_upgradeButtonsContainer.gameObject.SetActive(false);
        }
    }

    public void Hide()
    {
        m_upgradeButtonsContainer.gameObject.SetActive(false);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        CurrencyEvents.CurrencyUpdated -= HandleCurencyUpdated;
    }

    #endregion startup

    // Configures all upgrade buttons
    private void ConfigureAll()
    {
        // Cleared first because each Configure method appends its own animator when unaffordable;
        // without this, repeated refreshes would list the same button more than once.
        m_animatorButtonsUnaffordable.Clear();
        ConfigureSpeedButton();
        ConfigureBoostButton();
        ConfigureOfflineEarningsButton();
    }

    #region video upgrades

    // Checks if the player is eligble for a "free upgrade through video"
    // Plays the flipping on video animation if yes
    private void CheckForVideoUpgradeOpportunity()
    {
        var raceAttempts = SaveDataManager.GetInt("RACE_ATTEMPTS_TOWARDS_VIDEO_UPGRADE", 0);
        var gameSettings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();
        if(raceAttempts >= gameSettings.upgradeSystemSettings.raceAttemptsToOfferVideoForUpgrade)
        {
            // The counter is reset as soon as it reaches the threshold (for example 3 of 3), even
            // when every button is affordable. In that case no offer is made, and the counting
            // starts again from zero.
            SaveDataManager.SetInt("RACE_ATTEMPTS_TOWARDS_VIDEO_UPGRADE", 0);

            if(m_animatorButtonsUnaffordable.Count > 0)
            {
                if(m_animatorButtonsUnaffordable.Count > 1)
                {
                    // Shuffling decides which unaffordable button carries the offer; a single
                    // entry needs no reordering.
                    m_animatorButtonsUnaffordable.Shuffle();
                }

                m_animatorVideoReward = m_animatorButtonsUnaffordable[0];
                m_animatorVideoReward.PlayAnimation(ANIM_ADACTIVE);  // play flipping animation
            }
        }
    }

    // Will attempt to start an AdsManager video for an "upgrade for free" flow
    private void TryToPlayRewardVideoForUpgrade()
    {
        // With no reachability at all, the no-connection popup shows in its default form. When
        // online but no ad is ready, the same popup is initialised with the no-ad text key.
        var connected = (Application.internetReachability != NetworkReachability.NotReachable);

        if(connected)
        {
            if(AdsManager.Instance.CanShowUserRequestedAd(VIDEO_UPGRADE)) //check if there's been a cache fail etc before showing
            {
                AdsManager.Instance.ShowUserRequestedAd(WatchVideoCallback, VIDEO_UPGRADE);
            }
            else
            {
                PopupNoConnection popup = PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
                popup.Init("PopupNoConnection.NoAdToShow");
            }
        }
        else
        {
            PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
        }
    }

    // from AdsManager
    public void WatchVideoCallback(AdsManager.VideoResult result)
    {
        // Any result other than Finished leaves m_animatorVideoReward set, so the button keeps its
        // offer and its next press asks for a video again.
        if(result != AdsManager.VideoResult.Finished) { return; }

        if(m_animatorVideoReward == m_animatorBoost)
        {
            UpgradeSystem.Instance.GiveBoostUpgradeForFree();
        }
        else if (m_animatorVideoReward == m_animatorSpeed)
        {
            UpgradeSystem.Instance.GiveSpeedUpgradeForFree();
        }
        else if (m_animatorVideoReward == m_animatorEarnings)
        {
            UpgradeSystem.Instance.GiveOfflineEarningsUpgradeForFree();
        }

        // The offer is cleared only after the pressed animation starts. When the animation ends,
        // UpgradePressedFinishedCallback runs ConfigureAll, which no longer sees an offer and sets
        // each button back to Active or Locked.
        m_animatorVideoReward.PlayAnimation(ANIM_ADPRESSED, UpgradePressedFinishedCallback); // play pressed animation
        m_animatorVideoReward = null;
    }

    #endregion video upgrades

    // Called when any upgrade is pressed
    private void UpgradePressedFinishedCallback()
    {
        ConfigureAll();
    }

    #region on pressed

    public void OnBoostPressed()
    {
        // The video check comes first, so a button holding the offer never spends coins on this
        // press, even if the balance now covers the cost.
        if(m_animatorVideoReward != null && m_animatorVideoReward == m_animatorBoost)
        {
            TryToPlayRewardVideoForUpgrade();
        }
        else if(UpgradeSystem.Instance.TryPurchaseBoost())
        {
            // Sound and the pressed animation run only when the purchase reports success; the
            // refresh waits for the animation's end callback.
            AudioManager.Instance.PlayOneShot(AudioClips.UPGRADE, 2, 1.0f);
            m_animatorBoost.PlayAnimation(ANIM_PRESSED, UpgradePressedFinishedCallback);
        }
    }

    public void OnOfflineEarningsPressed()
    {
        if(m_animatorVideoReward != null && m_animatorVideoReward == m_animatorEarnings)
        {
            TryToPlayRewardVideoForUpgrade();
        }
        else if(UpgradeSystem.Instance.TryPurchaseOfflineEarnings())
        {
            AudioManager.Instance.PlayOneShot(AudioClips.UPGRADE, 2, 1.0f);
            m_animatorEarnings.PlayAnimation(ANIM_PRESSED, UpgradePressedFinishedCallback);
        }
    }

    public void OnSpeedPressed()
    {
        if(m_animatorVideoReward != null && m_animatorVideoReward == m_animatorSpeed)
        {
            TryToPlayRewardVideoForUpgrade();
        }
        else if(UpgradeSystem.Instance.TryPurchaseSpeed())
        {
            AudioManager.Instance.PlayOneShot(AudioClips.UPGRADE, 2, 1.0f);
            m_animatorSpeed.PlayAnimation(ANIM_PRESSED, UpgradePressedFinishedCallback);
        }

        // Runs after the press whatever its outcome, so any speed press while the tutorial is
        // showing saves the flag and hides the tutorial. SetParent with true keeps the button's
        // world position as it joins the container, and ConfigureAll redraws the buttons at once.
        if(m_upgradeButtonFTUE.gameObject.activeInHierarchy)
        {
            SaveDataManager.SetBool("UPGRADE_BUTTONS_FTUE_SHOWN", true);
            m_upgradeButtonFTUE.gameObject.SetActive(false);
            m_animatorSpeed.gameObject.transform.SetParent(m_upgradeButtonsContainer, true);
            ConfigureAll();
        }
    }

    #endregion on pressed

    #region configure buttons

    private void ConfigureBoostButton()
    {
        var cost = UpgradeSystem.Instance.GetBoostCost();
        m_boostCostText.text = cost.ToString();

        var boostValue = UpgradeSystem.Instance.GetBoostDisplayValue();
        m_boostRewardValueText.text = boostValue.ToString() + "%";

        // when the video reward is active overrides other animations
        if(m_animatorVideoReward != null && m_animatorVideoReward == m_animatorBoost)
        {
            m_animatorBoost.PlayAnimation(ANIM_ADACTIVE);
        }
        else if(BankManager.Instance.GetCurrencyBalance("coin") >= UpgradeSystem.Instance.GetBoostCost())
        {
            m_animatorBoost.PlayAnimation(ANIM_ACTIVE);
        }
        else
        {
            // Reached when the coin balance is below the cost, for example a balance of 100
            // against a cost of 120; a balance equal to the cost counts as affordable. Being added
            // here is what makes the button a candidate for the video offer.
            m_animatorButtonsUnaffordable.Add(m_animatorBoost);
            m_animatorBoost.PlayAnimation(ANIM_LOCKED);
        }
    }

    private void ConfigureOfflineEarningsButton()
    {
        var cost = UpgradeSystem.Instance.GetOfflineEarningsCost();
        m_offlineEarningsCostText.text = cost.ToString();

        var earningsValue = UpgradeSystem.Instance.GetOfflineEarningsDisplayValue();
        m_offlineEarningsRewardValueText.text = earningsValue.ToString() + "%";

        // when the video reward is active overrides other animations
        if(m_animatorVideoReward != null && m_animatorVideoReward == m_animatorEarnings)
        {
            m_animatorEarnings.PlayAnimation(ANIM_ADACTIVE);
        }
        else if(BankManager.Instance.GetCurrencyBalance("coin") >= UpgradeSystem.Instance.GetOfflineEarningsCost())
        {
            m_animatorEarnings.PlayAnimation(ANIM_ACTIVE);
        }
        else
        {
            // Same rule as the boost button: only unaffordable buttons enter the list that the
            // video offer draws from.
            m_animatorButtonsUnaffordable.Add(m_animatorEarnings);
            m_animatorEarnings.PlayAnimation(ANIM_LOCKED);
        }
    }

    private void ConfigureSpeedButton()
    {
        var cost = UpgradeSystem.Instance.GetSpeedCost();
        m_speedCostText.text = cost.ToString();

        var speedValue = UpgradeSystem.Instance.GetSpeedDisplayValue();
        m_speedRewardValueText.text = speedValue.ToString() + "%";

        // when the video reward is active overrides other animations
        if(m_animatorVideoReward != null && m_animatorVideoReward == m_animatorSpeed)
        {
            m_animatorSpeed.PlayAnimation(ANIM_ADACTIVE);
        }
        else if(BankManager.Instance.GetCurrencyBalance("coin") >= UpgradeSystem.Instance.GetSpeedCost())
        {
            m_animatorSpeed.PlayAnimation(ANIM_ACTIVE);
        }
        else
        {
            // Speed is configured first in ConfigureAll, so when it is unaffordable it is the
            // list's first entry before any shuffle.
            m_animatorButtonsUnaffordable.Add(m_animatorSpeed);
            m_animatorSpeed.PlayAnimation(ANIM_LOCKED);
        }
    }

    #endregion configure buttons

    /// <summary>
    /// newBalance is unused; each Configure method reads the coin balance from BankManager itself.
    /// </summary>
    private void HandleCurencyUpdated(int newBalance)
    {
        ConfigureAll();
    }

    private const string VIDEO_UPGRADE = "VIDEO_UPGRADE";

    private const string ANIM_ACTIVE = "Active";
    private const string ANIM_LOCKED = "Locked";
    private const string ANIM_ADACTIVE = "AdActive";
    private const string ANIM_ADLOCKED = "AdLocked";
    private const string ANIM_MAXED = "Maxed";
    private const string ANIM_PRESSED = "Pressed";
    private const string ANIM_ADPRESSED = "AdPressed";
}
