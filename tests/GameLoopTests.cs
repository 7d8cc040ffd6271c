/*
 * Drives the game loop from the start screen through races, crashes and the game over screen. It
 * checks payouts, saved counters, the offers drawn on game over and the event lines written to the
 * console. Logged captures console output during an action so tests can search it. NewGame builds
 * a three-section game and runs two frames. OpenGameOver sets the trial and boost weights before
 * scoring coins and replacing all screens with the game over screen. RaceUntilGameOver steps
 * frames until a game over screen exists.
 */
using System;
using System.IO;
using Core.Ads;
using Evrario.Market;
using Quests;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game over screen; the game loop; the quests the game over advances.
/// </summary>
public class GameLoopTests
{
    /// <summary>
    /// Swaps Console.Out for a StringWriter while the action runs and returns what was written. The
    /// finally restores the console even when the action throws, so a failing assertion inside does
    /// not leave later tests writing into this log.
    /// </summary>
    internal static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    private static void NewGame()
    {
        GameScene.Restart(true);
        GameScene.BuildGame(3);
        Host.RunFrames(2);
    }

    private static GameOverScreen OpenGameOver(int coins, int trialWeight, int boostWeight)
    {
        NewGame();
        SkiddyCarGameSettingsManager.Instance.GetGameSettings().gameOverSettings.showFreeTrialWeight = trialWeight;
        SkiddyCarGameSettingsManager.Instance.GetGameSettings().gameOverSettings.showDoubleCoinsWeight = boostWeight;
        for (int i = 0; i < coins; i++)
        {
            ScoreManager.Instance.AddCoin();
        }
        return (GameOverScreen)SkiddyCarScreenManager.ReplaceAllScreens(SkiddyCarScreenManager.Screen.GAME_OVER_SCREEN);
    }

    private static GameOverScreen RaceUntilGameOver()
    {
        // Capped at 1000 frames; if no game over screen appears by then, the method returns null
        // and the caller's next use of it fails.
        for (int frame = 0; frame < 1000 && UnityEngine.Object.FindObjectOfType<GameOverScreen>() == null; frame++)
        {
            Host.RunFrame();
        }
        return UnityEngine.Object.FindObjectOfType<GameOverScreen>();
    }

    private static int Coins()
    {
        return BankManager.Instance.GetCurrencyBalance("coin");
    }

    [Fact]
    public void TheLoopGoesFromTheStartScreenThroughARaceAndACrashToTheNextRace()
    {
        NewGame();
        UnityEngine.Object.FindObjectOfType<StartScreen>().OnPlayPressed();
        Assert.Null(UnityEngine.Object.FindObjectOfType<StartScreen>());
        // Play removes the start screen and leaves the player's car waiting to start.
        Assert.True(GameController.Instance.GetPlayerCar().IsWaitingToStart());

        GameOverScreen gameOver = RaceUntilGameOver();
        // At game over the player's car is on no track section.
        Assert.Null(GameController.Instance.GetPlayerCar().GetCurrentTrackSection());
        // The first label shows 3 in this three-section game, and shows 3 again after the next
        // race, so the count does not carry over between races.
        Assert.Equal("3", gameOver.GetComponentsInChildren<Text>()[0].text);
        // With no interstitial loaded, collecting leads straight to a car waiting at the start;
        // the collect test below, with an interstitial, ends on the start screen instead.
        AdsManager.Instance.interstitialLoaded = false;
        gameOver.OnCollectPressed();

        Assert.Null(UnityEngine.Object.FindObjectOfType<GameOverScreen>());
        Assert.True(GameController.Instance.GetPlayerCar().IsWaitingToStart());
        // The games-played counter reads 2 once the second race is waiting.
        Assert.Equal(2, SaveDataManager.GetInt(BucketProgress.GAMES_PLAYED, 0));
        Assert.Equal("3", RaceUntilGameOver().GetComponentsInChildren<Text>()[0].text);
    }

