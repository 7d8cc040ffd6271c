/*
 * Runs the screen shown after a crash: Awake turns the race's collected coins into an award,
 * clears the race counter, and may offer one rewarded-video extra chosen by weighted random,
 * either a free trial of a locked car or a double-coins-for-time button. Collect pays the coins
 * once. Double pays the base amount before a rewarded ad and again when the video finishes. Free
 * Trial plays a rewarded ad that marks a trial car to equip. The flags these handlers set are read
 * later by TransitionToHomeScreen, which resets race state, counts a level fail, sends offer
 * analytics, equips any earned trial car and then either returns to the start screen or starts the
 * next race.
 */
using System;
using System.Collections.Generic;
using Core;
using Core.Ads;
using Evrario.Market;
using Core.Analytics;
using Core.Localisation;
using Core.Utils;
using EvrarioObjects;
using Quests;
using UnityEngine;
using UnityEngine.UI;

public class GameOverScreen : UI.Screen
{
    /// <summary>
    /// Placement keys passed to AdsManager for the two rewarded ads, plus the source key recorded
    /// when coins are awarded.
    /// </summary>
    const string REWARD_FOR_FREE_TRIAL = "REWARD_FOR_FREE_TRIAL";
    const string DOUBLE_COINS = "DOUBLE_COINS";
    const string COINS_GAME_OVER = "COINS_GAME_OVER";

    [SerializeField] Text m_coinsEarnedValueText;
    [SerializeField] Text m_collectButtonText;
    [SerializeField] GameObject m_doubleCoinsObject;

    [Header("Free Trial")]
    [SerializeField] GameObject m_freeTrialParent;
    [SerializeField] Transform m_3dModelParent;

    [Header("Double Coin Button")]
    [SerializeField] DoubleCoinsForXMinsButton m_doubleCoinsButton;

    /// <summary>
    /// Amount fixed once in Awake and used by every payout and analytic, so doubling means paying
    /// this same value twice.
    /// </summary>
    int m_coinsToGive;
    CarScriptableAccessor m_itemToTrial;
    bool m_giveFreeTrial;
    bool m_doublePressed;
    /// <summary>
    /// Set once the base amount has been paid by the double path, so Collect and later Double
    /// presses do not pay it again.
    /// </summary>
    bool m_doubleCoinsAwarded;
    /// <summary>
    /// True only when a locked car was actually found and displayed, so the rent-a-car analytic is
    /// sent only for offers the player saw.
    /// </summary>
    bool m_freeTrialShown;
    bool m_doubleCoinsForXMinsShown;
    bool m_doubleCoinForTimePressed;
    /// <summary>
    /// Stored from the interstitial attempt on Collect; if an interstitial showed, the race is not
    /// auto-started.
    /// </summary>
    bool m_shownInterstitial;

    protected override void Awake()
    {
        base.Awake();

        // Counts one game over toward any quest objective of that kind each time this screen is
        // created.
        QuestSystem.Instance.SendQuestObjectiveEvent("GetXGameOvers", new TargetValueMetadata(1));

        // Set the value of coins collected
        m_coinsToGive = SkiddyCarProducts.GetCoinsToAward(ScoreManager.Instance.GetCoinsCollectedInRace());
        m_coinsEarnedValueText.text = m_coinsToGive.ToString();
        // The race counter is cleared after the award is computed, so the value on screen is the
        // only record of this race's coins.
        ScoreManager.Instance.ResetCoinsCollectedInRace();

        SkiddyCarServerObject.SkiddyCarGameSettings gameSettings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();
        m_doubleCoinsObject.SetActive(false);
        // The double button needs both the server setting and a positive award; with 0 coins
        // doubling would pay nothing.
        if (gameSettings.gameOverSettings.showDoubleCoinsButton && m_coinsToGive > 0)
        {
            m_doubleCoinsObject.SetActive(true);
        }

        // The button reads Collect when there are coins to take and Continue otherwise, but both
        // call OnCollectPressed.
        if (m_coinsToGive > 0)
        {
            m_collectButtonText.text = TextManager.Get("GameOverScreen.Collect");
        }
        else
        {
            m_collectButtonText.text = TextManager.Get("GameOverScreen.Continue");
        }

        GameController.Instance.SendGameOverEvent(false);

        // The reward offer is picked after the coin display is set up, and only when a network
        // connection is reported.
        TryShowVideoRewardButton();

        Dispatcher.SendEvent("you_crashed", "coins_offered", m_coinsToGive);
    }

