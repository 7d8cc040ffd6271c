using Evrario.Market;
using UnityEngine;

/// <summary>
/// A car's shop item with the prefab that is raced and shown.
/// </summary>
public class CarScriptableAccessor : InventoryItemAccessor
{
    public GameObject carGO;
}
