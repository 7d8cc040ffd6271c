/*
 * Shows or hides a coin-priced button that awards the next gacha car, based on the server game
 * settings, the coin balance and whether NewCarUnlockPopUp has a car left to give. UpdateVisual is
 * the single refresh path; it runs on enable, re-enable, start, currency updates and when the
 * new-car popup closes. A press opens the unlock popup, increments the saved gacha count, charges
 * the coins and sends an analytics event. Closing the popup equips the awarded car.
 */
using UnityEngine;
using UnityEngine.UI;
using UI;

using Evrario;
using Evrario.Market;

using Core.Utils;
using Core.Audio;
using Core.Events;

using EvrarioObjects;

using Core.Analytics;
using System.Collections.Generic;

public class WinACarButton : BaseBehaviour
{
    [SerializeField] private Text m_costText;
    [SerializeField] private UIAnimator m_anim;
    [SerializeField] private GameObject m_visuals;
    [SerializeField] private Transform m_normalPosition;
    [SerializeField] private Transform m_alwaysOnPosition;

    private Button m_button;
    /// <summary>
    /// Set as a side effect of CanAfford; OnWinACarPressed charges this stored value.
    /// </summary>
    private int m_cost;
    /// <summary>
    /// Kept from the press until the popup's close callback, which equips it.
    /// </summary>
    private Product m_productToAward;

    protected override void Awake()
    {
        base.Awake();

        CurrencyEvents.CurrencyUpdated += HandleCurencyUpdated;
        GameEvents.NewCarPopUpClosed += HandleNewCarPopUpClosed;
    }

    private void HandleNewCarPopUpClosed()
    {
        UpdateVisual();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        UpdateVisual();
    }

    protected override void OnReEnable()
    {
        base.OnReEnable();
        UpdateVisual();
    }

    private void HandleCurencyUpdated(int newBalance)
    {
        UpdateVisual();
    }

    private void UpdateVisual()
    {
        Product carProduct = NewCarUnlockPopUp.GetNextGachaCarToGive();
        bool winEnabled = IsWinACarEnabled();
        bool alwaysVisible = IsAlwaysVisible();
        bool canAfford = CanAfford();

        // When the always-visible setting is on, the visuals are moved to the always-on anchor and
        // centred there.
        // When the setting goes off, they move back to the normal anchor and are centred there.
        if(alwaysVisible || m_visuals.transform.parent == m_alwaysOnPosition)
        {
            m_visuals.transform.parent = alwaysVisible ? m_alwaysOnPosition : m_normalPosition;
            m_visuals.transform.localPosition = Vector2.zero;
        }

        if(winEnabled)
        {
            if(carProduct != null)
            {
                if(canAfford)
                {
                    // The entry animation plays only when the visuals are currently hidden, so
                    // repeated refreshes while affordable do not replay it.
                    if(!m_visuals.activeInHierarchy)
                    {
                        m_visuals.SetActive(true);
                        m_anim.PlayAnimation(ANIM_INWINCAR);
                    }
                }
                else
                {
                    // When unaffordable, the visuals are hidden unless the always-visible setting
                    // keeps them on screen; in that case the button is made non-interactable
                    // further down.
                    if(!alwaysVisible)
                    {
                        m_visuals.SetActive(false);
                    }
                }
            }
            else
            {
                // With no car left to give and not always visible, a shown button plays the exit
                // animation and hides in its end callback. In always-visible mode it is hidden at
                // once, with no animation.
                if(!alwaysVisible)
                {
                    if(m_visuals.activeInHierarchy)
                    {
                        m_anim.PlayAnimation(ANIM_OUTWINCAR, () => { m_visuals.SetActive(false); } );
                    }
                    else
                    {
                        m_visuals.SetActive(false);
                    }
                }
                else
                {
                    m_visuals.SetActive(false);
                }
            }
        }
        else
        {
            m_visuals.SetActive(false);
        }

        // m_button is assigned in Start, so a refresh that runs before Start skips this step;
        // Start's own refresh then sets it.
        if(m_button)
        {
            m_button.interactable = CanAfford();
        }

        m_costText.text = GetCost().ToString();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        CurrencyEvents.CurrencyUpdated -= HandleCurencyUpdated;
        GameEvents.NewCarPopUpClosed -= HandleNewCarPopUpClosed;
    }

    protected override void Start()
    {
        base.Start();
        m_button = GetComponent<Button>();

        UpdateVisual();
    }