    void TryShowVideoRewardButton()
    {
        bool hasInternet = Application.internetReachability != NetworkReachability.NotReachable;

        if (hasInternet)
        {
            // Decide what to show
            // This is a weighted randon decision
            int freeCarAdWeight = CanShowTrialItemWeight();
            int doubleCoinsAdWeight = CanShowDoubleCoinsWeight();
            int totalWeight = freeCarAdWeight + doubleCoinsAdWeight;

            System.Random random = new System.Random();
            // Picks in [0, total): with weights 3 and 1 the total is 4, so 0 to 2 offer the trial
            // and 3 offers double coins. If both weights are 0, Next(0, 0) gives 0, neither branch
            // passes and nothing is offered.
            int randomChoice = random.Next(0, totalWeight);

            m_freeTrialShown = false;
            if (randomChoice < freeCarAdWeight)
            {
                // If no locked car exists, this returns false and no other offer is tried, so the
                // screen shows neither extra.
                m_freeTrialShown = TryShowFreeTrial();
            }
            else if (totalWeight > 0)
            {
                if (!m_freeTrialShown)
                {
                    // m_freeTrialShown is always false at this point, so this branch depends only
                    // on the roll and the total weight.
                    m_doubleCoinsForXMinsShown = TryShowDoubleButton();
                }
            }
        }
    }

    bool TryShowDoubleButton()
    {
        bool shown = false;
        // When the player already has timed double coins, the button is offered only if the server
        // allows stacking; otherwise the free trial is tried instead, but its result is not stored
        // in m_freeTrialShown.
        if (DoubleCoinsForXMinsButton.DoesHaveDoubleCoins())
        {
            if (CanStackDoubleCoinTime())
            {
                m_doubleCoinsButton.gameObject.SetActive(true);
                m_doubleCoinsButton.Config(OnDoubleCoinForTimeButtonPressed);
                shown = true;
            }
            else
            {
                TryShowFreeTrial();
                shown = false;
            }
        }
        else if (!DoubleCoinsForXMinsButton.DoesHaveDoubleCoins())
        {
            m_doubleCoinsButton.gameObject.SetActive(true);
            m_doubleCoinsButton.Config(OnDoubleCoinForTimeButtonPressed);
            shown = true;
        }
        else
        {
            m_doubleCoinsButton.gameObject.SetActive(false);
            shown = false;
        }
        return shown;
    }

    void OnDoubleCoinForTimeButtonPressed()
    {
        // Only records the press for SendDoubleCoinForTimeAnalytic; the button component handles
        // its own reward.
        m_doubleCoinForTimePressed = true;
    }

    bool TryShowFreeTrial()
    {
        bool freeTrialShown = false;

        CustomiseCell.CellData item = GetRandomLockedProduct();

        if (item != null)
        {
            // The trial panel is enabled before the car is spawned under it, and it is hidden
            // again when no locked car is found.
            m_freeTrialParent.SetActive(true);

            // Show the item
            m_itemToTrial = (CarScriptableAccessor)item.itemAccessor;
            // A display copy of the car prefab is placed at the parent's local origin. Its Car
            // component is disabled and its Rigidbody made kinematic, so the copy does not run its
            // driving code or react to physics.
            GameObject carPrefab = GameObject.Instantiate(m_itemToTrial.carGO, m_3dModelParent);
            carPrefab.transform.localPosition = Vector3.zero;

            Car car = carPrefab.GetComponent<Car>();
            if (car)
            {
                car.enabled = false;
                Rigidbody rb = car.GetComponent<Rigidbody>();

                if (rb)
                {
                    rb.isKinematic = true;
                }
            }

            freeTrialShown = true;
        }
        else
        {
            m_freeTrialParent.SetActive(false);
        }

        return freeTrialShown;
    }

