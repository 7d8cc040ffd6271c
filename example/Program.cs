/*
 * Runs the example stages in a fixed order, each building its objects through GameScene, advancing
 * with Host.RunFrame and printing to the console. Restart(true) clears PlayerPrefs before the
 * first stage, but PlayTheGame restarts with Restart(false), so whatever the earlier stages saved
 * in PlayerPrefs stays for the game. The two races share DriveUntilGameOver, and OfferOf reads
 * which offer the game over screen switched on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.Ads;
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
        // Restart must come first: it also creates the inactive prefab root that every NewPrefab
        // call parents to.
        GameScene.Restart(true);
        PickABTestCode();
        CreatePlayerAndRequestLevels();
        WatchVideoForDoubleCoins();
        PlayTheGame();
    }

    private static void PickABTestCode()
    {
        ABTestSelectionCell cell = GameScene.BuildABTestCell();
        Host.RunFrame();
        cell.Initialise("ftue_type", new string[] { "A", "B", "C" });
        ABTestOptionItem[] options = cell.GetComponentsInChildren<ABTestOptionItem>();
        // Index 1 is the second option item found under the cell, so one call selects exactly one
        // code.
        options[1].OnSelected();
        Console.WriteLine("A/B test " + cell.GetABTest() + ": selected code " + cell.GetSelectedCode());
        foreach (ABTestOptionItem option in options)
        {
            // Prints each option's code with its background colour, so the selected option can be
            // told apart from the others.
            Console.WriteLine("  " + option.GetComponentsInChildren<Text>()[0].text + " " + option.GetComponent<Image>().color);
        }
    }

    private static void CreatePlayerAndRequestLevels()
    {
        GameScene.BuildPlayerObjects();
        Host.RunFrame();
        Console.WriteLine("Tutorial group: " + FTUEAB.Instance.GetCurrentGroupID());
        // The player record is looked up by the ID the handler stored in PlayerPrefs during the
        // frame above.
        foreach (DictionaryEntry test in PlayerServer.Players[PlayerPrefs.GetString(PlayerServer.PLAYER_ID_KEY)])
        {
            Console.WriteLine("Player created on the server with A/B test " + test.Key + " = " + test.Value);
        }

        BaseOptions options = new BaseOptions();
        // With a page size of 3, response.objects holds at most three levels while totalCount
        // gives the full number, e.g. "Levels (3 of 10)".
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
        // Gives the request a frame, so a reply delivered during a frame is printed before the
        // next stage starts.
        Host.RunFrame();
    }

    private static void WatchVideoForDoubleCoins()
    {
        // The popup prefabs sit under the inactive root, so the later FindObjectOfType can only
        // find a PopupNoConnection instantiated from them.
        GameScene.BuildPopupPrefabs();
        Text vipCars = GameScene.BuildVIPObjects();
        GameObject menu = new GameObject("Menu");
        DoubleCoinsForXMinsButton button = GameScene.BuildDoubleCoinsButton(menu);
        // NewSceneObject built the button inactive; it is switched on before the frame so it can
        // fill in its text.
        button.gameObject.SetActive(true);
        Host.RunFrame();
        Console.WriteLine("VIP popup: " + vipCars.text);
        Console.WriteLine("Double coins button: " + button.GetComponentsInChildren<Text>()[0].text);

        button.OnDoublePressed();
        Host.RunFrame();
        // activeSelf shows whether the button hid itself after the video.
        Console.WriteLine("Video finished: double coins for " + DoubleCoinsForXMinsButton.GetTimeRemaining() / 60000 + " more minutes, button shown: " + button.gameObject.activeSelf);
        Console.WriteLine("10 collected coins now award " + SkiddyCarProducts.GetCoinsToAward(10));

        // Forces the no-connection path for the next tap; reachability is restored afterwards so
        // later stages see a connection again.
        Application.internetReachability = NetworkReachability.NotReachable;
        // Reactivated because the earlier press may have hidden it.
        button.gameObject.SetActive(true);
        button.OnDoublePressed();
        Console.WriteLine("Tap with no connection shows: " + UnityEngine.Object.FindObjectOfType<PopupNoConnection>().GetComponentsInChildren<Text>()[0].text);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    /// <summary>
    /// The game as a player plays it: the start screen's upgrades and win-a-car, a race, the crash,
    /// the game over screen, Collect back to the start screen after an interstitial, and a second
    /// race whose Continue goes straight on to the next race.
    /// </summary>
    private static void PlayTheGame()
    {
        GameScene.Restart(false);
        GameScene.BuildGame(8);
        // Seeds the coin balance so the speed upgrade and win-a-car can be paid for.
        MutationHistoryManager.Instance.DoBankTransaction("coin", 300, "EXAMPLE_STARTING_COINS");
        Host.RunFrames(2);
        StartScreen start = UnityEngine.Object.FindObjectOfType<StartScreen>();
        Console.WriteLine("Start screen, equipped " + SkiddyCarThemeUtils.Instance.GetCurrentlyEquippedCar().clientID + ", upgrades:");
        UpgradeButtonsGroup upgrades = start.GetComponentsInChildren<UpgradeButtonsGroup>()[0];
        PrintUpgradeButtons(upgrades);
        upgrades.OnSpeedPressed();
        Host.RunFrames(2);
        Console.WriteLine("After tapping speed:");
        PrintUpgradeButtons(upgrades);

        WinACarButton winACar = start.GetComponentsInChildren<WinACarButton>()[0];
        Console.WriteLine("Win a car for " + winACar.GetComponentsInChildren<Text>()[0].text);
        winACar.OnWinACarPressed();
        UnityEngine.Object.FindObjectOfType<NewCarUnlockPopUp>().OnClosePressed();
        Console.WriteLine("Won and equipped " + SkiddyCarThemeUtils.Instance.GetCurrentlyEquippedCar().clientID + ", balance " + BankManager.Instance.GetCurrencyBalance("coin"));

        start.OnPlayPressed();
        GameOverScreen gameOver = DriveUntilGameOver();
        gameOver.OnCollectPressed();
        Console.WriteLine("Collected: balance " + BankManager.Instance.GetCurrencyBalance("coin") + ", back on the start screen: " + (UnityEngine.Object.FindObjectOfType<StartScreen>() != null));

        Console.WriteLine("No interstitial loaded from now on; Play again");
        AdsManager.Instance.interstitialLoaded = false;
        Host.RunFrame();
        UnityEngine.Object.FindObjectOfType<StartScreen>().OnPlayPressed();
        gameOver = DriveUntilGameOver();
        // The free trial is taken only when the screen drew that offer.
        if (OfferOf(gameOver) == "a free car trial")
        {
            gameOver.FreeTrialPressed();
            Host.RunFrame();
            Console.WriteLine("Watched the free trial video");
        }
        gameOver.OnCollectPressed();
        // True only when the game over screen is gone and the player's car is placed but not yet
        // driving.
        Console.WriteLine("Next race started in " + GameController.Instance.GetPlayerCar().name + ": " + (UnityEngine.Object.FindObjectOfType<GameOverScreen>() == null && GameController.Instance.GetPlayerCar().IsWaitingToStart()));
        Host.RunFrames(60);
        Console.WriteLine("Next race under way: " + !GameController.Instance.GetPlayerCar().IsWaitingToStart());
    }

    private static void PrintUpgradeButtons(UpgradeButtonsGroup upgrades)
    {
        foreach (UI.UIAnimator button in upgrades.GetComponentsInChildren<UI.UIAnimator>())
        {
            Text[] texts = button.GetComponentsInChildren<Text>();
            // UIAnimators are found only under an active container, and texts[0] and texts[1] are
            // Cost and Value in the order BuildUpgradeButtons adds them.
            Console.WriteLine("  " + button.name + ": cost " + texts[0].text + ", value " + texts[1].text + ", " + GameScene.StateOf(button.GetComponent<Animator>()));
        }
    }

    /// <summary>
    /// Runs frames of the race, printing the order now and then and the sections the AI cars drive
    /// into, until the player's car leaves the track and the game over screen opens.
    /// </summary>
    private static GameOverScreen DriveUntilGameOver()
    {
        GameController race = GameController.Instance;
        // includeInactive is true so the level number text is found even when it is not shown.
        Console.WriteLine("Race: " + race.GetComponentsInChildren<Text>(true)[0].text + ", the player in " + race.GetPlayerCar().name + " and 3 AI cars");
        Dictionary<Car, string> names = new Dictionary<Car, string>();
        Dictionary<Car, TrackSection> sections = new Dictionary<Car, TrackSection>();
        foreach (CarRank rank in race.GetAllCarPositionsInRace())
        {
            // names.Count counts the player too, so an AI is numbered by its place in the list:
            // for [AI, player, AI, AI] the names are AI 0, player, AI 2, AI 3.
            names[rank.car] = rank.car == race.GetPlayerCar() ? "player" : "AI " + names.Count;
        }
        GameOverScreen gameOver = null;
        // Stops on the first frame a GameOverScreen exists, or after 2000 frames.
        for (int frame = 1; frame <= 2000 && gameOver == null; frame++)
        {
            Host.RunFrame();
            gameOver = UnityEngine.Object.FindObjectOfType<GameOverScreen>();
            foreach (Car car in names.Keys)
            {
                TrackSection section = car.GetCurrentTrackSection();
                // Only AI cars are reported, and only when their section changes; null, off the
                // track, is not recorded, so the last section is kept.
                if (car != race.GetPlayerCar() && section != null && (!sections.ContainsKey(car) || sections[car] != section))
                {
                    sections[car] = section;
                    Console.WriteLine("  frame " + frame + ": " + names[car] + " drives into " + section.name);
                }
            }
            // Prints the order every 50th frame once the player's car is driving, and once more on
            // the game over frame.
            if ((frame % 50 == 0 && !race.GetPlayerCar().IsWaitingToStart()) || gameOver != null)
            {
                Console.WriteLine("  frame " + frame + ": order " + string.Join(", ", PositionManager.Instance.GetPositions().ConvertAll(rank => rank.position + ". " + names[rank.car])) + (gameOver != null ? "; the player's car left the track" : ""));
            }
        }
        // texts[0] and texts[1] are the coins earned and collect button texts, the first two Text
        // children BuildScreens adds.
        Text[] texts = gameOver.GetComponentsInChildren<Text>();
        Console.WriteLine("Game over: " + texts[0].text + " coins, " + texts[1].text + ", offer drawn: " + OfferOf(gameOver));
        return gameOver;
    }

    private static string OfferOf(GameOverScreen gameOver)
    {
        // GetComponentsInChildren skips inactive objects, and the button was built inactive, so it
        // is found only when the screen has activated it.
        if (gameOver.GetComponentsInChildren<DoubleCoinsForXMinsButton>().Length > 0)
        {
            return "double coins for 30 mins";
        }
        // The FreeTrial object was built inactive too, so its Transform shows up only when the
        // screen has shown the free trial.
        return Array.Exists(gameOver.GetComponentsInChildren<Transform>(), shown => shown.name == "FreeTrial") ? "a free car trial" : "nothing";
    }
}
