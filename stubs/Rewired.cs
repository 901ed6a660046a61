// Stand-in for the Rewired input layer, which reads devices: each player's axes hold the values
// that the host sets in the device's place (0 when unset).
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerManager players = new PlayerManager();
    }

    public class PlayerManager
    {
        private readonly Dictionary<int, Player> players = new Dictionary<int, Player>();

        public Player GetPlayer(int playerId) => players.TryGetValue(playerId, out Player player) ? player : players[playerId] = new Player();
    }

    public class Player
    {
        private readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public float GetAxis(string actionName) => axes.GetValueOrDefault(actionName);
        public void SetAxis(string actionName, float value) => axes[actionName] = value;
    }
}
