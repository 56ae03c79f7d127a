/*
 * Describes a rendering module that turns DGN drawings into PDF files and carries its settings.
 * The static members build the module's capability description, and ApplicationFileExtensions
 * reads extensions from the input group that GetModuleCapabilities returns. Instances wrap a
 * TeighaSettings object and expose it through the base-class Settings property.
 */
using System;
using System.Linq;

using FenveTor.Publisher.Configurations;
using FenveTor.Publisher.Renditions;

using BE_DC  = FenveTor.EnterpriseService.Contracts.DataContracts;
using BE_DCL = FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
using BE_DCP = FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using BE_DCR = FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;


namespace FenveTor.Renditions.Teigha
{
    internal sealed class TeighaConfiguration : ModuleConfigurationBase
    {
        public TeighaConfiguration(BE_DCR.Teigha.TeighaSettings options)
        {
            // Rejecting null here means Settings starts out non-null after construction.
            if (options == null) throw new ArgumentNullException(nameof(options));

            TeighaSettings = options;
        }

        public BE_DCR.Teigha.TeighaSettings TeighaSettings { get; set; }

        #region ModuleConfigurationBase Members
        /// <summary>
        /// Builds a new capability object on each call. The input group is also returned on its own
        /// so callers can pass it to ApplicationFileExtensions without searching InputFileTypes.
        /// </summary>
        public static System.Tuple<BE_DCR.Teigha.TeighaCapability, BE_DCR.FileTypeDefinitionGroup> GetModuleCapabilities()
        {
            BE_DCR.Teigha.TeighaCapability capability = new BE_DCR.Teigha.TeighaCapability();

            BE_DCR.FileTypeDefinitionGroup inputs = new BE_DCR.FileTypeDefinitionGroup("DGN Files");
            capability.InputFileTypes.Add(inputs);
            inputs.Items.Add(new BE_DCR.FileTypeDefinition("dgn", "MicroStation DGN File"));

            BE_DCR.FileTypeDefinitionGroup outputs = new BE_DCR.FileTypeDefinitionGroup();
            capability.OutputFileTypes.Add(outputs);
            outputs.Items.Add(new BE_DCR.FileTypeDefinition("pdf", "Portable Document Format"));

            capability.PageMediaSizeNames = RenditionUtil.GetPaperSizesNames(null);

            return new System.Tuple<BE_DCR.Teigha.TeighaCapability, BE_DCR.FileTypeDefinitionGroup>(capability, inputs);
        }

        public static System.Collections.Generic.IEnumerable<string> ApplicationFileExtensions(BE_DCR.FileTypeDefinitionGroup group)
        {
            // The projection is lazy and runs only when enumerated. For the group from
            // GetModuleCapabilities it yields the single value "dgn".
            return group.Items.Select<BE_DCR.FileTypeDefinition, string>(fType => fType.Extension);
        }
        #endregion

        #region IModuleConfiguration Theme

        /// <summary>
        /// The configuration is always reported valid, so ValidationMessage stays empty.
        /// </summary>
        public override bool Valid => true;
        public override string ValidationMessage => string.Empty;
        public override string LicensingProductCode => BE_DCL.LicenseCodes.PublisherRenderNativeApp;

        /// <summary>
        /// Returns whatever object TeighaSettings currently holds, so assigning that property also
        /// changes what Settings returns.
        /// </summary>
        public override BE_DCP.ModuleSettings Settings => TeighaSettings;
        #endregion
    }

}
