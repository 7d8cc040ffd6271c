/*
 * Checks the tutorial group draw and how a new player is registered on the server. With Random
 * seeded, 400 fresh scenes must fall into the four groups A to D, each within 70 to 130 of the
 * expected 100. A new player gets one server record holding only its group. A restart that keeps
 * saved data reuses the stored ID and group without creating a second record.
 */
using System.Collections.Generic;
using EvrarioRequests;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial split; the new player created on the server with its group.
/// </summary>
public class PlayerTests
{
    [Fact]
    public void NewPlayersAreSplitEvenlyAcrossTheFourTutorialGroups()
    {
        Dictionary<string, int> counts = new Dictionary<string, int>();
        UnityEngine.Random.InitState(7);
        for (int i = 0; i < 400; i++)
        {
            GameScene.Restart(true);
            GameScene.BuildPlayerObjects();
            string group = FTUEAB.Instance.GetCurrentGroupID();
            counts[group] = counts.ContainsKey(group) ? counts[group] + 1 : 1;
        }

        Assert.Equal(new[] { "A", "B", "C", "D" }, new SortedSet<string>(counts.Keys));
        Assert.All(counts.Values, count => Assert.InRange(count, 70, 130));
    }

    [Fact]
    public void ANewPlayerIsCreatedOnceWithItsGroupAndKeepsItAfterARestart()
    {
        GameScene.Restart(true);
        GameScene.BuildPlayerObjects();
        int playersBefore = PlayerServer.Players.Count;
        // The server record is created during this frame, which is why the count is taken before
        // it.
        Host.RunFrame();

        string id = PlayerPrefs.GetString(PlayerServer.PLAYER_ID_KEY);
        string group = FTUEAB.Instance.GetCurrentGroupID();
        Assert.Equal(playersBefore + 1, PlayerServer.Players.Count);
        Assert.Equal(group, PlayerServer.Players[id]["ftue_type"]);
        Assert.Single(PlayerServer.Players[id]);

        // Restart(false) keeps the saved player ID, so no new player is created and the group is
        // read back unchanged.
        GameScene.Restart(false);
        GameScene.BuildPlayerObjects();
        Host.RunFrame();

        Assert.Equal(group, FTUEAB.Instance.GetCurrentGroupID());
        Assert.Equal(playersBefore + 1, PlayerServer.Players.Count);
    }
}
