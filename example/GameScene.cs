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
}
