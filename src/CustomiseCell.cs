using Evrario.Market;
using UnityEngine;

/// <summary>
/// A cell of the car shop; CellData is what it shows.
/// </summary>
public class CustomiseCell : MonoBehaviour
{
    /// <summary>
    /// A shop product and its item's accessor.
    /// </summary>
    public class CellData
    {
        public Product product;
        public InventoryItemAccessor itemAccessor;

        public CellData(Product product, InventoryItemAccessor itemAccessor)
        {
            this.product = product;
            this.itemAccessor = itemAccessor;
        }
    }
}
