/*
 * Settings for the custom engine kind: layout, orientation, colour and pen table, page format
 * names, output extension, resource names and a list of name/value parameters. One initializer
 * assigns all eighteen members. The constructor calls it, and so does the OnDeserializing
 * callback, which runs before the serializer fills members because the data contract serializer
 * skips the constructor.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Custom
{
    [Serializable]
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    [RenderingModule(RenderingEngineKind.Custom)]
    public sealed class CustomSettings : RenderingModuleSettings
    {
        public CustomSettings()
        {
            OnDeserializing();
        }

        [DataMember]
        public string PenTableName { get; set; }

        [DataMember]
        public int Layout { get; set; }

        [DataMember]
        public string CustomLayout { get; set; }

        [DataMember]
        public int Orientation { get; set; }

        [DataMember]
        public int Color { get; set; }

        [DataMember]
        public bool UseLineWeight { get; set; }

        [DataMember]
        public bool AutoZoom { get; set; }

        [DataMember]
        public bool UseJobSettings { get; set; }

        [DataMember]
        public bool PageFormatCustom { get; set; }

        [DataMember]
        public string PageFormatName { get; set; }

        [DataMember]
        public string PageCustomFormatName { get; set; }

        [DataMember]
        public string AdditionalFileTypes { get; set; }

        [DataMember]
        public List<CustomParameter> CustomParameters { get; set; }

        [DataMember]
        public bool AdditionalKeys { get; set; }

        [DataMember]
        public string ResourceDispName { get; set; }

        [DataMember]
        public string ResourceName { get; set; }

        [DataMember]
        public string OutputFileExt { get; set; }

        [DataMember]
        public bool UpdateTitleblocks { get; set; }

        [OnDeserializing]
        // ReSharper disable once UnusedParameter.Local
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        void OnDeserializing()
        {
            // Starts false here, while AutoVueDDSettings and PdfTronSettings start UseJobSettings
            // as true.
            UseJobSettings = false;

            CustomLayout = "";
            Orientation = 0;
            Layout = 0;
            // Color 2 and AutoZoom true match the AcmeSettings defaults.
            Color = 2;
            AutoZoom = true;
            PenTableName = "";

            PageFormatName = "";
            PageCustomFormatName = "";
            PageFormatCustom = false;
            UseLineWeight = false;

            AdditionalFileTypes = "";
            // A new list for each object, so instances never share one, and a payload without this
            // member gives an empty list rather than null.
            CustomParameters = new List<CustomParameter>();
            AdditionalKeys = false;
            ResourceDispName = "";
            ResourceName = "";
            // Stored without a leading dot, whereas AutoVueDDSettings uses ".pdf" for its output
            // extension.
            OutputFileExt = "pdf";
            UpdateTitleblocks = false;
        }

    }
}
