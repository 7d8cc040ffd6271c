/*
 * Tests the upgrade buttons and the win-a-car button in a freshly built game scene. Each test
 * calls their press handlers and then checks coin balances, saved levels, label text and animator
 * states. Every test starts with NewMenu and builds the widget under the returned menu before the
 * menu is activated. The State and Text helpers find children by name so that the assertions can
 * read button states and labels. Host frames are run between a press and the checks that follow
 * it.
 */
using Evrario.Market;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The upgrade buttons; the win-a-car button.
/// </summary>
public class UpgradeAndWinACarTests
{
    /// <summary>
    /// Sets up in a fixed order: scene restart, popup prefabs, shop, then a coin deposit of the
    /// given amount. It returns a new Menu object for the test to build its widget under.
    /// </summary>
    private static GameObject NewMenu(int coins)
    {
        GameScene.Restart(true);
        GameScene.BuildPopupPrefabs();
        GameScene.BuildShop();
        MutationHistoryManager.Instance.DoBankTransaction("coin", coins, "TEST");
        return GameScene.NewSceneObject("Menu");
    }

    /// <summary>
    /// The true argument includes inactive children, so a hidden button's state can still be read.
    /// Array.Find yields null when no Animator has that name.
    /// </summary>
    private static string State(UpgradeButtonsGroup group, string button)
    {
        return GameScene.StateOf(System.Array.Find(group.GetComponentsInChildren<Animator>(true), a => a.name == button));
    }

    /// <summary>
    /// The label must have the given name and a direct parent named like the button, so a
    /// same-named label in a nested child is skipped. If nothing matches, reading .text on the null
    /// result throws.
    /// </summary>
    private static string Text(Component button, string field)
    {
        return System.Array.Find(button.GetComponentsInChildren<Text>(true), t => t.name == field && t.transform.parent.name == button.name).text;
    }

    [Fact]
    public void BuyingSpeedPaysRaisesTheLevelAndLocksWhatTheCoinsCannotPay()
    {
        // With 90 coins, the first speed level costs 50 and leaves 40, which is below the next
        // cost of 100, so Speed ends Locked.
        GameObject menu = NewMenu(90);
        UpgradeButtonsGroup group = GameScene.BuildUpgradeButtons(menu);
        menu.SetActive(true);
        // The first-time pointer is marked as already shown here, unlike the pointer test below,
        // which leaves the flag unset.
        SaveDataManager.SetBool(BucketUpgradeSystem.UPGRADE_BUTTONS_FTUE_SHOWN, true);
        group.TryShow();
        Component speed = System.Array.Find(group.GetComponentsInChildren<Animator>(), a => a.name == "Speed");
        Assert.Equal("50", Text(speed, "Cost"));
        Assert.Equal("0%", Text(speed, "Value"));
        Assert.Equal("Active", State(group, "Speed"));
        Assert.Equal("Locked", State(group, "OfflineEarnings"));

        // This press comes while OfflineEarnings is Locked, and its level is expected to stay 0
        // while only the speed cost is deducted.
        group.OnOfflineEarningsPressed();
        group.OnSpeedPressed();
        Host.RunFrames(2);

        Assert.Equal(40, BankManager.Instance.GetCurrencyBalance("coin"));
        Assert.Equal(1, SaveDataManager.GetInt(BucketUpgradeSystem.SPEED_LEVEL, 0));
        Assert.Equal(0, SaveDataManager.GetInt(BucketUpgradeSystem.OFFLINE_EARNINGS_LEVEL, 0));
        Assert.Equal("100", Text(speed, "Cost"));
        Assert.Equal("5%", Text(speed, "Value"));
        Assert.Equal("Locked", State(group, "Speed"));

        // Level 4 plus 560 more coins gives 40 + 560 = 600, exactly the shown cost. The press
        // therefore empties the balance to 0, and the value moves from 20% to 25%.
        SaveDataManager.SetInt(BucketUpgradeSystem.SPEED_LEVEL, 4);
        MutationHistoryManager.Instance.DoBankTransaction("coin", 560, "TEST");
        Assert.Equal("600", Text(speed, "Cost"));
        Assert.Equal("20%", Text(speed, "Value"));
        group.OnSpeedPressed();
        Host.RunFrames(2);
        Assert.Equal(0, BankManager.Instance.GetCurrencyBalance("coin"));
        Assert.Equal("800", Text(speed, "Cost"));
        Assert.Equal("25%", Text(speed, "Value"));
    }

