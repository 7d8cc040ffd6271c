using Core.Utils;
using Evrario.Market;
using SkiddyCarServerObject;

/// <summary>
/// The speed, boost and offline-earnings upgrades. Each level is saved in the upgrade bucket; the
/// cost of the next level and the percentage the current one gives come from the settings' tables;
/// past a table's end each level rises by the table's last step.
/// </summary>
public class UpgradeSystem : MonoSingleton<UpgradeSystem>
{
    private const string COIN = "coin";

    protected override void Init()
    {
    }

    public int GetSpeedCost()
    {
        return FromTable(Settings.speedCosts, BucketUpgradeSystem.SPEED_LEVEL);
    }

    public int GetBoostCost()
    {
        return FromTable(Settings.boostCosts, BucketUpgradeSystem.BOOST_LEVEL);
    }

    public int GetOfflineEarningsCost()
    {
        return FromTable(Settings.offlineEarningsCosts, BucketUpgradeSystem.OFFLINE_EARNINGS_LEVEL);
    }

    public int GetSpeedDisplayValue()
    {
        return FromTable(Settings.speedValues, BucketUpgradeSystem.SPEED_LEVEL);
    }

    public int GetBoostDisplayValue()
    {
        return FromTable(Settings.boostValues, BucketUpgradeSystem.BOOST_LEVEL);
    }

    public int GetOfflineEarningsDisplayValue()
    {
        return FromTable(Settings.offlineEarningsValues, BucketUpgradeSystem.OFFLINE_EARNINGS_LEVEL);
    }

    public bool TryPurchaseSpeed()
    {
        return TryPurchase(Settings.speedCosts, BucketUpgradeSystem.SPEED_LEVEL);
    }

    public bool TryPurchaseBoost()
    {
        return TryPurchase(Settings.boostCosts, BucketUpgradeSystem.BOOST_LEVEL);
    }

    public bool TryPurchaseOfflineEarnings()
    {
        return TryPurchase(Settings.offlineEarningsCosts, BucketUpgradeSystem.OFFLINE_EARNINGS_LEVEL);
    }

    public void GiveSpeedUpgradeForFree()
    {
        RaiseLevel(BucketUpgradeSystem.SPEED_LEVEL);
    }

    public void GiveBoostUpgradeForFree()
    {
        RaiseLevel(BucketUpgradeSystem.BOOST_LEVEL);
    }

    public void GiveOfflineEarningsUpgradeForFree()
    {
        RaiseLevel(BucketUpgradeSystem.OFFLINE_EARNINGS_LEVEL);
    }

    private static UpgradeSystemSettings Settings
    {
        get { return SkiddyCarGameSettingsManager.Instance.GetGameSettings().upgradeSystemSettings; }
    }

    private static int FromTable(int[] table, string levelKey)
    {
        int level = SaveDataManager.GetInt(levelKey, 0);
        int last = table.Length - 1;
        if (level <= last)
        {
            return table[level];
        }
        int lastStep = last > 0 ? table[last] - table[last - 1] : 0;
        return table[last] + (level - last) * lastStep;
    }

    /// <summary>
    /// The level is raised before the coins are taken, so whoever hears the balance change sees the
    /// new level.
    /// </summary>
    private static bool TryPurchase(int[] costs, string levelKey)
    {
        int cost = FromTable(costs, levelKey);
        if (BankManager.Instance.GetCurrencyBalance(COIN) < cost)
        {
            return false;
        }
        RaiseLevel(levelKey);
        MutationHistoryManager.Instance.DoBankTransaction(COIN, -cost, levelKey);
        return true;
    }

    private static void RaiseLevel(string levelKey)
    {
        SaveDataManager.SetInt(levelKey, SaveDataManager.GetInt(levelKey, 0) + 1);
    }
}
