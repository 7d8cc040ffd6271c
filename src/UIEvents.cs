using System;
using Evrario.Market;

/// <summary>
/// UI events: an item the player equipped.
/// </summary>
public static class UIEvents
{
    public static event Action<InventoryItemAccessor> ItemEquipped;

    public static void SendItemEquipped(InventoryItemAccessor accessor)
    {
        if (ItemEquipped != null)
        {
            ItemEquipped(accessor);
        }
    }
}
