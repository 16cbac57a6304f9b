// Small working replacement of the Rewired input library: ReInput, the entry point to the one player and the attached joysticks (none here).
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();
        public static readonly ControllerHelper controllers = new ControllerHelper();

        public sealed class PlayerHelper
        {
            readonly Player player0 = new Player();

            // The game has one player, id 0; another id has no player, as in Rewired.
            public Player GetPlayer(int playerId)
            {
                return playerId == 0 ? player0 : null;
            }
        }

        public sealed class ControllerHelper
        {
            // No joystick is attached here.
            public IList<Joystick> Joysticks { get; } = new List<Joystick>().AsReadOnly();

            public Joystick[] GetJoysticks()
            {
                return new Joystick[0];
            }
        }
    }
}