    public void FreeTrialPressed()
    {
        // Without a connection, the no-connection popup is shown with its default text; with a
        // connection but no ad ready, it is shown with the no-ad message.
        bool hasInternet = Application.internetReachability != NetworkReachability.NotReachable;

        if (hasInternet)
        {
            if (AdsManager.Instance.CanShowUserRequestedAd(REWARD_FOR_FREE_TRIAL))
            {
                AdsManager.Instance.ShowUserRequestedAd(WatchVideoForTrialCallback, REWARD_FOR_FREE_TRIAL);
            }
            else
            {
                PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection").Init("PopupNoConnection.NoAdToShow");
            }
        }
        else
        {
            PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
        }
    }

    /// <summary>
    /// Only a finished video grants the trial; skipped or failed results leave the offer on screen
    /// for another try.
    /// </summary>
    void WatchVideoForTrialCallback(AdsManager.VideoResult result)
    {
        switch (result)
        {
            case AdsManager.VideoResult.Finished:
                FreeTrial(); //Give a free item from the video, retrieved when the free trial button is chosen
                break;
        }
    }

    void FreeTrial()
    {
        // The car is not equipped here. TransitionToHomeScreen reads this flag, sends the rented
        // analytic and equips m_itemToTrial.
        m_giveFreeTrial = true;

        if (m_freeTrialParent)
        {
            m_freeTrialParent.SetActive(false);
        }
    }

    CustomiseCell.CellData GetRandomLockedProduct()
    {
        List<CustomiseCell.CellData> lockedItems = new List<CustomiseCell.CellData>();

        // Walks every car shop product and each of its inventory item codes, keeping only
        // car-category items that are still locked. An item listed by more than one product is
        // added once per product, which makes it more likely to be picked.
        List<Product> products = ProductManager.Instance.GetAllShopProducts("car", false);

        foreach (Product product in products)
        {
            string[] itemCodes = product.GetInventoryItemCodes();
            foreach (string itemCode in itemCodes)
            {
                InventoryItem inventoryItem = InventoryItemManager.Instance.GetInventoryItem(itemCode);
                InventoryItemAccessor itemAccessor = InventoryItemThemeManager.Instance.GetItemInformation(inventoryItem.clientID);
                if (itemAccessor && itemAccessor.category == "car" && !SkiddyCarThemeUtils.Instance.IsItemUnlocked(itemAccessor))
                {
                    lockedItems.Add(new CustomiseCell.CellData(product, itemAccessor));
                }
            }
        }

        if (lockedItems.Count <= 0)
        {
            // Returning null makes TryShowFreeTrial hide the trial panel and report that nothing
            // was shown.
            return null;
        }
        else if (lockedItems.Count == 1)
        {
            return lockedItems[0];
        }

        // Unity's random generator is reseeded from the system tick count before the pick, and
        // only when there are two or more candidates.
        UnityEngine.Random.InitState(System.Environment.TickCount);

        return lockedItems.GetRandom();
    }

    /// <summary>
    /// Both weight getters return 0 when the settings or their game-over section are missing, which
    /// removes that offer from the roll.
    /// </summary>
    int CanShowTrialItemWeight()
    {
        SkiddyCarServerObject.SkiddyCarGameSettings gameSettings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();
        if (gameSettings != null && gameSettings.gameOverSettings != null)
        {
            return gameSettings.gameOverSettings.showFreeTrialWeight;
        }
        return 0;
    }

    int CanShowDoubleCoinsWeight()
    {
        SkiddyCarServerObject.SkiddyCarGameSettings gameSettings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();
        if (gameSettings != null && gameSettings.gameOverSettings != null)
        {
            return gameSettings.gameOverSettings.showDoubleCoinsWeight;
        }
        return 0;
    }

