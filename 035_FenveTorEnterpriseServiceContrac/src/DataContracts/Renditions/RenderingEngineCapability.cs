/*
 * Abstract base for rendering engine capability descriptions. It lists the supported input and
 * output file type groups, plus the names of page sizes, orientations, colors, layouts, pen
 * styles, XOD resolutions and printers. The KnownType and XmlInclude attributes register each
 * concrete capability subclass with the data contract and XML serializers, so a value typed as
 * this base is written and read as its actual subclass. The constructor and the deserializing
 * callback share OnDeserializing, which gives every collection a new empty instance.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    //RULE: If a new engine needs to be implemented, this class should be extended also.
    [Serializable]
    [KnownType(typeof(AutoVue.AutoVueCapability))]
    [KnownType(typeof(AutoVueDesktopDeployment.AutoVueDDCapability))]
    [KnownType(typeof(Office.OfficeCapability))]
    [KnownType(typeof(AutoCad.AutoCadCapability))]
    [KnownType(typeof(Inventor.InventorCapability))]
    [KnownType(typeof(MicroStation.MicroStationCapability))]
    [KnownType(typeof(SolidWorks.SolidWorksCapability))]
    [KnownType(typeof(Teigha.TeighaCapability))]
    [KnownType(typeof(Revit.RevitCapability))]
    [KnownType(typeof(Acme.AcmeCapability))]
    [KnownType(typeof(TeighaDwg.TeighaDwgCapability))]
    [KnownType(typeof(PdfImage.PdfImageCapability))]
    [KnownType(typeof(Custom.CustomCapability))]
    [KnownType(typeof(Cpf.CpfCapability))]
    [KnownType(typeof(Forge.ForgeCapability))]
    [KnownType(typeof(Aspose.AsposeCapability))]
    [KnownType(typeof(Ifc.IfcCapability))]
    [KnownType(typeof(LookUpList.LookUpListCapability))]
    [XmlInclude(typeof(AutoVue.AutoVueCapability))]
    [XmlInclude(typeof(AutoVueDesktopDeployment.AutoVueDDCapability))]
    [XmlInclude(typeof(Office.OfficeCapability))]
    [XmlInclude(typeof(AutoCad.AutoCadCapability))]
    [XmlInclude(typeof(Inventor.InventorCapability))]
    [XmlInclude(typeof(MicroStation.MicroStationCapability))]
    [XmlInclude(typeof(SolidWorks.SolidWorksCapability))]
    [XmlInclude(typeof(Teigha.TeighaCapability))]
    [XmlInclude(typeof(Revit.RevitCapability))]
    [XmlInclude(typeof(Acme.AcmeCapability))]
    [XmlInclude(typeof(TeighaDwg.TeighaDwgCapability))]
    [XmlInclude(typeof(PdfImage.PdfImageCapability))]
    [XmlInclude(typeof(Custom.CustomCapability))]
    [XmlInclude(typeof(Cpf.CpfCapability))]
    [XmlInclude(typeof(Forge.ForgeCapability))]
    [XmlInclude(typeof(Aspose.AsposeCapability))]
    [XmlInclude(typeof(Ifc.IfcCapability))]
    [XmlInclude(typeof(LookUpList.LookUpListCapability))]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public abstract class RenderingEngineCapability
    {

        // Runs before any subclass constructor body, so subclasses such as OfficeCapability
        // already see non-null collections inside their own constructors.
        protected RenderingEngineCapability()
        {
            OnDeserializing();
        }



        // Each group pairs a name with its FileTypeDefinition items, and the same group type
        // serves both the input list and the output list.
        [DataMember]
        public Collection<FileTypeDefinitionGroup> InputFileTypes
        {
            get;
            set;
        }



        [DataMember]
        public Collection<FileTypeDefinitionGroup> OutputFileTypes
        {
            get;
            set;
        }



        [DataMember]
        public Collection<string> PageMediaSizeNames
        {
            get;
            set;
        }



        [DataMember]
        public Collection<string> PageOrientationNames
        {
            get;
            set;
        }



        [DataMember]
        public Collection<string> PageColorNames
        {
            get;
            set;
        }



        [DataMember]
        public Collection<string> PageLayoutNames
        {
            get;
            set;
        }



        [DataMember]
        public Collection<string> PenStyleNames
        {
            get;
            set;
        }



        [DataMember]
        public Collection<string> XODResolutions
        {
            get;
            set;
        }

        [DataMember]
        public Collection<string> PrinterNames
        {
            get;
            set;
        }



        // The data contract serializer skips constructors, so this callback is what gives a
        // deserialized capability its empty collections. It runs for this base class as well as
        // any subclass callback, before payload members are applied. A collection left out of the
        // payload therefore reads as empty rather than null.
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        // Each call replaces all nine collections with new instances and drops any entries already
        // present. In this class it is called only from the constructor and the deserializing
        // callback.
        private void OnDeserializing()
        {
            InputFileTypes      = new Collection<FileTypeDefinitionGroup>();
            OutputFileTypes     = new Collection<FileTypeDefinitionGroup>();
            PageMediaSizeNames  = new Collection<String>();
            PageOrientationNames = new Collection<String>();
            PageColorNames      = new Collection<String>();
            PageLayoutNames     = new Collection<String>();
            PenStyleNames       = new Collection<String>();
            PrinterNames        = new Collection<String>();
            XODResolutions      = new Collection<String>();
        }

    }

}
