/*
 * Combines the renderer's default TeighaDwgSettings with the job's JobConfiguration into one
 * PaperSettings object for plotting. When UseJobSettings is set, each job value that is present
 * overrides the matching default; otherwise the defaults are used as they stand. Orientation is
 * resolved first because it decides which side of the matched paper size becomes the width. Size,
 * layout, colour mode and plot style are then resolved in turn, and decisions and fallbacks are
 * reported through the log callback.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.TeighaDwg;
using FenveTor.Publisher.Configurations;
using FenveTor.Publisher.Renditions;
using FenveTor.Renditions.TeighaDwg.Properties;
using System;
using System.Linq;

namespace FenveTor.Renditions.TeighaDwg
{
    /// <summary>
    /// Settings for plotting
    /// </summary>
    internal class PaperSettings
    {
        #region Properties

        /// <summary>
        /// Gets the paper size for plotting.
        /// </summary>
        /// <value>The paper size.</value>
        public string Size { get; set; }

        /// <summary>
        /// Gets the paper orientation for plotting.
        /// </summary>
        /// <value>The paper orientation.</value>
        public string Orientation { get; set; }

        /// <summary>
        /// Gets the paper width for plotting.
        /// </summary>
        /// <value>The paper width.</value>
        public double PaperWidth { get; set; }

        /// <summary>
        /// Gets the paper height for plotting.
        /// </summary>
        /// <value>The paper height.</value>
        public double PaperHeight { get; set; }

        /// <summary>
        /// Gets the layout for plotting. Which corresponds to the Autocad LayoutType.
        /// </summary>
        /// <value>The layout.</value>
        public LayoutType Layout { get; set; }

        /// <summary>
        /// Gets the custom layout for plotting. This is used if the Layout is Custom.
        /// </summary>
        /// <value>The custom layout.</value>
        public string CustomLayout { get; set; }

        /// <summary>
        /// Gets the color mode for plotting. Which corresponds to the Autocad ColorMode.
        /// </summary>
        /// <value>The color mode.</value>
        public TeighaDwgColorMode ColorMode { get; set; }

        /// <summary>
        /// Gets the pen style for plotting.
        /// </summary>
        /// <value>The pen style.</value>
        public string PlotStyleName { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the paper settings using the provided configuration, falling back to default settings.
        /// </summary>
        /// <param name="configuration">Job configuration</param>
        /// <param name="settings">Default settings</param>
        /// <param name="log">Logging routine</param>
        public static PaperSettings GetPaperSettings(JobConfiguration configuration,
                                                     TeighaDwgSettings settings,
                                                     Action<string> log)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (settings == null)
                throw new ArgumentNullException("settings");
            if (log == null)
                throw new ArgumentNullException("log");

            // UseJobSettings is the single switch for every job override below; with it off, the
            // configuration object is only checked for null.
            if (settings.UseJobSettings)
            {
                log(Resources.Log_UseJobSettings);
            }

            // Get paper orientation

            PageOrientation enumOrientation = settings.PaperOrientation;
            // A job orientation of NotSet does not override, so the default from settings remains.
            if (settings.UseJobSettings &&
                configuration.PageOrientation != PageOrientation.NotSet)
            {
                enumOrientation = configuration.PageOrientation;
            }
            string szOrientation = String.Empty;
            String strPaperLandscape = "Landscape";
            String strPaperPortrait = "Portrait";
            switch (enumOrientation)
            {
                case PageOrientation.Landscape:
                    szOrientation = strPaperLandscape;
                    break;
                case PageOrientation.Portrait:
                    szOrientation = strPaperPortrait;
                    break;
                // Any other value, including NotSet coming from the settings themselves, becomes
                // Portrait and is logged.
                default:
                    szOrientation = strPaperPortrait;
                    log(String.Format(Resources.Log_UseDefaultPaperOrientation, szOrientation));
                    break;
            }

            // Get paper size

            double dbPaperWidth = 210;
            // These fallback dimensions are used only when no paper size name matches below.
            double dbPaperHeight = 297;
            string szPaperSize = settings.PaperSize;
            if (settings.UseJobSettings &&
                configuration.PageMediaSize != null)
            {
                // Only the job's size name is trimmed; the settings' name is compared exactly as
                // stored, apart from case.
                szPaperSize = configuration.PageMediaSize.Name.Trim();
            }
            bool bFound = false;
            PageMediaSize[] arPaperSizes = RenditionUtil.GetPaperSizes(null);
            if (arPaperSizes != null)
            {
                foreach (PageMediaSize pms in arPaperSizes)
                {
                    // The first size whose name matches, ignoring case, is used and the loop
                    // stops.
                    if (String.Equals(pms.Name, szPaperSize, StringComparison.OrdinalIgnoreCase))
                    {
                        // Both sides are scaled by the same factor. For example, a size of 595 by
                        // 842 gives about 209.9 and 297.0.
                        double w = pms.Width * 0.35277777777777775;
                        double h = pms.Height * 0.35277777777777775;
                        // For anything but Landscape the shorter side becomes the width, so 595 by
                        // 842 gives 209.9 by 297.0. Landscape swaps this to 297.0 by 209.9,
                        // whatever order the size lists its sides in.
                        if (PageOrientation.Landscape != enumOrientation)
                        {
                            dbPaperWidth = Math.Min(w, h);
                            dbPaperHeight = Math.Max(w, h);
                        }
                        else
                        {
                            dbPaperWidth = Math.Max(w, h);
                            dbPaperHeight = Math.Min(w, h);
                        }
                        bFound = true;
                        break;
                    }
                }
            }
            // Only the name is reset to "A4". The dimensions keep their initial 210 by 297
            // whatever the orientation.
            if (!bFound)
            {
                szPaperSize = "A4";
                log(String.Format(Resources.Log_UseDefaultPaperSize, szPaperSize));
            }
            log(String.Format(Resources.Log_PaperNameOrientation, szPaperSize, szOrientation));
            // The cast truncates for the log only, so 209.9 is logged as 209 while the stored
            // width keeps its fraction.
            log(String.Format(Resources.Log_PaperXSizeYSize, (int)dbPaperWidth, (int)dbPaperHeight));

            // Get page layout

            LayoutType paperLayout = (LayoutType)settings.Layout;
            // The custom layout name from settings is kept unless a job layout name overrides it.
            string szPaperCustomLayout = settings.CustomLayout;
            // A null or empty job layout name leaves the settings' layout in place.
            if (configuration.PageLayout != null &&
                settings.UseJobSettings)
            {
                String szLayout = configuration.PageLayout.Name;
                if (!String.IsNullOrEmpty(szLayout))
                {
                    // Each branch accepts either a fixed English keyword or the matching
                    // PageLayoutStrings value, ignoring case.
                    if (0 == String.Compare(szLayout, "All", StringComparison.OrdinalIgnoreCase) ||
                        0 == String.Compare(szLayout, PageLayoutStrings.All, StringComparison.OrdinalIgnoreCase))
                    {
                        paperLayout = LayoutType.eLayoutAll;
                    }
                    else if (0 == String.Compare(szLayout, "Model", StringComparison.OrdinalIgnoreCase) ||
                             0 == String.Compare(szLayout, PageLayoutStrings.ModelOnly, StringComparison.OrdinalIgnoreCase))
                    {
                        paperLayout = LayoutType.eLayoutModel;
                    }
                    else if (0 == String.Compare(szLayout, "AllPaperspaces", StringComparison.OrdinalIgnoreCase) ||
                             0 == String.Compare(szLayout, PageLayoutStrings.AllPaperspace, StringComparison.OrdinalIgnoreCase))
                    {
                        paperLayout = LayoutType.eLayoutAllPaper;
                    }
                    else if (0 == String.Compare(szLayout, "Active", StringComparison.OrdinalIgnoreCase) ||
                             0 == String.Compare(szLayout, PageLayoutStrings.Current, StringComparison.OrdinalIgnoreCase))
                    {
                        paperLayout = LayoutType.eLayoutCurrent;
                    }
                    else
                    {
                        // Any unrecognised name is taken as a layout name. For example, "Sheet1"
                        // gives eLayoutCustom with CustomLayout "Sheet1".
                        paperLayout = LayoutType.eLayoutCustom;
                        szPaperCustomLayout = szLayout;
                    }
                }
            }

            // Get color mode

            TeighaDwgColorMode paperColor = settings.ColorMode;
            // Colour is overridden only by a non-empty job colour name under UseJobSettings.
            if (configuration.PageColor != null &&
                settings.UseJobSettings)
            {
                String szColor = configuration.PageColor.Name;
                if (!String.IsNullOrEmpty(szColor))
                {
                    // Monochrome and Black both map to the Black mode.
                    if (0 == String.Compare(szColor, PageColorStrings.Monochrome, StringComparison.OrdinalIgnoreCase) ||
                        0 == String.Compare(szColor, PageColorStrings.Black, StringComparison.OrdinalIgnoreCase))
                    {
                        paperColor = TeighaDwgColorMode.Black;
                    }
                    else if (0 == String.Compare(szColor, PageColorStrings.GrayScale, StringComparison.OrdinalIgnoreCase) ||
                             0 == String.Compare(szColor, "Grayscale", StringComparison.OrdinalIgnoreCase)) // grayscale vs gray scale
                    {
                        paperColor = TeighaDwgColorMode.GrayScale;
                    }
                    else if (0 == String.Compare(szColor, PageColorStrings.Color, StringComparison.OrdinalIgnoreCase))
                    {
                        paperColor = TeighaDwgColorMode.Color;
                    }
                    else
                    {
                        // An unknown colour name is logged and the settings' colour mode is kept.
                        log(String.Format(Resources.Log_UnknownColor, szColor));
                    }
                }
            }

            // Get pen style

            string szPenStyle = null;
            // The job pen style is taken only under UseJobSettings.
            if (settings.UseJobSettings)
            {
                szPenStyle = configuration.PenStyle;
            }
            // A null or empty job pen style falls back to the settings' plot style, as does a job
            // with UseJobSettings off.
            if (String.IsNullOrEmpty(szPenStyle))
            {
                szPenStyle = settings.PlotStyle;
            }

            return new PaperSettings
            {
                Size = szPaperSize,
                Orientation = szOrientation,
                PaperWidth = dbPaperWidth,
                PaperHeight = dbPaperHeight,
                Layout = paperLayout,
                CustomLayout = szPaperCustomLayout,
                ColorMode = paperColor,
                PlotStyleName = szPenStyle
            };
        }
        #endregion
    }
}
