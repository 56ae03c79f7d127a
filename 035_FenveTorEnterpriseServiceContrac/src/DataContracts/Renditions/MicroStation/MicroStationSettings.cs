/*
 * Holds the MicroStation conversion options that a rendering job carries: printer driver
 * configuration, target extension, job-settings use, paper, output engine, view and plot switches.
 * One initializer sets the defaults and runs from both the constructor and the [OnDeserializing]
 * callback, so a payload that omits a member leaves it at its default.
 */
using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Common;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.MicroStation
{
    /// <summary>
    ///     Classe MicroStationSettings
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Namespace.Name)]
    [RenderingModule(RenderingEngineKind.MicroStation)]
    public class MicroStationSettings : RenderingModuleSettings
    {
        public MicroStationSettings()
        {
            OnDeserializing();
        }

        /// <summary>
        ///     PrinterDriverConfig
        /// </summary>
        [DataMember]
        public string PrinterDriverConfig { get; set; }

        /// <remarks />
        [DataMember]
        public string TargetExtension { get; set; }

        /// <remarks />
        [DataMember]
        public bool UseJobSettings { get; set; }

        /// <remarks />
        [DataMember]
        public bool UseDefaultIfUndefinedJobSettings { get; set; }

        /// <remarks />
        [DataMember]
        public string PaperSize { get; set; }

        /// <remarks />
        [DataMember]
        public PageOrientation PaperOrientation { get; set; }

        /// <remarks />
        [DataMember]
        public OutputEngine OutputEngine { get; set; }

        /// <remarks />
        [DataMember]
        public string PaperColor { get; set; }

        /// <remarks />
        [DataMember]
        public string ViewNumber { get; set; }

        /// <remarks />
        [DataMember]
        public bool Maximize { get; set; }

        /// <remarks />
        [DataMember]
        public bool LineWeights { get; set; }

        /// <remarks />
        [DataMember]
        public bool EnableMacro { get; set; }

        /// <remarks />
        [DataMember]
        public bool DataFields { get; set; }

        /// <remarks />
        [DataMember]
        public bool TextNodes { get; set; }

        /// <remarks />
        [DataMember]
        public string BatchPlotDefaultView { get; set; }

        /// <remarks />
        [DataMember]
        public string SpcFile { get; set; }

        /// <summary>
        ///     OnDeserializing
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        /// <summary>
        ///     OnDeserializing
        /// </summary>
        private void OnDeserializing()
        {
            // The defaults target PDF: TargetExtension is ".pdf" with a leading dot, and PaperSize
            // is "ISO A4" in portrait. PrinterDriverConfig starts empty rather than null.
            PrinterDriverConfig = "";
            TargetExtension = ".pdf";
            // UseJobSettings and UseDefaultIfUndefinedJobSettings both start true; this class does
            // not tie one to the other.
            UseJobSettings = true;
            UseDefaultIfUndefinedJobSettings = true;
            PaperSize = "ISO A4";
            PaperOrientation = PageOrientation.Portrait;
            OutputEngine = OutputEngine.OutputEngineDefault;
            // PaperColor and ViewNumber are strings, so "Color" and "1" are not checked against
            // any set of allowed values here.
            PaperColor = "Color";
            ViewNumber = "1";
            Maximize = false;
            // LineWeights is the only plot switch that starts on; Maximize, EnableMacro,
            // DataFields and TextNodes start off.
            LineWeights = true;
            EnableMacro = false;
            DataFields = false;
            TextNodes = false;
            // SpcFile is the one member the initializer skips, so it stays null unless a caller or
            // payload sets it; BatchPlotDefaultView, by contrast, starts empty.
            BatchPlotDefaultView = "";
        }
    }
}
