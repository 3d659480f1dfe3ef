/*
 * Hands out colors per screen from a fixed list of six, keeping in one lazily created shared
 * instance a record of which colors each Screen has already received. Each call for the same
 * screen yields the next listed color that screen has not yet been given.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZenriDex
{
    /// <summary>
    /// This class manages what colors in a region are used.
    /// </summary>
    public class ColorManager
    {
        static ColorManager instance;

        private List<Color> allColors = new List<Color>();
        /// <summary>
        /// Colors already handed out, per screen; an entry is created empty on the first request
        /// for that screen.
        /// </summary>
        Dictionary<Screen, List<Color>> map = new Dictionary<Screen, List<Color>>();

        private ColorManager()
        {
            allColors.Add(Color.AliceBlue);  
            allColors.Add(Color.AntiqueWhite);
            allColors.Add(Color.Aqua); 
            allColors.Add(Color.Aquamarine); 
            allColors.Add(Color.Azure);
            allColors.Add(Color.Beige);
        }

        private static ColorManager Get()
        {
            if (instance == null)
                instance = new ColorManager();
            return instance;
        }

        /// <summary>
        /// Gets an unused Color for screen.
        /// </summary>
        public static Color GetUnusedColorForScreen(Screen screen)
        {
            ColorManager instance = ColorManager.Get();
            if (!instance.map.ContainsKey(screen))
                instance.map.Add(screen, new List<Color>());
            List<Color> usedColors = instance.map[screen];
            // what color is not taken by this screen?
            foreach (Color c in instance.allColors)
                if (!usedColors.Contains(c))
                {
                    usedColors.Add(c);
                    return c;
                }
            // Reached once all six colors are taken for this screen, for example on the seventh
            // call for it.
            return SystemColors.Control;
        }
    }
}
