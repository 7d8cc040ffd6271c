using UnityEngine;

/// <summary>
/// The first-time pointer on the speed upgrade: it holds the speed button over itself until the
/// first speed press puts the button back.
/// </summary>
public class UpgradeButtonFTUE : MonoBehaviour
{
    public void Initialise(Transform button)
    {
        button.SetParent(transform, true);
    }
}
