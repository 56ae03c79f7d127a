using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Acme;
using FenveTor.Hyperion.LocalDtos.RenderEngines.Environment;
using System;
using System.Linq;

namespace FenveTor.Hyperion.LocalDtos.RenderEngines
{
    /// <summary>
    /// Client-side settings for this rendering engine, with conversions to and from AcmeSettings.
    /// </summary>
    [Serializable]
    public class AcmeEngine: RenderEngineBase
    {
        public AcmeEngine()
        {
            // Every instance carries this fixed engine kind in the base class.
            base.EnumValue = 9;
        }

        public String ApplicationLocation { get; set; }
        public String PenTableName { get; set; }
        public Int32 CustomLayout { get; set; }
        public Int32 Orientation { get; set; }
        public Int32 PageHeight { get; set; }
        public Int32 PageWidth { get; set; }
        public Int32 Layout { get; set; }
        public Int32 Color { get; set; }
        public Int32 LineWeightInt { get; set; }
        public Boolean LayoutPageSize { get; set; }
        public Boolean AutoZoom { get; set; }
        public Boolean UsePenTable { get; set; }
        public Boolean CreateReport { get; set; }
        public Int32 PageSizeType { get; set; }
        public Boolean UseJobSettings { get; set; }
        public String PageFormatName { get; set; }
        public Boolean PageFormatCustom { get; set; }
        public String FontSearchPath { get; set; }
        public Boolean UpdateTitleblocks { get; set; }
        public Boolean UseFontSubstitution { get; set; }
        public Boolean TtfFontsOnly { get; set; }
        public String BigFontName { get; set; }
        public String SmallFontName { get; set; }
        public String TtfFontName { get; set; }
        public Boolean SupportLayerPdf { get; set; }

        /// <summary>
        /// serverObject must not be null, and neither may its InputFileExtensions, or Split throws.
        /// The extensions are split on commas or semicolons, empty entries are dropped, and spaces
        /// are not trimmed. For example, "dwg,dxf;;dgn" gives dwg, dxf and dgn.
        /// </summary>
        internal static RenderEngineBase ConvertToClient(String name, AcmeSettings serverObject, AcmeEnvironment environment)
        {
            AcmeEngine clientObject = new AcmeEngine
            {
                Name = name,
                InputExtensions = serverObject.InputFileExtensions.Split(",;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList<String>()
            };

            // The location falls back from the saved settings to the environment and then to "",
            // so the client value is never null. environment must be non-null whenever the saved
            // location is empty.
            String location = serverObject.ApplicationLocation;
            if (String.IsNullOrEmpty(location))
            {
                location = environment.ApplicationLocation;
                if (String.IsNullOrEmpty(location))
                {
                    location = "";
                }
            }

            clientObject.ApplicationLocation = location;
            clientObject.PenTableName = serverObject.PenTableName;
            clientObject.AutoZoom = serverObject.AutoZoom;
            clientObject.Color = serverObject.Color;
            clientObject.CreateReport = serverObject.CreateReport;
            // CustomLayout is stored as a string on the server side. A null string gives 0 and
            // non-numeric text throws FormatException. "3" becomes 3 here and turns back into "3"
            // in ConvertToServer.
            clientObject.CustomLayout = Convert.ToInt32(serverObject.CustomLayout);
            clientObject.PageSizeType = serverObject.PageSizeType;
            clientObject.Layout = serverObject.Layout;
            clientObject.LayoutPageSize = serverObject.LayoutPageSize;
            clientObject.LineWeightInt = serverObject.LineWeightInt;
            clientObject.Orientation = serverObject.Orientation;
            clientObject.PageHeight = serverObject.PageHeight;
            clientObject.PageWidth = serverObject.PageWidth;
            clientObject.UsePenTable = serverObject.UsePenTable;
            clientObject.UseJobSettings = serverObject.UseJobSettings;
            clientObject.PageFormatName = serverObject.PageFormatName;
            clientObject.PageFormatCustom = serverObject.PageFormatCustom;
            clientObject.FontSearchPath = serverObject.FontSearchPath;
            clientObject.UpdateTitleblocks = serverObject.UpdateTitleblocks;
            clientObject.UseFontSubstitution = serverObject.UseFontSubstitution;
            clientObject.TtfFontsOnly = serverObject.TtfFontsOnly;
            clientObject.BigFontName = serverObject.BigFontName;
            clientObject.SmallFontName = serverObject.SmallFontName;
            clientObject.TtfFontName = serverObject.TtfFontName;
            clientObject.SupportLayerPdf = serverObject.SupportLayerPdf;

            return clientObject;
        }

        /// <summary>
        /// clientObject.InputExtensions must not be null.
        /// </summary>
        internal static AcmeSettings ConvertToServer(AcmeEngine clientObject, AcmeEnvironment environment)
        {
            AcmeSettings serverObject = new AcmeSettings();
            // Joins the extensions with ";" only. For example, an input of "dwg,dxf" that went
            // through ConvertToClient comes back as "dwg;dxf".
            serverObject.InputFileExtensions = String.Join(";", clientObject.InputExtensions.ToArray());

                serverObject.PenTableName = clientObject.PenTableName;
                // Writes back the location as the client holds it. A value that came from the
                // environment fallback is therefore saved explicitly.
                serverObject.ApplicationLocation = clientObject.ApplicationLocation;
                serverObject.AutoZoom = clientObject.AutoZoom;
                serverObject.Color = clientObject.Color;
                serverObject.CreateReport = clientObject.CreateReport;
                serverObject.CustomLayout = clientObject.CustomLayout.ToString();
                serverObject.PageSizeType = clientObject.PageSizeType;
                serverObject.Layout = clientObject.Layout;
                serverObject.LayoutPageSize = clientObject.LayoutPageSize;
                serverObject.LineWeightInt = clientObject.LineWeightInt;
                serverObject.Orientation = clientObject.Orientation;
                serverObject.PageHeight = clientObject.PageHeight;
                serverObject.PageWidth = clientObject.PageWidth;
                serverObject.UsePenTable = clientObject.UsePenTable;
                serverObject.UseJobSettings = clientObject.UseJobSettings;
                serverObject.PageFormatName = clientObject.PageFormatName;
                serverObject.PageFormatCustom = clientObject.PageFormatCustom;
                serverObject.FontSearchPath = clientObject.FontSearchPath;
                serverObject.UpdateTitleblocks = clientObject.UpdateTitleblocks;
                serverObject.UseFontSubstitution = clientObject.UseFontSubstitution;
                serverObject.TtfFontsOnly = clientObject.TtfFontsOnly;
                serverObject.BigFontName = clientObject.BigFontName;
                serverObject.SmallFontName = clientObject.SmallFontName;
                serverObject.TtfFontName = clientObject.TtfFontName;
                serverObject.SupportLayerPdf = clientObject.SupportLayerPdf;
            return serverObject;
        }
    }
}
