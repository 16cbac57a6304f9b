// Small working replacement of the Rewired input library: the keyboard maps, action name to KeyCode names for layouts 0 (qwerty), 5 (qwertz) and 6 (azerty); an axis is its "+" and "-" actions.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    static class KeyboardMaps
    {
        static readonly int[] Layouts = { 0, 5, 6 };

        static readonly string[][] Table =
        {
            //      action          qwerty (0)    qwertz (5)    azerty (6)
            new[] { "Jump",         "Z Space",    "Y Space",    "W Space" },
            new[] { "Shoot",        "X",          "X",          "X" },
            new[] { "Reload",       "C",          "C",          "C" },
            new[] { "Confirm",      "Return",     "Return",     "Return" },
            new[] { "Cancel",       "Escape",     "Escape",     "Escape" },
            new[] { "Pause",        "Escape",     "Escape",     "Escape" },
            new[] { "Horizontal+",  "RightArrow", "RightArrow", "RightArrow" },
            new[] { "Horizontal-",  "LeftArrow",  "LeftArrow",  "LeftArrow" },
            new[] { "Vertical+",    "UpArrow",    "UpArrow",    "UpArrow" },
            new[] { "Vertical-",    "DownArrow",  "DownArrow",  "DownArrow" },
        };

        // The map of a layout, or null when no such layout exists.
        public static Dictionary<string, KeyCode[]> Load(int layout)
        {
            int column = Array.IndexOf(Layouts, layout) + 1;
            if (column == 0) return null;
            var map = new Dictionary<string, KeyCode[]>();
            foreach (string[] row in Table)
                map[row[0]] = Array.ConvertAll(row[column].Split(' '), Enum.Parse<KeyCode>);
            return map;
        }
    }
}
