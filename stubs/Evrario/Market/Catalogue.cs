// Stand-in for the maker's SDK shop catalogue and inventory (Evrario.Market): the catalogue comes
// from StubData/catalogue.json beside the assembly; owned and equipped items are kept in
// PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using Core.Utils;
using Newtonsoft.Json;
using UnityEngine;

namespace Evrario.Market
{
    /// <summary>
    /// Something the shop sells: one or more inventory items. Subscription products come with VIP.
    /// </summary>
    public class Product
    {
        public string clientID;
        public string category;
        public bool isSubscription;
        public string[] items;

        public string[] GetInventoryItemCodes()
        {
            return items;
        }
    }

    /// <summary>
    /// Something the player can own; some are owned from the start.
    /// </summary>
    public class InventoryItem
    {
        public string code;
        public string clientID;
        public string category;
        public bool ownedAtStart;
    }

    /// <summary>
    /// The catalogue file's contents.
    /// </summary>
    internal class Catalogue
    {
        public List<Product> products;
        public List<InventoryItem> items;

        internal static Catalogue Load()
        {
            return JsonConvert.DeserializeObject<Catalogue>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StubData", "catalogue.json")));
        }
    }

    /// <summary>
    /// The shop's products in catalogue order.
    /// </summary>
    public class ProductManager : MonoSingleton<ProductManager>
    {
        private List<Product> m_products;

        protected override void Init()
        {
            m_products = Catalogue.Load().products;
        }

        public List<Product> GetAllShopProducts(string category, bool includeSubscriptionProducts)
        {
            return m_products.FindAll(product => product.category == category && (includeSubscriptionProducts || !product.isSubscription));
        }
    }

    /// <summary>
    /// The inventory items, and which the player owns.
    /// </summary>
    public class InventoryItemManager : MonoSingleton<InventoryItemManager>
    {
        private const string OWNED_KEY = "INVENTORY_OWNED";

        private List<InventoryItem> m_items;

        protected override void Init()
        {
            m_items = Catalogue.Load().items;
        }

        public InventoryItem GetInventoryItem(string code)
        {
            return m_items.Find(item => item.code == code);
        }

        public InventoryItem GetInventoryItemWithClientID(string clientID)
        {
            return m_items.Find(item => item.clientID == clientID);
        }

        public bool IsOwned(InventoryItem item)
        {
            return item.ownedAtStart || GetOwned().Contains(item.code);
        }

        public void AddItem(InventoryItem item)
        {
            List<string> owned = GetOwned();
            owned.Add(item.code);
            PlayerPrefs.SetString(OWNED_KEY, JsonConvert.SerializeObject(owned));
        }

        private List<string> GetOwned()
        {
            return JsonConvert.DeserializeObject<List<string>>(PlayerPrefs.GetString(OWNED_KEY, "[]"));
        }

        /// <summary>
        /// The first item of the category owned from the start.
        /// </summary>
        internal InventoryItem GetStartingItem(string category)
        {
            return m_items.Find(item => item.category == category && item.ownedAtStart);
        }
    }

    /// <summary>
    /// The scene's information about an item.
    /// </summary>
    public class InventoryItemAccessor : ScriptableObject
    {
        public string clientID;
        public string category;
    }

    /// <summary>
    /// The item equipped in each category, and the accessors the scene gives for the items.
    /// </summary>
    public class InventoryItemThemeManager : MonoSingleton<InventoryItemThemeManager>
    {
        private const string EQUIPPED_KEY_PREFIX = "EQUIPPED_";

        [SerializeField] private List<InventoryItemAccessor> m_accessors = new List<InventoryItemAccessor>();

        protected override void Init()
        {
        }

        public InventoryItemAccessor GetItemInformation(string clientID)
        {
            return m_accessors.Find(accessor => accessor.clientID == clientID);
        }

        public void EquipItem(InventoryItem item, string category)
        {
            PlayerPrefs.SetString(EQUIPPED_KEY_PREFIX + category, item.clientID);
        }

        public InventoryItem GetEquippedItem(string category)
        {
            InventoryItemManager inventory = InventoryItemManager.Instance;
            string clientID = PlayerPrefs.GetString(EQUIPPED_KEY_PREFIX + category, null);
            return clientID == null ? inventory.GetStartingItem(category) : inventory.GetInventoryItemWithClientID(clientID);
        }
    }
}
