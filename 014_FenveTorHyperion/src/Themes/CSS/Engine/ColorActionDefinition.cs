using System;

namespace FenveTor.Hyperion.Themes.CSS.Engine
{
    /// <summary>
    /// Color action definition
    /// </summary>
    [Serializable]
    public enum ColorActionDefinition
    {
        /// <summary>
        /// No action
        /// </summary>
        NoAction,
        /// <summary>
        /// Lighten color
        /// </summary>
        Lighten,
        /// <summary>
        /// Darken color
        /// </summary>
        Darken,
        // Used by ThemeEngine: the entry keeps its own Hex.
        Inherit
    }
    /// <summary>
    /// How much color action is performed
    /// </summary>
    [Serializable]
    public enum HowMuch
    {
        /// <summary>
        /// 12 % coloring
        /// </summary>
        SuperUltraLow,
        /// <summary>
        /// 24 % coloring
        /// </summary>
        UltraLow,
        /// <summary>
        /// 48 % coloring
        /// </summary>
        ExtLow,
        /// <summary>
        /// 72 % coloring
        /// </summary>
        VeryLow,
        /// <summary>
        /// 84 % coloring
        /// </summary>
        Low,
        /// <summary>
        /// 96 % coloring
        /// </summary>
        Moderate,
        /// <summary>
        /// 112 % coloring
        /// </summary>
        High,
        /// <summary>
        /// 128 % coloring
        /// </summary>
        VeryHigh,
        /// <summary>
        /// 144 % coloring
        /// </summary>
        ExtHigh,
        /// <summary>
        /// 156 % coloring
        /// </summary>
        UltraHigh,
        /// <summary>
        /// 164 % coloring
        /// </summary>
        SuperUltraHigh
    }
}
