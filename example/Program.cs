using System;
using System.Collections;
using System.Collections.Generic;
using Core.Utils;
using Evrario.Market;
using EvrarioRequests;
using SkiddyCarRequest;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game's scene as the Unity player would, runs frames, taps buttons as a player would,
/// and prints what happens.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameScene.Restart(true);
        PickABTestCode();
        CreatePlayerAndRequestLevels();
        WatchVideoForDoubleCoins();
        UpgradeAndWinACar();
        Race();
    }

    private static void PickABTestCode()
    {
        ABTestSelectionCell cell = GameScene.BuildABTestCell();
        Host.RunFrame();
        cell.Initialise("ftue_type", new string[] { "A", "B", "C" });
        ABTestOptionItem[] options = cell.GetComponentsInChildren<ABTestOptionItem>();
        options[1].OnSelected();
        Console.WriteLine("A/B test " + cell.GetABTest() + ": selected code " + cell.GetSelectedCode());
        foreach (ABTestOptionItem option in options)
        {
            Console.WriteLine("  " + option.GetComponentsInChildren<Text>()[0].text + " " + option.GetComponent<Image>().color);
        }
    }

    private static void CreatePlayerAndRequestLevels()
    {
        GameScene.BuildPlayerObjects();
        Host.RunFrame();
        Console.WriteLine("Tutorial group: " + FTUEAB.Instance.GetCurrentGroupID());
        foreach (DictionaryEntry test in PlayerServer.Players[PlayerPrefs.GetString(PlayerServer.PLAYER_ID_KEY)])
        {
            Console.WriteLine("Player created on the server with A/B test " + test.Key + " = " + test.Value);
        }

        BaseOptions options = new BaseOptions();
        options.pageSize = 3;
        options.requestGroupId = "levels";
        options.cacheTimeOut = 60000;
        LevelRequest.GetLevels(options, null, null,
            error => Console.WriteLine("Levels request failed: " + error["error"]),
            response =>
            {
                Console.WriteLine("Levels (" + response.objects.Count + " of " + response.totalCount + "):");
                foreach (Hashtable level in response.objects)
                {
                    Console.WriteLine("  " + level["id"] + " " + level["name"] + ", " + level["sections"] + " sections");
                }
            });
        Host.RunFrame();
    }

    private static void WatchVideoForDoubleCoins()
    {
        GameScene.BuildPopupPrefabs();
        Text vipCars = GameScene.BuildVIPObjects();
        GameObject menu = new GameObject("Menu");
        DoubleCoinsForXMinsButton button = GameScene.BuildDoubleCoinsButton(menu);
        button.gameObject.SetActive(true);
        Host.RunFrame();
        Console.WriteLine("VIP popup: " + vipCars.text);
        Console.WriteLine("Double coins button: " + button.GetComponentsInChildren<Text>()[0].text);

        button.OnDoublePressed();
        Host.RunFrame();
        Console.WriteLine("Video finished: double coins for " + DoubleCoinsForXMinsButton.GetTimeRemaining() / 60000 + " more minutes, button shown: " + button.gameObject.activeSelf);
        Console.WriteLine("10 collected coins now award " + SkiddyCarProducts.GetCoinsToAward(10));

        Application.internetReachability = NetworkReachability.NotReachable;
        button.gameObject.SetActive(true);
        button.OnDoublePressed();
        Console.WriteLine("Tap with no connection shows: " + UnityEngine.Object.FindObjectOfType<PopupNoConnection>().GetComponentsInChildren<Text>()[0].text);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    private static void UpgradeAndWinACar()
    {
        GameScene.BuildShop();
        GameObject menu = GameScene.NewSceneObject("UpgradeMenu");
        UpgradeButtonsGroup upgrades = GameScene.BuildUpgradeButtons(menu);
        WinACarButton winACar = GameScene.BuildWinACarButton(menu);
        MonoSingleton<MutationHistoryManager>.Instance.DoBankTransaction("coin", 300 - BankManager.Instance.GetCurrencyBalance("coin"), "EXAMPLE_STARTING_COINS");
        menu.SetActive(true);
        upgrades.TryShow();
        Host.RunFrame();
        PrintUpgradeButtons(upgrades);

        upgrades.OnSpeedPressed();
        Host.RunFrames(2);
        Console.WriteLine("After tapping speed:");
        PrintUpgradeButtons(upgrades);

        Console.WriteLine("Win a car shown: " + winACar.GetComponentsInChildren<Text>()[0].gameObject.activeInHierarchy + ", cost " + winACar.GetComponentsInChildren<Text>()[0].text);
        winACar.OnWinACarPressed();
        UnityEngine.Object.FindObjectOfType<NewCarUnlockPopUp>().OnClosePressed();
        Console.WriteLine("Won and equipped " + MonoSingleton<SkiddyCarThemeUtils>.Instance.GetCurrentlyEquippedCar().clientID + ", balance " + BankManager.Instance.GetCurrencyBalance("coin"));
    }

    private static void PrintUpgradeButtons(UpgradeButtonsGroup upgrades)
    {
        foreach (UI.UIAnimator button in upgrades.GetComponentsInChildren<UI.UIAnimator>())
        {
            Text[] texts = button.GetComponentsInChildren<Text>();
            Console.WriteLine("  " + button.name + ": cost " + texts[0].text + ", value " + texts[1].text + ", " + GameScene.StateOf(button.GetComponent<Animator>()));
        }
    }

    private static void Race()
    {
        GameScene.BuildRace(8);
        Host.RunFrame();
        GameController race = GameController.Instance;
        race.ClearCars();
        race.CreatePlayerCar();
        race.AddAICarsSequence(true);
        race.ShowLevelNumberSequence();
        race.Reset(false);
        race.AddArrowToCar(race.GetPlayerCar());
        Console.WriteLine("Race: " + race.GetComponentsInChildren<Text>()[0].text + ", the player in " + race.GetPlayerCar().name + " and 3 AI cars");
        DriveUntilThePlayerFallsOff(race);
    }

    private static void DriveUntilThePlayerFallsOff(GameController race)
    {
        Dictionary<Car, string> names = new Dictionary<Car, string>();
        Dictionary<Car, TrackSection> sections = new Dictionary<Car, TrackSection>();
        foreach (CarRank rank in race.GetAllCarPositionsInRace())
        {
            names[rank.car] = rank.car == race.GetPlayerCar() ? "player" : "AI " + names.Count;
        }
        bool fellOff = false;
        Action onFellOff = () => fellOff = true;
        GameEvents.PlayerFellOff += onFellOff;
        for (int frame = 1; frame <= 2000 && !fellOff; frame++)
        {
            Host.RunFrame();
            foreach (Car car in names.Keys)
            {
                TrackSection section = car.GetCurrentTrackSection();
                if (car != race.GetPlayerCar() && section != null && (!sections.ContainsKey(car) || sections[car] != section))
                {
                    sections[car] = section;
                    Console.WriteLine("  frame " + frame + ": " + names[car] + " drives into " + section.name);
                }
            }
            if ((frame % 50 == 0 && PositionManager.Instance.GetPositions().Count > 0) || fellOff)
            {
                Console.WriteLine("  frame " + frame + ": order " + string.Join(", ", PositionManager.Instance.GetPositions().ConvertAll(rank => rank.position + ". " + names[rank.car])) + (fellOff ? "; the player's car left the track" : ""));
            }
        }
        GameEvents.PlayerFellOff -= onFellOff;
        Console.WriteLine("Coins the player collected: " + MonoSingleton<ScoreManager>.Instance.GetCoinsCollectedInRace());
    }
}
