using Core.Utils;
using Evrario.Market;

/// <summary>
/// The player's cars: which are owned, which is equipped, and the free trial of a car for one race,
/// which never makes it owned.
/// </summary>
public class SkiddyCarThemeUtils : MonoSingleton<SkiddyCarThemeUtils>
{
    private const string CAR = "car";

    protected override void Init()
    {
    }

    public bool IsItemUnlocked(InventoryItemAccessor accessor)
    {
        InventoryItemManager inventory = InventoryItemManager.Instance;
        return inventory.IsOwned(inventory.GetInventoryItemWithClientID(accessor.clientID));
    }

    public CarScriptableAccessor GetCurrentlyEquippedCar()
    {
        InventoryItemThemeManager themes = InventoryItemThemeManager.Instance;
        return (CarScriptableAccessor)themes.GetItemInformation(themes.GetEquippedItem(CAR).clientID);
    }

    /// <summary>
    /// Equips the car for the next race, remembering the car it replaces.
    /// </summary>
    public void EquipTryTrialCar(string clientID)
    {
        SaveDataManager.SetString(BucketProgress.PREVIOUS_SKIN_BEFORE_TRIAL, GetCurrentlyEquippedCar().clientID);
        SaveDataManager.SetString(BucketProgress.FREE_TRIAL_SKIN, clientID);
        EquipCar(clientID);
    }

    /// <summary>
    /// After the trial's race: the car from before the trial is equipped again.
    /// </summary>
    public void EndTryTrialCar()
    {
        if (SaveDataManager.GetString(BucketProgress.FREE_TRIAL_SKIN, "") != "")
        {
            SaveDataManager.SetString(BucketProgress.FREE_TRIAL_SKIN, "");
            EquipCar(SaveDataManager.GetString(BucketProgress.PREVIOUS_SKIN_BEFORE_TRIAL, ""));
        }
    }

    private static void EquipCar(string clientID)
    {
        InventoryItem item = InventoryItemManager.Instance.GetInventoryItemWithClientID(clientID);
        InventoryItemThemeManager.Instance.EquipItem(item, CAR);
    }
}
