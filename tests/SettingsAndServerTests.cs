/*
 * Checks the game settings loaded from the shipped file at restart, the JSON loading of a single
 * settings part, and paged, cached level requests. Level requests go out through
 * LevelRequest.GetLevels and answer on a later frame, unless a cached answer is available.
 */
using EvrarioRequests;
using SkiddyCarRequest;
using SkiddyCarServerObject;
using UnityEngine;
using Xunit;

/// <summary>
/// The game settings filled from the shipped file; the level list from the game server.
/// </summary>
public class SettingsAndServerTests
{
    [Fact]
    public void TheShippedSettingsFillEveryPartByItsMappedKeys()
    {
        GameScene.Restart(true);
        SkiddyCarGameSettings settings = SkiddyCarGameSettingsManager.Instance.GetGameSettings();

        // These are the values in the shipped file; the boost length matches the 1800000 ms used
        // by the coin tests.
        Assert.Equal(1800000L, settings.gameOverSettings.coinMultiplierForXMins);
        Assert.Equal(2f, settings.gameOverSettings.videoRewardCoinMultiplier);
        Assert.Equal(50, settings.customiseScreenGameSettings.coinsGivenForRewardAd);
        Assert.Empty(settings.customiseScreenGameSettings.autoEquipThemeList);
        Assert.Equal(3, settings.upgradeSystemSettings.raceAttemptsToOfferVideoForUpgrade);
        Assert.Equal(new[] { 100, 200, 500 }, settings.winACarGameSettings.costs);
        Assert.Equal("vip_monthly", settings.skiddyCarSubscriptionSettings.productIDMonthly);
        Assert.Equal(10f, settings.skiddyCarSubscriptionSettings.dailyCoinRewardMultiplier);
    }

    [Fact]
    public void AKeyTheJsonLeavesOutKeepsTheFieldsDefault()
    {
        SkiddyCarSubscriptionSettings settings = new SkiddyCarSubscriptionSettings();
        // Only loopYFor is present in the JSON, so subscriptionLengthMonthly keeps its default of
        // 1.
        settings.Load("{\"loopYFor\": 4}");

        Assert.Equal(4, settings.loopYFor);
        Assert.Equal(1, settings.subscriptionLengthMonthly);
    }

    [Fact]
    public void TheLevelListComesBackOnePageAtATime()
    {
        GameScene.Restart(true);
        BaseOptions options = new BaseOptions();
        options.page = 1;
        options.pageSize = 2;
        ResponseObjectHandler answer = null;

        LevelRequest.GetLevels(options, null, null, error => Assert.Fail((string)error["error"]), response => answer = response);
        // The answer does not arrive until a frame has run.
        Assert.Null(answer);
        Host.RunFrame();

        // The answer carries the full count of 5 but only the two levels of the requested page.
        Assert.Equal(5, answer.totalCount);
        // Ids come back as long values, so the expected array uses 3L and 4L.
        Assert.Equal(new object[] { 3L, 4L }, answer.objects.ConvertAll(level => level["id"]));
    }

    [Fact]
    public void ARepeatedLevelRequestGetsTheCachedAnswerAtOnce()
    {
        GameScene.Restart(true);
        BaseOptions options = new BaseOptions();
        options.pageSize = 5;
        // A cache timeout of 60000 ms keeps the first answer available for the repeat request.
        options.cacheTimeOut = 60000;
        ResponseObjectHandler first = null;
        ResponseObjectHandler cached = null;
        LevelRequest.GetLevels(options, null, null, null, response => first = response);
        Host.RunFrame();

        // The sixth argument receives the cached answer at once, without a frame being run, and it
        // is the same object as the first answer.
        LevelRequest.GetLevels(options, null, null, null, response => { }, response => cached = response);

        Assert.Same(first, cached);
    }
}