    /// <summary>
    /// False when the settings are missing, so by default a player who already has timed double
    /// coins is not offered more.
    /// </summary>
    bool CanStackDoubleCoinTime()
    {
        SkiddyCarServerObject.SkiddyCarGameSettings gameSettings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();
        if (gameSettings != null && gameSettings.gameOverSettings != null)
        {
            if (gameSettings.gameOverSettings.canStackDoubleCoinTime)
            {
                return true;
            }
        }
        return false;
    }

    public void OnCollectPressed()
    {
        Core.Audio.AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE);

        // Skipped when OnDoublePressed has already paid the base amount, so a player who doubled
        // and then pressed Collect is not paid three times.
        if (!m_doubleCoinsAwarded)
        {
            AwardCoins();
        }

        // The interstitial is tried before the transition so that m_shownInterstitial is set in
        // time to block auto-starting the race.
        TryShowInterstitial();
        TransitionToHomeScreen();
    }

    public void OnDoublePressed()
    {
        // Set before the network and ad checks, so the you_crashed_closed analytic counts a press
        // even when no ad could play.
        m_doublePressed = true;

        Core.Audio.AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE);

        bool hasInternet = Application.internetReachability != NetworkReachability.NotReachable;

        if (hasInternet)
        {
            if (AdsManager.Instance.CanShowUserRequestedAd(DOUBLE_COINS))
            {
                // The base amount is paid before the ad plays, so the player keeps it even if the
                // video is skipped or fails. A finished video pays the same amount again, giving
                // double. For 40 coins that is 40 now and 40 on Finished.
                // A press after a skipped or failed video does not pay the base amount again.
                if (!m_doubleCoinsAwarded)
                {
                    AwardCoins();
                }
                m_doubleCoinsAwarded = true;
                AdsManager.Instance.ShowUserRequestedAd(WatchVideoForDoubleCallback, DOUBLE_COINS);
            }
            else
            {
                PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection").Init("PopupNoConnection.NoAdToShow");
            }
        }
        else
        {
            PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
        }
    }

    public void WatchVideoForDoubleCallback(AdsManager.VideoResult result)
    {
        switch (result)
        {
            case AdsManager.VideoResult.Finished:
                {
                    // Player has completed the video.
                    // Give the player a reward for watching.
                    AwardCoins();

                    // The logged amount is the doubled total, the base paid in OnDoublePressed
                    // plus this second payment.
                    Dispatcher.SendEvent("double_coins", "coins_offered", m_coinsToGive * 2);

                    // This path moves to the next screen without trying an interstitial, so
                    // auto-start is decided only by the server setting.
                    TransitionToHomeScreen();
                }
                break;
        }
    }

    void AwardCoins()
    {
        SkiddyCarProducts.AwardCoins(m_coinsToGive, COINS_GAME_OVER);
    }

    void TryShowInterstitial()
    {
        m_shownInterstitial = AdsManager.Instance.TryToShowInterstitial("interstitial_gameover");
    }

    /// <summary>
    /// Static so it can be called without a screen instance. It rebuilds the player and AI cars,
    /// swaps to the game screen, resets the controller, and only then attaches the arrow and
    /// pre-engine sound to the new player car before recording a play.
    /// </summary>
    public static void StartRace()
    {
        GameController.Instance.ClearCars();
        GameController.Instance.CreatePlayerCar();
        GameController.Instance.AddAICarsSequence(true);
        GameController.Instance.ShowLevelNumberSequence();
        SkiddyCarScreenManager.ReplaceAllScreens(SkiddyCarScreenManager.Screen.GAME_SCREEN);
        GameController.Instance.Reset(false);
        GameController.Instance.AddArrowToCar(GameController.Instance.GetPlayerCar());
        GameController.Instance.GetPlayerCar().StartPreEngineSound();
        UseStatsManager.Instance.RecordANewPlay();
    }

    bool ShoudlAutoStartRace()
    {
        SkiddyCarServerObject.SkiddyCarGameSettings gameSettings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();
        if (gameSettings != null && gameSettings.gameOverSettings != null)
        {
            if (gameSettings.gameOverSettings.autoRaceStartOnGameOverContinuePress)
            {
                return true;
            }
        }
        return false;
    }

    void TransitionToHomeScreen()
    {
        // Setup initial state for next race.
        ScoreManager.Instance.ResetScore();
        CameraController.Instance.SetUpForStartLine();
        // Restores normal time flow, because the next screen or race expects time running at
        // default speed.
        Time.fixedDeltaTime = GameController.Instance.DefaultFixedDeltaTime;
        Time.timeScale = 1.0f;

        int levelFails = SaveDataManager.GetInt("CURRENT_LEVEL_FAILS", 0);
        // Every exit through this screen counts as one more fail of the current level; a stored 2
        // becomes 3.
        levelFails++;
        SaveDataManager.SetInt("CURRENT_LEVEL_FAILS", levelFails);

        InGameArrowManager.Instance.Clear();

        if (m_freeTrialShown)
        {
            if (m_giveFreeTrial)
            {
                SendRentACarAnalytic(m_coinsToGive, true);
            }
            else
            {
                SendRentACarAnalytic(m_coinsToGive, false);
            }
        }

        if (m_doubleCoinsForXMinsShown)
        {
            if (m_doubleCoinForTimePressed)
            {
                SendDoubleCoinForTimeAnalytic(true);
            }
            else
            {
                SendDoubleCoinForTimeAnalytic(false);
            }
        }

        if (m_giveFreeTrial)
        {
            // The flag is cleared before equipping, so a second transition cannot equip the trial
            // car again.
            m_giveFreeTrial = false;
            UIEvents.SendItemEquipped(m_itemToTrial);
            SkiddyCarThemeUtils.Instance.EquipTryTrialCar(m_itemToTrial.clientID);
        }

        // Sent after the offer analytics and before any screen change, while the press flags still
        // describe this screen.
        SendYouCrashedAnalytic();

        // The player goes back to the start screen when an interstitial was shown or auto-start is
        // off; the VIP free-coin grant is tried only on that route.
        if (m_shownInterstitial || !ShoudlAutoStartRace())
        {
            SkiddyCarScreenManager.ReplaceAllScreens(SkiddyCarScreenManager.Screen.START_SCREEN);
            Arena.Instance.SetUpForMenu();
            SkiddyCarSubscriptionManager.Instance.TryGiveVIPFreeCoins();
        }
        else
        {
            // Initial setup without triggering shop visuals or sounds and once we've got new customise car selected, start a new race.
            Arena.Instance.SetUpForMenu();
            StartRace();
        }
    }

    private void SendRentACarAnalytic(int coinsOffered, bool didRentACar)
    {
        List<Dispatcher.Param> analytics = new List<Dispatcher.Param>();
        analytics.Add(new Dispatcher.Param("coins_offered", coinsOffered));
        analytics.Add(new Dispatcher.Param("pressed", didRentACar ? 1 : 0));

        Dispatcher.SendEvent("rent_a_car_offered", analytics.ToArray());
    }

    private void SendYouCrashedAnalytic()
    {
        List<Dispatcher.Param> analytics = new List<Dispatcher.Param>();
        analytics.Add(new Dispatcher.Param("double_pressed", m_doublePressed ? 1 : 0));
        // Always the opposite of double_pressed, so every close is logged as exactly one of the
        // two actions.
        analytics.Add(new Dispatcher.Param("continue_pressed", m_doublePressed ? 0 : 1));

        analytics.Add(new Dispatcher.Param("coins_offered", m_coinsToGive));

        Dispatcher.SendEvent("you_crashed_closed", analytics.ToArray());
    }

    private void SendDoubleCoinForTimeAnalytic(bool pressed)
    {
        List<Dispatcher.Param> analytics = new List<Dispatcher.Param>();
        analytics.Add(new Dispatcher.Param("pressed", pressed ? 1 : 0));
        analytics.Add(new Dispatcher.Param("coins_offered", m_coinsToGive));

        Dispatcher.SendEvent("double_coin_for_time_offered", analytics.ToArray());
    }
}
