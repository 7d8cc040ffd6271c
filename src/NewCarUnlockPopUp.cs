using Evrario.Market;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a car the player has just won and gives it to them.
/// </summary>
public class NewCarUnlockPopUp : PopupBase
{
    private const string CAR = "car";

    [SerializeField] private Text m_carName;
    [SerializeField] private GameObject m_winAnotherCarLayout;

    /// <summary>
    /// The first car in the shop's order, VIP cars aside, that the player doesn't own; null when
    /// none is left.
    /// </summary>
    public static Product GetNextGachaCarToGive()
    {
        InventoryItemManager inventory = InventoryItemManager.Instance;
        foreach (Product product in ProductManager.Instance.GetAllShopProducts(CAR, false))
        {
            foreach (string code in product.GetInventoryItemCodes())
            {
                if (!inventory.IsOwned(inventory.GetInventoryItem(code)))
                {
                    return product;
                }
            }
        }
        return null;
    }

    public void Config(Product product)
    {
        m_carName.text = product.clientID;
        InventoryItemManager inventory = InventoryItemManager.Instance;
        foreach (string code in product.GetInventoryItemCodes())
        {
            inventory.AddItem(inventory.GetInventoryItem(code));
        }
    }

    public void SetUpForWinAnotherCarFlow()
    {
        m_winAnotherCarLayout.SetActive(true);
    }

    public void OnClosePressed()
    {
        Close(0);
        GameEvents.SendNewCarPopUpClosed();
    }
}
