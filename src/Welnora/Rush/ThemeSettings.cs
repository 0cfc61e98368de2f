/*
 * Holds one visual theme's serializable settings: name, background color, ambient and light
 * intensity in the 0 to 8 range, light range and a tutorial fade limit.
 */
using System;
using UnityEngine;

namespace Welnora.Rush
{
    [Serializable]
    public class ThemeSettings
    {
        public string themeName;
        public Color backgroundColor;

        [Range(0, 8)] 
        public float ambientIntensity;

        [Range(0, 8)] 
        public float lightIntensity;

        public float lightRange;

        public float tutorialFadeLimit;
    }
}
