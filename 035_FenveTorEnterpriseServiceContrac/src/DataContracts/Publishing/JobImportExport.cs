/*
 * Defines the payloads for exporting and importing job configurations. JobBundle groups publishing
 * and rendering configurations, and its XmlInclude list tells XmlSerializer which concrete
 * settings types may appear inside them. JobsExportInput names the jobs to export and a path,
 * while JobsImportInput carries a whole bundle back with two flags, one for name clashes and one
 * for rendering configurations. Both inputs derive from TaskInputBase, and each output reports
 * only a success flag.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Acme;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Aspose;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoCad;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVue;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVueDesktopDeployment;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Cpf;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Custom;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Forge;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Ifc;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Inventor;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.MicroStation;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Office;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.PdfImage;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.PdfTron;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.SolidWorks;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Teigha;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.TeighaDwg;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    /// A concrete type missing from this list makes XmlSerializer throw when it meets an instance
    /// of that type in the bundle.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof (SignaturePage))]
    [XmlInclude(typeof (AutoVueSettings))]
    [XmlInclude(typeof (AutoVueDDSettings))]
    [XmlInclude(typeof (PublishingConfiguration))]
    [XmlInclude(typeof (RenderingConfiguration))]
    [XmlInclude(typeof (OfficeSettings))]
    [XmlInclude(typeof (AutoCadSettings))]
    [XmlInclude(typeof(InventorSettings))]
    [XmlInclude(typeof (MicroStationSettings))]
    [XmlInclude(typeof (SolidWorksSettings))]
    [XmlInclude(typeof (TeighaSettings))]
    [XmlInclude(typeof (RevitSettings))]
    [XmlInclude(typeof (AcmeSettings))]
    [XmlInclude(typeof (TeighaDwgSettings))]
    [XmlInclude(typeof (PdfImageSettings))]
    [XmlInclude(typeof (CustomSettings))]
    [XmlInclude(typeof (PdfTronSettings))]
    [XmlInclude(typeof (CpfSettings))]
    [XmlInclude(typeof (ForgeSettings))]
    [XmlInclude(typeof (AsposeSettings))]
    [XmlInclude(typeof (IfcSettings))]
    public class JobBundle
    {
        public JobBundle()
        {
            // XmlSerializer calls this parameterless constructor before filling members, so the
            // lists start empty rather than null.
            RenderingConfigurations = new List<RenderingConfiguration>();
            PublishingConfigurations = new List<PublishingConfiguration>();
        }

        public List<PublishingConfiguration> PublishingConfigurations { get; set; }

        public List<RenderingConfiguration> RenderingConfigurations { get; set; }

        /// <summary>
        /// Static, so XmlSerializer never writes it, as it only handles instance members; being
        /// writable, any code can change the shared name.
        /// </summary>
        public static string FileNameToSerialize = "JobsConfiguration.xml";
    }
    
    [Serializable]
    public class JobsExportInput : TaskInputBase
    {
        public List<string> JobNames { get; set; }
        public string ExportPath { get; set; }

        /// <summary>
        /// Formats the finish message from ExportPath; a null path gives the text with nothing
        /// after the colon.
        /// </summary>
        public override string GetFinishedStatus()
        {
            return string.Format("Jobs exported to: {0}", ExportPath);
        }
    }

    [Serializable]
    public class JobsExportOutput
    {
        public bool Succeeded { get; set; }
    }

    [Serializable]
    public class JobsImportInput : TaskInputBase
    {
        /// <summary>
        /// Unlike export, which passes only names and a path, import receives the configurations
        /// themselves inside this bundle.
        /// </summary>
        public JobBundle JobBundle { get; set; }
        public bool ReplaceExistingWithSameName { get; set; }
        public bool ImportRenditionConfigurations { get; set; }
    }

    [Serializable]
    public class JobsImportOutput
    {
        /// <summary>
        /// Only success or failure comes back; nothing says which jobs were imported.
        /// </summary>
        public bool Succeeded { get; set; }
    }

}
