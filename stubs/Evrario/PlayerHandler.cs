// Stand-in for the maker's SDK (Evrario.PlayerHandler).
using Core.Utils;
using EvrarioRequests;
using UnityEngine;

namespace Evrario
{
    /// <summary>
    /// Knows the player on the game's server: when it starts and no player is saved on the device,
    /// the game's subclass creates one.
    /// </summary>
    public abstract class PlayerHandler : MonoSingleton<PlayerHandler>
    {
        protected PlayerServer m_playerServer = new PlayerServer();

        protected override void Init()
        {
        }

        private void Start()
        {
            if (!PlayerPrefs.HasKey(PlayerServer.PLAYER_ID_KEY))
            {
                CreatePlayer();
            }
        }

        protected abstract void CreatePlayer();
    }
}
