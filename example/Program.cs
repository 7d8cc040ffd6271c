using System;
using System.Collections;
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
}
