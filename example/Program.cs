using System;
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
}
