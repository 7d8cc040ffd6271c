// Stand-in for the game server's player endpoint (maker's SDK, EvrarioRequests).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EvrarioRequests
{
    /// <summary>
    /// Creates players with their A/B test groups and keeps them for the run, as the server would;
    /// the new player's id is saved on the device.
    /// </summary>
    public class PlayerServer
    {
        public const string PLAYER_ID_KEY = "PLAYER_ID";

        public static readonly Dictionary<string, Hashtable> Players = new Dictionary<string, Hashtable>();

        public void CreatePlayer(Hashtable clientABTests)
        {
            string id = Guid.NewGuid().ToString("N");
            Players[id] = clientABTests;
            PlayerPrefs.SetString(PLAYER_ID_KEY, id);
            Debug.Log("Server: created player " + id);
        }
    }
}
