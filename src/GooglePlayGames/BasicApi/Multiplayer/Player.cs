/*
 * A player profile that adds nothing to PlayGamesUserProfile, constructible only within its
 * assembly.
 */
using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Player : PlayGamesUserProfile
    {
        internal Player(string displayName, string playerId, string avatarUrl) : base(displayName, playerId, avatarUrl)
        {
        }
    }
}