    [Fact]
    public void CollectPaysOnceCountsALevelFailAndGoesToTheStartScreenAfterAnInterstitial()
    {
        GameOverScreen gameOver = OpenGameOver(3, 1, 1);
        // The second label is the collect button's caption.
        Assert.Equal("Collect", gameOver.GetComponentsInChildren<Text>()[1].text);

        // Run through Logged so the interstitial and the closing event can be searched for.
        string log = Logged(gameOver.OnCollectPressed);

        Assert.Equal(3, Coins());
        // A collect counts as a level fail, stored under a plain key outside any bucket.
        Assert.Equal(1, SaveDataManager.GetInt("CURRENT_LEVEL_FAILS", 0));
        Assert.Contains("Ads: interstitial", log);
        // The closing event records which button closed the screen and the coins that were
        // offered.
        Assert.Contains("you_crashed_closed double_pressed=0, continue_pressed=1, coins_offered=3", log);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<StartScreen>());
    }

    [Fact]
    public void DoubleWithAFinishedVideoPaysTwiceAndLeavesButASkippedOnePaysOnceAndStays()
    {
        GameOverScreen gameOver = OpenGameOver(3, 0, 0);
        // A skipped video, pressed twice, pays only the base 3 coins and leaves the screen open.
        AdsManager.Instance.nextVideoResult = AdsManager.VideoResult.Skipped;
        gameOver.OnDoublePressed();
        Host.RunFrame();
        gameOver.OnDoublePressed();
        Host.RunFrame();
        Assert.Equal(3, Coins());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<GameOverScreen>());

        // After the restart, a double press with no result queued pays 3 × 2 = 6 and closes the
        // screen.
        gameOver = OpenGameOver(3, 0, 0);
        gameOver.OnDoublePressed();
        string log = Logged(Host.RunFrame);

        Assert.Equal(6, Coins());
        // The double event reports the doubled 6, while the closing event still reports the 3 that
        // were offered.
        Assert.Contains("double_coins coins_offered=6", log);
        Assert.Contains("you_crashed_closed double_pressed=1, continue_pressed=0, coins_offered=3", log);
        // Leaving through the double video shows no interstitial.
        Assert.DoesNotContain("Ads: interstitial", log);
        Assert.Null(UnityEngine.Object.FindObjectOfType<GameOverScreen>());
    }

    [Fact]
    public void TheDrawOffersTheTrialOrTheTimedBoostAsWeighedAndReportsThePress()
    {
        GameOverScreen gameOver = null;
        // Opening the screen logs the offer together with its coins.
        string log = Logged(() => gameOver = OpenGameOver(3, 1, 3));
        Assert.Contains("you_crashed coins_offered=3", log);
        int trials = 0;
        int boosts = 0;
        // 200 fresh draws with trial weight 1 and boost weight 3. Each draw shows exactly one of
        // the two, and the trial should come up about a quarter of the time: 50 expected, 30 to 70
        // accepted.
        for (int i = 0; i < 200; i++)
        {
            gameOver = (GameOverScreen)SkiddyCarScreenManager.ReplaceAllScreens(SkiddyCarScreenManager.Screen.GAME_OVER_SCREEN);
            boosts += gameOver.GetComponentsInChildren<DoubleCoinsForXMinsButton>().Length;
            trials += Array.FindAll(gameOver.GetComponentsInChildren<Transform>(), shown => shown.name == "FreeTrial").Length;
        }
        Assert.Equal(200, trials + boosts);
        Assert.InRange(trials, 30, 70);

        // Redraws until the boost button is shown, so that it can be pressed.
        while (gameOver.GetComponentsInChildren<DoubleCoinsForXMinsButton>().Length == 0)
        {
            gameOver = (GameOverScreen)SkiddyCarScreenManager.ReplaceAllScreens(SkiddyCarScreenManager.Screen.GAME_OVER_SCREEN);
        }
        gameOver.GetComponentsInChildren<DoubleCoinsForXMinsButton>()[0].OnDoublePressed();
        Host.RunFrame();
        log = Logged(gameOver.OnCollectPressed);

        // Pressing the boost starts the timed double coins. Collecting afterwards logs the boost
        // offer as pressed and logs no trial-offer event, because the trial was not shown.
        Assert.True(DoubleCoinsForXMinsButton.DoesHaveDoubleCoins());
        Assert.Contains("double_coin_for_time_offered pressed=1, coins_offered=0", log);
        Assert.DoesNotContain("rent_a_car_offered", log);
    }

    [Fact]
    public void WithATrialWeightOfZeroTheTimedBoostIsOfferedEveryTime()
    {
        // With trial weight 0, the boost is drawn on every one of the 20 redraws.
        GameOverScreen gameOver = OpenGameOver(3, 0, 1);
        for (int i = 0; i < 20; i++)
        {
            Assert.Single(gameOver.GetComponentsInChildren<DoubleCoinsForXMinsButton>());
            gameOver = (GameOverScreen)SkiddyCarScreenManager.ReplaceAllScreens(SkiddyCarScreenManager.Screen.GAME_OVER_SCREEN);
        }
    }

    [Fact]
    public void AFinishedTrialVideoEquipsTheTrialCarForOneRaceWithoutOwningIt()
    {
        GameOverScreen gameOver = OpenGameOver(3, 1, 0);
        Assert.Empty(gameOver.GetComponentsInChildren<DoubleCoinsForXMinsButton>());
        // The preview car is found with inactive objects included. It is disabled and its
        // Rigidbody is kinematic, so it neither runs its updates nor is moved by physics on the
        // screen.
        Car preview = gameOver.GetComponentsInChildren<Car>(true)[0];
        Assert.False(preview.enabled);
        Assert.True(preview.GetComponent<Rigidbody>().isKinematic);

        // The trial video finishes, and the car is equipped without being unlocked.
        gameOver.FreeTrialPressed();
        Host.RunFrame();
        string log = Logged(gameOver.OnCollectPressed);

        CarScriptableAccessor trialCar = SkiddyCarThemeUtils.Instance.GetCurrentlyEquippedCar();
        // The preview is a clone of the trial car, named with Unity's "(Clone)" suffix.
        Assert.Equal(preview.name, trialCar.clientID + "(Clone)");
        Assert.False(SkiddyCarThemeUtils.Instance.IsItemUnlocked(trialCar));
        Assert.Contains("rent_a_car_offered coins_offered=3, pressed=1", log);

        UnityEngine.Object.FindObjectOfType<StartScreen>().OnPlayPressed();
        // The next race is driven in the trial car; after that one race, the starter car is
        // equipped again.
        Assert.Equal(trialCar.clientID + "(Clone)", GameController.Instance.GetPlayerCar().name);
        RaceUntilGameOver();
        Assert.Equal("car_starter", SkiddyCarThemeUtils.Instance.GetCurrentlyEquippedCar().clientID);
    }

    [Fact]
    public void WithNoConnectionTheButtonsShowTheNoConnectionPopup()
    {
        NewGame();
        // Reachability is cut before the screen is built, so no boost button is drawn. The double
        // press then shows the no-internet popup and pays nothing.
        Application.internetReachability = NetworkReachability.NotReachable;
        ScoreManager.Instance.AddCoin();
        GameOverScreen gameOver = (GameOverScreen)SkiddyCarScreenManager.ReplaceAllScreens(SkiddyCarScreenManager.Screen.GAME_OVER_SCREEN);
        Assert.Empty(gameOver.GetComponentsInChildren<DoubleCoinsForXMinsButton>());

        gameOver.OnDoublePressed();

        Assert.Equal("No internet connection", UnityEngine.Object.FindObjectOfType<PopupNoConnection>().GetComponentsInChildren<Text>()[0].text);
        Assert.Equal(0, Coins());
    }

    [Fact]
    public void AQuestCompletesOnceWhenItsObjectiveReachesTheTarget()
    {
        GameScene.Restart(true);
        // One game over and an unrelated win event do not complete any mission yet.
        QuestSystem.Instance.SendQuestObjectiveEvent(ObjectiveEvents.GET_X_GAMEOVERS, new TargetValueMetadata(1));
        QuestSystem.Instance.SendQuestObjectiveEvent(ObjectiveEvents.WIN_RACE_X_TIMES, new TargetValueMetadata(5));
        Assert.Equal(0, SaveDataManager.GetInt(BucketGameplay.NEW_COMPLETED_MISSIONS_COUNT, 0));

        string log = Logged(() =>
        {
            QuestSystem.Instance.SendQuestObjectiveEvent(ObjectiveEvents.GET_X_GAMEOVERS, new TargetValueMetadata(1));
            QuestSystem.Instance.SendQuestObjectiveEvent(ObjectiveEvents.GET_X_GAMEOVERS, new TargetValueMetadata(1));
        });

        Assert.Equal(1, SaveDataManager.GetInt(BucketGameplay.NEW_COMPLETED_MISSIONS_COUNT, 0));
        Assert.Equal("crash_twice", SaveDataManager.GetString(BucketGameplay.NEW_COMPLETED_MISSIONS, ""));
        // Splitting on the event text and dropping the first piece leaves one piece per
        // occurrence, so Single proves the completion was logged exactly once across the two
        // events.
        Assert.Single(log.Split("mission_complete mission_id=crash_twice")[1..]);
    }
}
