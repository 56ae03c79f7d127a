/*
 * Collects one InventorFileTypeConversion for each of five input extensions: idw, dwg, iam, ipn
 * and ipt. The constructor and the [OnDeserializing] callback share an initializer that builds all
 * five. Each gets its own PDF defaults and its own InventorRenderOptions, so no two file types
 * share an option object.
 */
using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Common;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Inventor
{
    /// <summary>
    ///     Classe InventorSettings
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Namespace.Name)]
    [RenderingModule(RenderingEngineKind.Inventor)]
    public sealed class InventorSettings : RenderingModuleSettings
    {
        public InventorSettings()
        {
            OnDeserializing();
        }

        /// <summary>
        ///     InventorSettingsIDW
        /// </summary>
        [DataMember]
        public InventorFileTypeConversion InventorSettingsIDW { get; set; }

        /// <remarks />
        [DataMember]
        public InventorFileTypeConversion InventorSettingsDWG { get; set; }

        /// <remarks />
        [DataMember]
        public InventorFileTypeConversion InventorSettingsIPT { get; set; }

        /// <remarks />
        [DataMember]
        public InventorFileTypeConversion InventorSettingsIAM { get; set; }

        /// <remarks />
        [DataMember]
        public InventorFileTypeConversion InventorSettingsIPN { get; set; }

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
            // Extensions are passed without a leading dot, while each conversion's default
            // OutputFileExtension is ".pdf" with one; code comparing the two must allow for that.
            // The order of these assignments differs from the property order and changes nothing,
            // since each one is independent.
            InventorSettingsIDW = new InventorFileTypeConversion("idw");
            InventorSettingsDWG = new InventorFileTypeConversion("dwg");
            InventorSettingsIAM = new InventorFileTypeConversion("iam");
            InventorSettingsIPN = new InventorFileTypeConversion("ipn");
            InventorSettingsIPT = new InventorFileTypeConversion("ipt");
        }
    }
}
