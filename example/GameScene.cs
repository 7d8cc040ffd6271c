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
}