    private bool CanAfford()
    {
        int balance = BankManager.Instance.GetCurrencyBalance("coin");

        // Stores the cost as well as returning the comparison; UpdateVisual calls this twice per
        // refresh.
        m_cost = GetCost();

        return balance >= m_cost;
    }

    private int GetCost()
    {
        // Stays 0 when the settings or their win-a-car section are missing, which makes CanAfford
        // true for any non-negative balance.
        int gachaCost = 0;
        SkiddyCarServerObject.SkiddyCarGameSettings gameSettings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();
        if(null != gameSettings &&
			gameSettings.winACarGameSettings != null)
		{
            int numberOfCarsGranted = SaveDataManager.GetInt("NUMBER_OF_GACHAS_USED", 0);
            int numCosts = gameSettings.winACarGameSettings.costs.Length;

            // The saved gacha count indexes the cost list, and past its end the last cost repeats.
            // With costs [100, 250, 500], counts 0, 1 and 2 give 100, 250 and 500, and any count
            // of 3 or more gives 500.
            if(numberOfCarsGranted >= numCosts)
            {
                gachaCost = gameSettings.winACarGameSettings.costs[numCosts - 1];
            }
            else
            {
                gachaCost = gameSettings.winACarGameSettings.costs[numberOfCarsGranted];
            }
        }

        return gachaCost;
    }

    private bool IsWinACarEnabled()
    {
        SkiddyCarServerObject.SkiddyCarGameSettings gameSettings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();
		if(null != gameSettings
				&& gameSettings.winACarGameSettings != null
				&& gameSettings.winACarGameSettings.isEnabled)
		{
			return true;
		}

		return false;
    }

    public void OnWinACarPressed()
    {
        AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, 2, 1.0f);

        NewCarUnlockPopUp popup = PopupBase.ShowPopup<NewCarUnlockPopUp>("Prefabs/Popups/PopUpNewCarUnlocked", OnNewCarUnlockClosed);
        // Stored so that OnNewCarUnlockClosed equips the same car the popup is configured with.
        m_productToAward = NewCarUnlockPopUp.GetNextGachaCarToGive();
        popup.Config(m_productToAward);
        popup.SetUpForWinAnotherCarFlow();

        // Incrementing the saved count moves GetCost to the next entry of the cost list for later
        // refreshes.
        int numberOfCarsGranted = SaveDataManager.GetInt("NUMBER_OF_GACHAS_USED", 0);
        numberOfCarsGranted++;
        SaveDataManager.SetInt("NUMBER_OF_GACHAS_USED", numberOfCarsGranted);

        // Charges m_cost, the value last stored by CanAfford during the previous refresh, not a
        // newly read cost. It is kept in price, because the charge refreshes m_cost to the next one.
        int price = m_cost;
        MutationHistoryManager.Instance.DoBankTransaction("coin", -price, WIN_A_CAR);

        List<Dispatcher.Param> analyticsParams = new List<Dispatcher.Param>();
        // The event carries the charged price and the car's client ID in lower case.
        analyticsParams.Add(new Dispatcher.Param("price", price));
        analyticsParams.Add(new Dispatcher.Param("vehicle_id", m_productToAward.clientID.ToLower()));
        Dispatcher.SendEvent("gacha_coin", analyticsParams.ToArray());
    }

    private void OnNewCarUnlockClosed(int closeStatus)
    {
        // closeStatus is ignored: however the popup closes, the awarded car is looked up by client
        // ID, equipped in the "car" slot, and the currently equipped car is broadcast.
        if(null != m_productToAward)
        {
            InventoryItem item = InventoryItemManager.Instance.GetInventoryItemWithClientID(m_productToAward.clientID);
            InventoryItemThemeManager.Instance.EquipItem(item, "car");
            UIEvents.SendItemEquipped(SkiddyCarThemeUtils.Instance.GetCurrentlyEquippedCar());
        }
    }

    private bool IsAlwaysVisible()
    {
        SkiddyCarServerObject.SkiddyCarGameSettings gameSettings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();
		if(null != gameSettings
				&& gameSettings.winACarGameSettings != null
				&& gameSettings.winACarGameSettings.isGachaButtonAlwaysVisible)
		{
			return true;
		}

		return false;
    }

    private const string WIN_A_CAR = "WIN_A_CAR";
    private const string ANIM_INWINCAR = "InWinCar";
    private const string ANIM_OUTWINCAR = "OutWinCar";
}
