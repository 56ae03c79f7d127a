using System;

namespace FenveTor.Hyperion.Themes.CSS.Engine
{
    /// <summary>
    /// One palette entry from BaseTheme.xml. Hex is replaced by the computed colour, without '#'.
    /// </summary>
    [Serializable]
    public class ColorDefinition
    {
        public string CssName { get; set; }
        public string Hex { get; set; }
        public string Group { get; set; }
        public string Description { get; set; }
        public string Tip { get; set; }
        public ColorActionDefinition Action { get; set; }
        public HowMuch HowMuch { get; set; }
    }
}