    [Fact]
    public void AfterEnoughRaceAttemptsALockedButtonIsOfferedForAVideo()
    {
        GameObject menu = NewMenu(0);
        UpgradeButtonsGroup group = GameScene.BuildUpgradeButtons(menu);
        menu.SetActive(true);
        // Three recorded plays come before TryShow. The test then expects one button in the
        // AdActive state and the attempts counter reset to 0.
        for (int i = 0; i < 3; i++)
        {
            UseStatsManager.Instance.RecordANewPlay();
        }

        group.TryShow();

        Animator offered = System.Array.Find(group.GetComponentsInChildren<Animator>(), a => GameScene.StateOf(a) == "AdActive");
        Assert.Equal(0, SaveDataManager.GetInt(BucketUpgradeSystem.RACE_ATTEMPTS_TOWARDS_VIDEO_UPGRADE, -1));
        // The test does not fix which button is offered, so the level key and the handler are
        // picked from the offered button's name. OfflineEarnings is the fallback for both.
        string levelKey = offered.name == "Speed" ? BucketUpgradeSystem.SPEED_LEVEL : offered.name == "Boost" ? BucketUpgradeSystem.BOOST_LEVEL : BucketUpgradeSystem.OFFLINE_EARNINGS_LEVEL;
        if (offered.name == "Speed") group.OnSpeedPressed(); else if (offered.name == "Boost") group.OnBoostPressed(); else group.OnOfflineEarningsPressed();
        Host.RunFrames(3);

        // The level rises to 1 while the balance stays 0, so the offered upgrade costs no coins,
        // and the button returns to Locked.
        Assert.Equal(1, SaveDataManager.GetInt(levelKey, 0));
        Assert.Equal("Locked", GameScene.StateOf(offered));
        Assert.Equal(0, BankManager.Instance.GetCurrencyBalance("coin"));
    }

    [Fact]
    public void TheFirstTimePointerHoldsSpeedUntilTheFirstSpeedPress()
    {
        GameObject menu = NewMenu(500);
        UpgradeButtonsGroup group = GameScene.BuildUpgradeButtons(menu);
        menu.SetActive(true);
        group.TryShow();
        // The FTUE flag was left unset here, so the pointer is expected to be the Speed button's
        // parent.
        UpgradeButtonFTUE pointer = group.GetComponentsInChildren<UpgradeButtonFTUE>()[0];
        Transform speed = System.Array.Find(group.GetComponentsInChildren<Animator>(), a => a.name == "Speed").transform;
        Assert.Same(pointer.transform, speed.parent);

        // After the speed press, a hide and show cycle should leave the pointer inactive, Speed
        // back under Container, and the flag saved as true.
        group.OnSpeedPressed();
        group.Hide();
        group.TryShow();

        Assert.False(pointer.gameObject.activeSelf);
        Assert.Equal("Container", speed.parent.name);
        Assert.True(SaveDataManager.GetBool(BucketUpgradeSystem.UPGRADE_BUTTONS_FTUE_SHOWN, false));
    }

    [Fact]
    public void WinningACarPaysTheSteppedCostAndEquipsTheCarOnClose()
    {
        // With 350 coins, two wins at 100 and then 200 leave 50. After the second win the visuals
        // hide and the button stops being interactable.
        GameObject menu = NewMenu(350);
        WinACarButton button = GameScene.BuildWinACarButton(menu);
        menu.SetActive(true);
        Host.RunFrame();
        GameObject visuals = button.GetComponentsInChildren<UI.UIAnimator>()[0].gameObject;
        Assert.True(visuals.activeInHierarchy);
        Assert.Equal("100", Text(visuals.GetComponent<Transform>(), "Cost"));

        // Logged captures output while the press runs. The equipped-car check comes only after the
        // unlock popup's close is pressed.
        string log = GameLoopTests.Logged(button.OnWinACarPressed);
        UnityEngine.Object.FindObjectOfType<NewCarUnlockPopUp>().OnClosePressed();

        Assert.Contains("gacha_coin price=100, vehicle_id=car_red", log);
        Assert.Equal(250, BankManager.Instance.GetCurrencyBalance("coin"));
        Assert.Equal(1, SaveDataManager.GetInt(BucketUpgradeSystem.NUMBER_OF_GACHAS_USED, 0));
        Assert.Equal("car_red", SkiddyCarThemeUtils.Instance.GetCurrentlyEquippedCar().clientID);
        Assert.Equal("200", Text(visuals.GetComponent<Transform>(), "Cost"));
        Assert.True(button.GetComponent<Button>().interactable);

        button.OnWinACarPressed();
        UnityEngine.Object.FindObjectOfType<NewCarUnlockPopUp>().OnClosePressed();

        Assert.Equal(50, BankManager.Instance.GetCurrencyBalance("coin"));
        Assert.False(visuals.activeInHierarchy);
        Assert.False(button.GetComponent<Button>().interactable);
    }

    [Fact]
    public void AlwaysVisibleKeepsTheButtonWhenCoinsAreShortButNotWhenNoCarIsLeft()
    {
        GameObject menu = NewMenu(40);
        // The setting is changed before BuildWinACarButton, so it is already in place when the
        // button is built.
        SkiddyCarGameSettingsManager.Instance.GetGameSettings().winACarGameSettings.isGachaButtonAlwaysVisible = true;
        WinACarButton button = GameScene.BuildWinACarButton(menu);
        menu.SetActive(true);
        GameObject visuals = button.GetComponentsInChildren<UI.UIAnimator>()[0].gameObject;

        // Forty coins is below the first cost of 100 seen above, yet the visuals show under
        // AlwaysOnPosition.
        Assert.True(visuals.activeInHierarchy);
        Assert.Equal("AlwaysOnPosition", visuals.transform.parent.name);

        InventoryItemManager inventory = InventoryItemManager.Instance;
        // Once these three cars are owned and the popup-closed event is sent, the visuals are
        // expected to hide even with always-visible on.
        foreach (string car in new[] { "car_red", "car_blue", "car_taxi" })
        {
            inventory.AddItem(inventory.GetInventoryItemWithClientID(car));
        }
        GameEvents.SendNewCarPopUpClosed();

        Assert.False(visuals.activeInHierarchy);
    }
}
