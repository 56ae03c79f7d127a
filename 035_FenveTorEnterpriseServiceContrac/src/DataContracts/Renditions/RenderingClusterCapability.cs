/*
 * Describes one cluster member's rendering engines, machine name and scan state for both
 * DataContract and XML serialization. The KnownType and XmlInclude lists let each serializer
 * accept the listed capability types where the declared ones are expected. The constructor and the
 * OnDeserializing hook share one reset routine, so new objects and objects about to be filled from
 * a payload start from the same defaults. Values in a payload then overwrite those defaults.
 * GetSettingsNameForCluster builds a per-machine key, which the comments describe as where the
 * storage item is kept.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoCad;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVue;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVueDesktopDeployment;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Inventor;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Office;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.MicroStation;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.SolidWorks;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Teigha;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.TeighaDwg;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.PdfImage;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Custom;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.PdfTron;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Cpf;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Forge;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Aspose;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Ifc;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.LookUpList;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Acme;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Represents a rendering cluster containing rendering engines
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [KnownType(typeof(AutoVueCapability))]
    [KnownType(typeof(AutoVueDDCapability))]
    [KnownType(typeof(OfficeCapability))]
    [KnownType(typeof(AutoCadCapability))]
    [KnownType(typeof(InventorCapability))]
    [KnownType(typeof(MicroStationCapability))]
    [KnownType(typeof(SolidWorksCapability))]
    [KnownType(typeof(TeighaCapability))]
    [KnownType(typeof(RevitCapability))]
    [KnownType(typeof(AcmeCapability))]
    [KnownType(typeof(TeighaDwgCapability))]
    [KnownType(typeof(PdfImageCapability))]
    [KnownType(typeof(CustomCapability))]
    [KnownType(typeof(PdfTronCapability))]
    [KnownType(typeof(CpfCapability))]
    [KnownType(typeof(ForgeCapability))]
    [KnownType(typeof(AsposeCapability))]
    [KnownType(typeof(IfcCapability))]
    [KnownType(typeof(LookUpListCapability))]
    [XmlInclude(typeof(AutoVueCapability))]
    [XmlInclude(typeof(AutoVueDDCapability))]
    [XmlInclude(typeof(OfficeCapability))]
    [XmlInclude(typeof(AutoCadCapability))]
    [XmlInclude(typeof(InventorCapability))]
    [XmlInclude(typeof(MicroStationCapability))]
    [XmlInclude(typeof(SolidWorksCapability))]
    [XmlInclude(typeof(TeighaCapability))]
    [XmlInclude(typeof(RevitCapability))]
    [XmlInclude(typeof(AcmeCapability))]
    [XmlInclude(typeof(TeighaDwgCapability))]
    [XmlInclude(typeof(PdfImageCapability))]
    [XmlInclude(typeof(CustomCapability))]
    [XmlInclude(typeof(PdfTronCapability))]
    [XmlInclude(typeof(CpfCapability))]
    [XmlInclude(typeof(ForgeCapability))]
    [XmlInclude(typeof(AsposeCapability))]
    [XmlInclude(typeof(IfcCapability))]
    [XmlInclude(typeof(LookUpListCapability))]
    public class RenderingClusterCapability
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RenderingClusterCapability"/> class.
        /// </summary>
        public RenderingClusterCapability()
        {
            // Runs the shared reset, so a new object already has a usable Engines collection, a
            // timestamp and a machine name before any caller sets them.
            OnDeserializing();
        }

        /// <summary>
        /// Gets or sets the available rendering engines (capabilities) on server
        /// </summary>
        [DataMember]
        public Collection<RenderingEngineCapability> Engines { get; set; }

        /// <summary>
        /// Gets or sets the machine name of the cluster member
        /// </summary>
        [DataMember]
        public string MachineName { get; set; }

        /// <summary>
        /// Gets the last time capability was scanned
        /// </summary>
        [DataMember]
        public DateTime LastScanTime { get; set; }

        /// <summary>
        /// Gets if capability was scanned at least once
        /// </summary>
        [DataMember]
        public bool ScannedOnce { get; set; }

        #region OnDeserializing Methods

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        /// <param name="context">The context of serialization and deserialization</param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // DataContractSerializer does not run constructors, so this hook is the only place
            // defaults get set before data members are read. A member missing from the payload
            // keeps the value set here instead of null or DateTime.MinValue.
            OnDeserializing();
        }

        /// <summary>
        /// Initializes the fields after deserialization.
        /// </summary>
        private void OnDeserializing()
        {
            // Starts empty so callers can add engines without a null check. When the payload
            // carries Engines, the deserialized collection replaces this one.
            Engines = new Collection<RenderingEngineCapability>();
            // Set to the time of construction or deserialization, not to an actual scan.
            // ScannedOnce is not reset here and stays false until set. So a LastScanTime value
            // alone does not show that a scan took place.
            LastScanTime = DateTime.UtcNow;
            // Defaults to the name Contracts.MachineName reports for the local host, here the
            // machine that creates or deserializes the object. A MachineName in the payload
            // overrides it.
            MachineName = Contracts.MachineName.GetLocalMachineName(true);
        }

        #endregion

        #region Static members

        /// <summary>
        /// Gets the application state name where storage item is kept
        /// </summary>
        /// <param name="clusterMachineName">The cluster machine name.</param>
        public static string GetSettingsNameForCluster(string clusterMachineName)
        {
            // The name is inserted unchanged, so "NODE1" gives "BC-RENDER-CAPABILITY-NODE1". A
            // null name gives "BC-RENDER-CAPABILITY-" because string.Format renders null as empty.
            // Names that differ only in case produce different keys.
            return string.Format("BC-RENDER-CAPABILITY-{0}", clusterMachineName);
        }

        #endregion
    }
}
