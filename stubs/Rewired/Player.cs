// Small working replacement of the Rewired input library: a Player, whose actions are read from the keys of its loaded keyboard map (layout 0 until another is loaded).
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public sealed class Player
    {
        public readonly ControllerHelper controllers;
        Dictionary<string, KeyCode[]> keyboardMap = KeyboardMaps.Load(0);

        internal Player()
        {
            controllers = new ControllerHelper(this);
        }

        public bool GetButton(string actionName)
        {
            return Held(Keys(actionName));
        }

        public bool GetButtonDown(string actionName)
        {
            KeyCode[] keys = Keys(actionName);
            return Held(keys) && !WasHeld(keys);
        }

        public float GetAxis(string actionName)
        {
            return (Held(Keys(actionName + "+")) ? 1f : 0f) - (Held(Keys(actionName + "-")) ? 1f : 0f);
        }

        // Vibrates a motor of the player's joysticks for duration seconds; no joystick is attached here.
        public void SetVibration(int motorIndex, float motorLevel, float duration)
        {
        }

        KeyCode[] Keys(string actionName)
        {
            KeyCode[] keys;
            if (keyboardMap.TryGetValue(actionName, out keys)) return keys;
            return new KeyCode[0];
        }

        static bool Held(KeyCode[] keys)
        {
            foreach (KeyCode k in keys)
                if (Input.GetKey(k)) return true;
            return false;
        }

        // Held on the previous frame: held now but not pressed this frame, or released this frame.
        static bool WasHeld(KeyCode[] keys)
        {
            foreach (KeyCode k in keys)
                if ((Input.GetKey(k) && !Input.GetKeyDown(k)) || Input.GetKeyUp(k)) return true;
            return false;
        }

        public sealed class ControllerHelper
        {
            readonly List<Joystick> joysticks = new List<Joystick>();
            public readonly MapHelper maps;

            internal ControllerHelper(Player player)
            {
                maps = new MapHelper(player);
            }

            public int joystickCount { get { return joysticks.Count; } }
            public IList<Joystick> Joysticks { get { return joysticks.AsReadOnly(); } }

            public void AddController(Joystick controller, bool removeFromOtherPlayers)
            {
                if (!joysticks.Contains(controller)) joysticks.Add(controller);
            }

            public void RemoveController(Joystick controller)
            {
                joysticks.Remove(controller);
            }

            public sealed class MapHelper
            {
                readonly Player player;

                internal MapHelper(Player player)
                {
                    this.player = player;
                }

                // Every map here is user-assignable, so both forms clear the keyboard map.
                public void ClearAllMaps(bool userAssignableOnly)
                {
                    player.keyboardMap = new Dictionary<string, KeyCode[]>();
                }

                // A keyboard map (category 0) replaces the one loaded before; no joystick map exists here.
                public void LoadMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId)
                {
                    if (controllerType != ControllerType.Keyboard || categoryId != 0) return;
                    Dictionary<string, KeyCode[]> map = KeyboardMaps.Load(layoutId);
                    if (map != null) player.keyboardMap = map;
                }
            }
        }
    }
}
