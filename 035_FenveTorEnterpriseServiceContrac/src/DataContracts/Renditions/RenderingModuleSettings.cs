using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Base class for rendering engine configurations
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [KnownType(typeof(AutoVue.AutoVueSettings))]
    [KnownType(typeof(AutoVueDesktopDeployment.AutoVueDDSettings))]
    [KnownType(typeof(Office.OfficeSettings))]
    [KnownType(typeof(Inventor.InventorSettings))]
    [KnownType(typeof(AutoCad.AutoCadSettings))]
    [KnownType(typeof(SolidWorks.SolidWorksSettings))]
    [KnownType(typeof(MicroStation.MicroStationSettings))]
    [KnownType(typeof(Teigha.TeighaSettings))]
    [KnownType(typeof(Revit.RevitSettings))]
    [KnownType(typeof(Acme.AcmeSettings))]
    [KnownType(typeof(TeighaDwg.TeighaDwgSettings))]
    [KnownType(typeof(PdfImage.PdfImageSettings))]
    [KnownType(typeof(Custom.CustomSettings))]
    [KnownType(typeof(PdfTron.PdfTronSettings))]
    [KnownType(typeof(Cpf.CpfSettings))]
    [KnownType(typeof(Forge.ForgeSettings))]
    [KnownType(typeof(Aspose.AsposeSettings))]
    [KnownType(typeof(Ifc.IfcSettings))]
    public abstract class RenderingModuleSettings : ModuleSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RenderingModuleSettings"/> class.
        /// </summary>
        protected RenderingModuleSettings()
        {
            // This shares the initialiser with the deserialization hook, so both string properties
            // start as empty rather than null.
            OnDeserializing();
        }


        /// <summary>
        /// Gets or sets file extensions that are allowed as inputs to this engine
        /// </summary>
        [DataMember]
        public string InputFileExtensions { get; set; }

        /// <summary>
        /// Gets or sets the target cluster machine name that this engine(module) can
        /// process file types for.
        /// </summary>
        [DataMember]
        public string ClusterMachineName { get; set; }

        #region OnDeserializing Methods

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        /// <param name="context">The context of serialization and deserialization</param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // The deserializer skips this abstract base constructor. This hook is what keeps
            // omitted members empty rather than null in derived settings.
            OnDeserializing();
        }

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        private void OnDeserializing()
        {
            // An empty string is the unset value for both properties. Payload values read
            // afterwards replace it.
            InputFileExtensions = string.Empty;
            ClusterMachineName = string.Empty;
        }

        #endregion
    }
}
