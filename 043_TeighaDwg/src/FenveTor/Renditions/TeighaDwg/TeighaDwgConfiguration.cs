/*
 * Holds the settings for a module that renders DWG, DXF and DWF drawings to PDF, and reports what
 * that module can read and write. The constructor rejects null settings and stores them, and the
 * overridden Settings property hands the same object back to base-class callers.
 * GetModuleCapabilities builds a capability record with three input types and one PDF output type.
 * It also returns the input group so ApplicationFileExtensions can turn it into bare extensions.
 * Validation passes with an empty message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.TeighaDwg;

namespace FenveTor.Renditions.TeighaDwg
{
    internal sealed class TeighaDwgConfiguration : FenveTor.Publisher.Configurations.ModuleConfigurationBase
    {
        public TeighaDwgConfiguration(TeighaDwgSettings options)
        {
            // Settings are required because the Settings override returns this object as-is, so a
            // null would only surface later in callers.
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            this.TeighaDwgSettings = options;

        }

        public TeighaDwgSettings TeighaDwgSettings { get; set; }

        public static Tuple<TeighaDwgCapability, FileTypeDefinitionGroup> GetModuleCapabilities()
        {
            TeighaDwgCapability capability = new TeighaDwgCapability();

            FileTypeDefinitionGroup inputFileTypes = new FileTypeDefinitionGroup("DWG Files");
            capability.InputFileTypes.Add(inputFileTypes);
            inputFileTypes.Items.Add(new FileTypeDefinition("dwg", "Autodesk AutoCAD Drawing Database File"));
            inputFileTypes.Items.Add(new FileTypeDefinition("dxf", "Drawing Exchange Format File"));
            inputFileTypes.Items.Add(new FileTypeDefinition("dwf", "Design Web Format File"));

            FileTypeDefinitionGroup outputFileTypes = new FileTypeDefinitionGroup();
            capability.OutputFileTypes.Add(outputFileTypes);
            outputFileTypes.Items.Add(new FileTypeDefinition("pdf", "Portable Document Format"));

            capability.PageMediaSizeNames = Publisher.Renditions.RenditionUtil.GetPaperSizesNames(null);
            capability.PenStyleNames = Publisher.Renditions.RenditionUtil.GetPenStilesNames(null);

            // The input group is returned beside the capability so a caller can feed it to
            // ApplicationFileExtensions, which would yield "dwg", "dxf", "dwf" in that order.
            return new Tuple<TeighaDwgCapability, FileTypeDefinitionGroup>(capability, inputFileTypes);
        }

        public static IEnumerable<string> ApplicationFileExtensions(FileTypeDefinitionGroup group)
        {
            // Deferred LINQ projection, so the group's items are read only when the result is
            // enumerated, not when this method returns.
            return group.Items.Select(fType => fType.Extension);
        }

        #region IModuleConfiguration Members

        /// <summary>
        /// Any settings object accepted by the constructor counts as valid, since no field is
        /// checked here.
        /// </summary>
        public override bool Valid
        {
            get
            {
                return true;
            }
        }

        public override string ValidationMessage
        {
            get
            {
                return string.Empty;
            }
        }

        public override string LicensingProductCode
        {
            get
            {
                return LicenseCodes.PublisherRenderNativeApp;
            }
        }


        public override ModuleSettings Settings
        {
            get { return this.TeighaDwgSettings; }
        }

        #endregion
    }
}
