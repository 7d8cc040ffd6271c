using Evrario.Market;
using UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scene: builds in code the objects and prefabs that Unity would load from
/// the game's scene and prefab files, wired as the scene wires them. Prefabs are built under an
/// inactive root, so they get no messages until they are instantiated.
/// </summary>
public static class GameScene
{
    private static GameObject m_prefabRoot;

    /// <summary>
    /// Starts the game afresh: the old scene closed, PlayerPrefs kept unless asked otherwise.
    /// </summary>
    public static void Restart(bool clearSaves)
    {
        Host.Quit();
        if (clearSaves)
        {
            PlayerPrefs.DeleteAll();
        }
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        m_prefabRoot = new GameObject("Prefabs");
        m_prefabRoot.SetActive(false);
    }

    /// <summary>
    /// A scene object, kept inactive until the caller has wired it and activates it, as Unity
    /// loads a scene.
    /// </summary>
    public static GameObject NewSceneObject(string name)
    {
        GameObject sceneObject = new GameObject(name);
        sceneObject.SetActive(false);
        return sceneObject;
    }

    public static GameObject NewPrefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.transform.SetParent(m_prefabRoot.transform, false);
        return prefab;
    }

    public static T AddChild<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return typeof(T) == typeof(Transform) ? child.GetComponent<T>() : child.AddComponent<T>();
    }

    /// <summary>
    /// An A/B test picker cell with its option prefab.
    /// </summary>
    public static ABTestSelectionCell BuildABTestCell()
    {
        GameObject option = NewPrefab("ABTestOption");
        ABTestOptionItem item = option.AddComponent<ABTestOptionItem>();
        Host.Wire(item, "m_background", option.AddComponent<Image>());
        Host.Wire(item, "m_text", AddChild<Text>(option, "Code"));

        GameObject cellObject = new GameObject("ABTestSelectionCell");
        ABTestSelectionCell cell = cellObject.AddComponent<ABTestSelectionCell>();
        Host.Wire(cell, "m_prefabOption", option);
        Host.Wire(cell, "m_testName", AddChild<Text>(cellObject, "TestName"));
        Host.Wire(cell, "m_optionItemRoot", AddChild<Transform>(cellObject, "Options"));
        return cell;
    }

    /// <summary>
    /// The tutorial A/B test and the player handler, as the scene holds them.
    /// </summary>
    public static void BuildPlayerObjects()
    {
        new GameObject("FTUEAB").AddComponent<FTUEAB>();
        new GameObject("PlayerHandler").AddComponent<SkiddyCarPlayerHandler>();
    }

    /// <summary>
    /// The popup prefabs, at the Resources paths the game loads them from.
    /// </summary>
    public static void BuildPopupPrefabs()
    {
        GameObject noConnection = NewPrefab("PopUpNoConnection");
        Host.Wire(noConnection.AddComponent<PopupNoConnection>(), "m_message", AddChild<Text>(noConnection, "Message"));
        Host.AddResource("Prefabs/PopUps/PopUpNoConnection", noConnection);

        GameObject prizeBox = NewPrefab("PrizeBoxCollectPopup");
        Host.Wire(prizeBox.AddComponent<PrizeBoxCollectPopup>(), "m_coinsText", AddChild<Text>(prizeBox, "Coins"));
        Host.AddResource("Prefabs/Popups/PrizeBoxCollectPopup", prizeBox);

        GameObject newCar = NewPrefab("PopUpNewCarUnlocked");
        NewCarUnlockPopUp newCarPopup = newCar.AddComponent<NewCarUnlockPopUp>();
        Host.Wire(newCarPopup, "m_carName", AddChild<Text>(newCar, "CarName"));
        GameObject winAnotherLayout = AddChild<Transform>(newCar, "WinAnotherCarLayout").gameObject;
        winAnotherLayout.SetActive(false);
        Host.Wire(newCarPopup, "m_winAnotherCarLayout", winAnotherLayout);
        Host.AddResource("Prefabs/Popups/PopUpNewCarUnlocked", newCar);
    }

    public static DoubleCoinsForXMinsButton BuildDoubleCoinsButton(GameObject parent)
    {
        GameObject buttonObject = NewSceneObject("DoubleCoinsForXMinsButton");
        buttonObject.transform.SetParent(parent.transform, false);
        DoubleCoinsForXMinsButton button = buttonObject.AddComponent<DoubleCoinsForXMinsButton>();
        Host.Wire(button, "m_buttonText", AddChild<Text>(buttonObject, "Text"));
        return button;
    }

    /// <summary>
    /// The VIP popup's car count text and the game's subscription manager.
    /// </summary>
    public static Text BuildVIPObjects()
    {
        new GameObject("SubscriptionManager").AddComponent<SkiddyCarSubscriptionManager>();
        GameObject vipObject = NewSceneObject("VIPCarAmount");
        Text text = AddChild<Text>(vipObject, "CarsDesc");
        Host.Wire(vipObject.AddComponent<VIPCarAmount>(), "m_carsDesc", text);
        vipObject.SetActive(true);
        return text;
    }

    /// <summary>
    /// The cars in the shop catalogue, each with its prefab, given to the theme manager.
    /// </summary>
    public static void BuildShop()
    {
        GameObject shop = NewSceneObject("InventoryItemThemeManager");
        InventoryItemThemeManager themes = shop.AddComponent<InventoryItemThemeManager>();
        System.Collections.Generic.List<InventoryItemAccessor> accessors = new System.Collections.Generic.List<InventoryItemAccessor>();
        foreach (string clientID in new string[] { "car_starter", "car_red", "car_blue", "car_taxi", "car_gold", "car_diamond" })
        {
            CarScriptableAccessor accessor = ScriptableObject.CreateInstance<CarScriptableAccessor>();
            accessor.clientID = clientID;
            accessor.category = "car";
            accessor.carGO = BuildCarPrefab(clientID);
            accessors.Add(accessor);
        }
        Host.Wire(themes, "m_accessors", accessors);
        shop.SetActive(true);
    }

    public static GameObject BuildCarPrefab(string name)
    {
        GameObject car = NewPrefab(name);
        car.AddComponent<Rigidbody>();
        car.AddComponent<Car>();
        return car;
    }

    /// <summary>
    /// The speed, boost and offline-earnings upgrade buttons, their container and the first-time
    /// pointer.
    /// </summary>
    public static UpgradeButtonsGroup BuildUpgradeButtons(GameObject parent)
    {
        GameObject groupObject = AddChild<Transform>(parent, "UpgradeButtons").gameObject;
        UpgradeButtonsGroup group = groupObject.AddComponent<UpgradeButtonsGroup>();
        GameObject container = AddChild<Transform>(groupObject, "Container").gameObject;
        container.SetActive(false);
        Host.Wire(group, "m_upgradeButtonsContainer", container.transform);
        string[] buttons = { "Speed", "Boost", "OfflineEarnings" };
        string[] animatorFields = { "m_animatorSpeed", "m_animatorBoost", "m_animatorEarnings" };
        string[] textFields = { "m_speed", "m_boost", "m_offlineEarnings" };
        for (int i = 0; i < buttons.Length; i++)
        {
            UIAnimator button = AddChild<UIAnimator>(container, buttons[i]);
            Host.Wire(button, "m_animator", button.gameObject.AddComponent<Animator>());
            Host.Wire(group, animatorFields[i], button);
            Host.Wire(group, textFields[i] + "CostText", AddChild<Text>(button.gameObject, "Cost"));
            Host.Wire(group, textFields[i] + "RewardValueText", AddChild<Text>(button.gameObject, "Value"));
        }
        UpgradeButtonFTUE pointer = AddChild<UpgradeButtonFTUE>(groupObject, "UpgradeButtonFTUE");
        pointer.gameObject.SetActive(false);
        Host.Wire(group, "m_upgradeButtonFTUE", pointer);
        return group;
    }

    /// <summary>
    /// The win-a-car button with its visuals and their two anchors.
    /// </summary>
    public static WinACarButton BuildWinACarButton(GameObject parent)
    {
        GameObject buttonObject = AddChild<Transform>(parent, "WinACarButton").gameObject;
        buttonObject.AddComponent<Button>();
        WinACarButton button = buttonObject.AddComponent<WinACarButton>();
        Transform normal = AddChild<Transform>(buttonObject, "NormalPosition");
        UIAnimator visuals = AddChild<UIAnimator>(normal.gameObject, "Visuals");
        Host.Wire(visuals, "m_animator", visuals.gameObject.AddComponent<Animator>());
        Host.Wire(button, "m_costText", AddChild<Text>(visuals.gameObject, "Cost"));
        Host.Wire(button, "m_anim", visuals);
        Host.Wire(button, "m_visuals", visuals.gameObject);
        Host.Wire(button, "m_normalPosition", normal);
        Host.Wire(button, "m_alwaysOnPosition", AddChild<Transform>(buttonObject, "AlwaysOnPosition"));
        return button;
    }

    /// <summary>
    /// The name of the state an Animator plays, among the game's UI states.
    /// </summary>
    public static string StateOf(Animator animator)
    {
        foreach (string state in new string[] { "Active", "Locked", "AdActive", "Pressed", "AdPressed" })
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName(state))
            {
                return state;
            }
        }
        return "none";
    }

    public const float TRACK_WIDTH = 6f;
    public const float SECTION_LENGTH = 30f;

    /// <summary>
    /// A zig-zag track: sections alternately along +z and +x, each starting across the end of the
    /// one before, so that a corner is the start of the section after it. Each has a powerup group with two boost slots, two slow-down slots and an
    /// invisible slow-down slot; the first has three coins.
    /// </summary>
    public static TrackSection BuildTrack(int sectionCount)
    {
        GameObject boost = NewPrefab("TurboBoost");
        boost.AddComponent<TurboBoost>();
        GameObject slowDown = NewPrefab("SlowDown");
        slowDown.AddComponent<SlowDown>();
        slowDown.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 2f);
        GameObject invisibleSlowDown = NewPrefab("InvisibleSlowDown");
        invisibleSlowDown.AddComponent<SlowDown>();
        invisibleSlowDown.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 2f);

        GameObject track = NewSceneObject("Track");
        TrackSection next = null;
        Vector3[] starts = new Vector3[sectionCount];
        for (int i = 1; i < sectionCount; i++)
        {
            Vector3 previous = starts[i - 1];
            starts[i] = i % 2 == 1
                ? new Vector3(previous.x - TRACK_WIDTH / 2f, 0f, previous.z + SECTION_LENGTH + TRACK_WIDTH / 2f)
                : new Vector3(previous.x + SECTION_LENGTH + TRACK_WIDTH / 2f, 0f, previous.z - TRACK_WIDTH / 2f);
        }
        for (int i = sectionCount - 1; i >= 0; i--)
        {
            TrackSection section = AddChild<TrackSection>(track, "Section " + i);
            section.transform.position = starts[i];
            section.transform.localRotation = Quaternion.Euler(0f, i % 2 == 1 ? 90f : 0f, 0f);
            PowerupGroup group = AddChild<PowerupGroup>(section.gameObject, "PowerupGroup");
            group.m_powerUps = new System.Collections.Generic.List<GameObject> { Slot(group, -1.5f, 12f), Slot(group, 1.5f, 18f) };
            group.m_avoidables = new System.Collections.Generic.List<GameObject> { Slot(group, 1.5f, 12f), Slot(group, -1.5f, 18f) };
            group.m_invisibleAvoidables = new System.Collections.Generic.List<GameObject> { Slot(group, 0f, 22f) };
            Host.Wire(section, "m_horizontal", i % 2 == 1);
            Host.Wire(section, "m_length", SECTION_LENGTH);
            Host.Wire(section, "m_width", TRACK_WIDTH);
            Host.Wire(section, "m_nextTrackSection", next);
            Host.Wire(section, "m_powerupGroup", group);
            Host.Wire(section, "m_turboBoostPrefab", boost);
            Host.Wire(section, "m_slowDownPrefab", slowDown);
            Host.Wire(section, "m_invisibleSlowDownPrefab", invisibleSlowDown);
            next = section;
        }
        for (int i = 0; i < 3; i++)
        {
            AddChild<CoinCollectable>(next.gameObject, "Coin").transform.localPosition = new Vector3(-TRACK_WIDTH / 4f, 0f, 10f + 5f * i);
        }
        track.SetActive(true);
        return next;
    }

    private static GameObject Slot(PowerupGroup group, float across, float along)
    {
        Transform slot = AddChild<Transform>(group.gameObject, "Slot");
        slot.localPosition = new Vector3(across, 0f, along);
        return slot.gameObject;
    }

    /// <summary>
    /// The whole game: popups, shop, screens, the menu arena, the track, the camera at its start
    /// line, the race order, and the GameController with the AI car and arrow prefabs and the level
    /// number text. The GameController opens the start screen on its first frame.
    /// </summary>
    public static void BuildGame(int sectionCount)
    {
        BuildPopupPrefabs();
        BuildShop();
        BuildScreens();
        GameObject arena = NewSceneObject("Arena");
        arena.transform.position = new Vector3(-20f, 0f, 0f);
        Host.Wire(arena.AddComponent<Arena>(), "m_carStand", AddChild<Transform>(arena, "CarStand"));
        arena.SetActive(true);

        TrackSection firstSection = BuildTrack(sectionCount);
        GameObject cameraObject = NewSceneObject("Camera");
        Host.Wire(cameraObject.AddComponent<CameraController>(), "m_startLine", firstSection.transform);
        cameraObject.SetActive(true);
        new GameObject("PositionManager").AddComponent<PositionManager>();

        GameObject arrow = NewPrefab("CarArrow");
        CarArrow carArrow = arrow.AddComponent<CarArrow>();
        Host.Wire(carArrow, "m_animator", arrow.AddComponent<Animator>());
        Host.Wire(carArrow, "m_youTag", AddChild<Transform>(arrow, "YouTag").gameObject);

        GameObject controllerObject = NewSceneObject("GameController");
        GameController controller = controllerObject.AddComponent<GameController>();
        Host.Wire(controller, "m_firstTrackSection", firstSection);
        Host.Wire(controller, "m_aiCarPrefab", BuildCarPrefab("AICar"));
        Host.Wire(controller, "m_carArrowPrefab", arrow);
        Host.Wire(controller, "m_levelNumberText", AddChild<Text>(controllerObject, "LevelNumber"));
        controllerObject.SetActive(true);
    }

    /// <summary>
    /// The start, game and game over screen prefabs.
    /// </summary>
    private static void BuildScreens()
    {
        GameObject start = NewPrefab("StartScreen");
        StartScreen startScreen = start.AddComponent<StartScreen>();
        Host.Wire(startScreen, "m_upgradeButtons", BuildUpgradeButtons(start));
        BuildWinACarButton(start);
        Host.AddResource("Prefabs/Screens/StartScreen", start);

        GameObject game = NewPrefab("GameScreen");
        game.AddComponent<UI.Screen>();
        Host.AddResource("Prefabs/Screens/GameScreen", game);

        GameObject over = NewPrefab("GameOverScreen");
        GameOverScreen gameOver = over.AddComponent<GameOverScreen>();
        Host.Wire(gameOver, "m_coinsEarnedValueText", AddChild<Text>(over, "CoinsEarned"));
        Host.Wire(gameOver, "m_collectButtonText", AddChild<Text>(over, "CollectButton"));
        Host.Wire(gameOver, "m_doubleCoinsObject", AddChild<Transform>(over, "DoubleButton").gameObject);
        GameObject freeTrial = AddChild<Transform>(over, "FreeTrial").gameObject;
        freeTrial.SetActive(false);
        Host.Wire(gameOver, "m_freeTrialParent", freeTrial);
        Host.Wire(gameOver, "m_3dModelParent", AddChild<Transform>(freeTrial, "Model"));
        Host.Wire(gameOver, "m_doubleCoinsButton", BuildDoubleCoinsButton(over));
        Host.AddResource("Prefabs/Screens/GameOverScreen", over);
    }
}
