/*
 * Checks the economy against the tables shipped as resources: fish values per category, upgrade
 * prices and levels, catch totals, offline earnings, saving the player at quit, number formatting,
 * and the tab-separated and string-parsing helpers under them. Several tests set fields on the
 * shared Player.Api or PlayerPrefs before reading results, so later checks in the same test depend
 * on those writes.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary> Tables from src/Resources, upgrades, catches, offline earnings, saves and the helpers under them. </summary>
public class EconomyTests
{
    [Fact]
    public void FishValueAtDepthUsesTheCategoryMultiplier()
    {
        // Depth 3 pays 160 for a normal fish; golden is 3 × 160 = 480 and special 5 × 160 = 800.
        Assert.Equal(160, Economy.GetFishValueAtDepth(3, FishCategory.Normal));
        Assert.Equal(480, Economy.GetFishValueAtDepth(3, FishCategory.Golden));
        Assert.Equal(800, Economy.GetFishValueAtDepth(3, FishCategory.Special));
        Assert.Equal("Golden fish 13", Economy.GetFish(13).name);
        Assert.Null(Economy.GetFish(99)); // Fish.txt ends with a newline, so its table ends with an empty slot
        Assert.Equal(16, Economy.GetDepth(6).goldenId);
    }

    [Fact]
    public void UpgradeChargesTheCurrentRowThenAdvances()
    {
        var player = Player.Api;
        player.NetIndex = 0;
        // The net's first price is 100, so the upgrade leaves 0. The next row then costs 250,
        // which 0 can't pay, so both the check and a second try fail and NetIndex stays 1.
        player.Money = 100; // the price exactly
        Assert.True(SFUtils.CanUpgrade(UpgradeType.NET));
        Assert.True(SFUtils.Upgrade(UpgradeType.NET));
        Assert.Equal(0, player.Money);
        Assert.Equal(1, player.NetIndex);
        Assert.Equal(4, SFUtils.PlayerHookSize);
        Assert.Equal(250, SFUtils.GetUpgradePrice(UpgradeType.NET));

        Assert.False(SFUtils.CanUpgrade(UpgradeType.NET));
        Assert.False(SFUtils.Upgrade(UpgradeType.NET));
        Assert.Equal(1, player.NetIndex);
    }

    [Fact]
    public void UpgradeStopsAtTheLastLevel()
    {
        var player = Player.Api;
        player.Money = 1000000;
        player.DepthIndex = 5;
        Assert.True(SFUtils.IsUpgradeMax(UpgradeType.DEPTH));
        Assert.False(SFUtils.CanUpgrade(UpgradeType.DEPTH));
        Assert.Equal(12, SFUtils.PlayerMaxDepth);

        player.OfflineIndex = 2;
        Assert.False(SFUtils.IsUpgradeMax(UpgradeType.OFFLINE));
        Assert.Equal(20, SFUtils.PlayerOfflineEarning);
        Assert.Equal(20, SFUtils.GetUpgradeValue(UpgradeType.OFFLINE));
        Assert.Equal(3000, SFUtils.GetUpgradeVO(UpgradeType.OFFLINE, true).price);
    }

    [Fact]
    public void CatchRecordAddsValuesUntilReset()
    {
        FishingData.Reset();
        // AddCatched returns the value it adds: fish 14, golden at depth 3, gives 480, and fish 1
        // at depth 0 gives 10, for 490 in all.
        Assert.Equal(480, FishingData.AddCatched(14, 3, FishCategory.Golden));
        Assert.Equal(10, FishingData.AddCatched(1, 0, FishCategory.Normal));
        Assert.Equal(490, FishingData.TotalValue);
        Assert.Equal(new[] { 14, 1 }, SharedData.lastResult.catchedList);

        FishingData.Reset();
        Assert.Equal(0, FishingData.TotalValue);
        Assert.Empty(SharedData.lastResult.catchedList);
    }

    [Fact]
    public void OfflineMinutesCountFromTheTimeSavedAtQuit()
    {
        Player.Api.OfflineIndex = 1; // 10 a minute
        Application.Quit();
        long now = SFUtils.CurrentEpoch;
        Assert.InRange(PlayerPrefs.GetInt("offline.data", 0), now - 5, now);
        Assert.Equal(0, new OfflineData().MinutesOffline);

        // Saving a quit 150 seconds ago gives 2 whole minutes, which at 10 a minute is 20. Later,
        // 36000 seconds is 600 minutes, but the count is held at 360.
        PlayerPrefs.SetInt("offline.data", (int)(now - 150));
        var offline = new OfflineData();
        Assert.Equal(2, offline.MinutesOffline);
        Assert.Equal(20, offline.MoneyEarned);
        PlayerPrefs.SetInt("offline.data", (int)(now - 36000));
        Assert.Equal(360, new OfflineData().MinutesOffline);
    }

    [Fact]
    public void PlayerProgressSavedAtQuitIsReadByTheNextPlayer()
    {
        var player = Player.Api;
        player.Money = 1234;
        player.DepthIndex = 2;
        Application.Quit();
        // Once the old player object is destroyed, Player.Api gives a player whose values come
        // from the save written at quit.
        Object.DestroyImmediate(player.gameObject);
        Assert.Equal(1234, Player.Api.Money);
        Assert.Equal(2, Player.Api.DepthIndex);

        // A save that can't be read gives a new player.
        File.WriteAllText(SFUtils.GetPersistentFilePath("player.data"), "{ not json");
        Object.DestroyImmediate(Player.Api.gameObject);
        Assert.Equal(0, Player.Api.Money);
    }

    [Fact]
    public void MoneyAndNumbersAreFormattedWithGroups()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The invariant culture's currency symbol is the generic sign, so the culture is fixed
        // first.
        Assert.Equal("\u00a41,234,567", SFUtils.FormatMoney(1234567));
        Assert.Equal("1,234,567", SFUtils.FormatNumber(1234567));
    }

    [Fact]
    public void TsvRowsSkipTheHeaderAndBadLines()
    {
        // The header is skipped, \r is trimmed, the blank line and the one-column "B" are dropped,
        // the duplicate "A" keeps its first value 1, and an empty key is dropped.
        var dict = SFUtils.TSV_2_Dictionary("key\tvalue\nA\t1\r\n\nB\nA\t2\n\t3");
        Assert.Equal(new Dictionary<string, string> { { "A", "1" } }, dict);

        // The callback returns null for "c", so that row is left out; null text gives an empty
        // list.
        var rows = SFUtils.TSV_2_List("h\na\tb\r\n\nc\td\n", cols => cols[0] == "c" ? null : cols);
        Assert.Equal(new[] { new[] { "a", "b" } }, rows);
        Assert.Empty(SFUtils.TSV_2_List<string[]>(null, cols => cols));

        // Rows with too few columns leave the later fields at their defaults.
        Assert.Equal(0, new DepthVO().ReadTSV("1\t2\t3").normalId);
        Assert.Null(new FishVO().ReadTSV("1\t2").name);
    }

    [Fact]
    public void ParseAndTrySetKeepTheDefaultOnBadInput()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Assert.Equal(12, "12".Parse<int>());
        Assert.Equal(2.5f, "2.5".Parse<float>());
        Assert.Equal(0, "abc".Parse<int>());
        Assert.Equal(5L, "".Parse(5L));
        Assert.True("false".Parse(true)); // unsupported type

        var dict = new Dictionary<string, string> { { "A", "7" }, { "B", "zz" } };
        int value = 1;
        // "A" parses and sets 7; the bad "B" and the missing "C" leave 7 in place, and each call
        // returns it.
        Assert.Equal(7, dict.TrySet("A", ref value));
        Assert.Equal(7, dict.TrySet("B", ref value));
        Assert.Equal(7, dict.TrySet("C", ref value));
    }
}
