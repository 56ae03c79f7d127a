/*
 * Works out the paper size name, orientation, size in millimetres, layout export flag and colour
 * mode for a Teigha rendition. When the settings ask for job settings and the job gives a value,
 * that value is used; otherwise the Teigha settings value is used. Each fallback and the final
 * size and orientation are reported through the log callback. Missing or unknown values end up as
 * A4 portrait.
 */
using System;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Teigha;
using FenveTor.Publisher.Configurations;
using FenveTor.Publisher.Renditions;

namespace FenveTor.Renditions.Teigha
{
    internal class PaperSettings
    {
        public string Size { get; set; }
        public string Orientation { get; set; }
        public double PaperWidth { get; set; }
        public double PaperHeight { get; set; }
        public bool ExportAllLayouts { get; set; }
        public TeighaColorMode Color { get; set; }

        /// <summary>
        /// Throws ArgumentNullException for any null argument. The log callback is called for every
        /// fallback and once for the chosen size and orientation.
        /// </summary>
        public static PaperSettings GetPaperSettings(JobConfiguration configuration, TeighaSettings settings, Action<string> log)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (settings == null)
                throw new ArgumentNullException("settings");
            if (log == null)
                throw new ArgumentNullException("log");

            if (settings.UseJobSettings)
                log(Properties.Resources.Log_UseJobSettings);

            // The job orientation is used only with UseJobSettings and a value other than None.
            // Otherwise the settings orientation is used, and None there goes to the default case
            // below.
            PageOrientation orientation = settings.UseJobSettings && configuration.PageOrientation != PageOrientation.None ? configuration.PageOrientation : settings.PaperOrientation;
            // These are A4 portrait sizes in millimetres, swapped to 297 by 210 for landscape.
            // They are kept when the size lookup below finds no match.
            var paperWidth = 210.0;
            var paperHeight = 297.0;
            var defaultPaperSize = "A4";
            string paperOrientation;
            switch (orientation)
            {
                case PageOrientation.Portrait:
                    paperOrientation = "Portrait";
                    break;
                case PageOrientation.Landscape:
                    paperOrientation = "Landscape";
                    paperWidth = 297.0;
                    paperHeight = 210.0;
                    break;
                default:
                    paperOrientation = "Portrait";
                    log(string.Format(Properties.Resources.Log_UseDefaultPaperOrientation, paperOrientation));
                    break;
            }

            // A non-empty job media name is trimmed before the lookup; the settings size is used
            // as it is.
            string size = settings.UseJobSettings && configuration.PageMediaSize != null && !string.IsNullOrEmpty(configuration.PageMediaSize.Name) ? configuration.PageMediaSize.Name.Trim() : settings.PaperSize;
            var sizeFound = false;
            var items = RenditionUtil.GetPaperSizes(null);
            // A null list leaves sizeFound false, so the A4 default is logged and used.
            if (items != null)
            {
                foreach (var item in items)
                {
                    if (string.Equals(item.Name, size, StringComparison.OrdinalIgnoreCase))
                    {
                        // Scales by 25.4/72, the points-to-millimetre factor, so a 612 by 792
                        // entry becomes 215.9 by 279.4.
                        var width = item.Width * (25.4 / 72.0);
                        var height = item.Height * (25.4 / 72.0);
                        // Min and max make the result independent of the entry's own width and
                        // height order. Any orientation other than Landscape, including the
                        // defaulted one, gives portrait sizes.
                        if (orientation != PageOrientation.Landscape)
                        {
                            paperWidth = Math.Min(width, height);
                            paperHeight = Math.Max(width, height);
                        }
                        else
                        {
                            paperWidth = Math.Max(width, height);
                            paperHeight = Math.Min(width, height);
                        }
                        sizeFound = true;
                        break;
                    }
                }
            }
            // Only the name falls back to A4 here; the sizes already hold the A4 values for the
            // chosen orientation.
            if (!sizeFound)
            {
                log(string.Format(Properties.Resources.Log_UseDefaultPaperSize, size, defaultPaperSize));
                size = defaultPaperSize;
            }
            log(string.Format(Properties.Resources.Log_PaperNameOrientation, size, paperOrientation));

            // A job layout name containing "all" in any letter case, such as "All Layouts", turns
            // on export of every layout.
            var exportAllLayouts = settings.UseJobSettings && configuration.PageLayout != null && !string.IsNullOrEmpty(configuration.PageLayout.Name) ? configuration.PageLayout.Name.ToLower().Contains("all") : settings.ExportAllLayouts;
            var color = TeighaColorMode.Color;
            // A job colour name that matches none of the known strings keeps Color, not the
            // settings colour mode.
            if (settings.UseJobSettings && configuration.PageColor != null && !string.IsNullOrEmpty(configuration.PageColor.Name))
            {
                if (string.Compare(PageColorStrings.Black, configuration.PageColor.Name, StringComparison.OrdinalIgnoreCase) == 0 ||
                    string.Compare(PageColorStrings.Monochrome, configuration.PageColor.Name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    color = TeighaColorMode.Monochrome;
                }
                else if (string.Compare(PageColorStrings.GrayScale, configuration.PageColor.Name, StringComparison.OrdinalIgnoreCase) == 0 ||
                        string.Compare("Grayscale", configuration.PageColor.Name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    color = TeighaColorMode.Gray;
                }
            }
            else
            {
                color = settings.ColorMode;
            }

            return new PaperSettings
            {
                Size = size,
                Orientation = paperOrientation,
                PaperWidth = paperWidth,
                PaperHeight = paperHeight,
                ExportAllLayouts = exportAllLayouts,
                Color = color
            };
        }
    }
}
