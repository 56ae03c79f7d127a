/*
 * Describes how one input extension is converted: the target format, the output extension and the
 * full Inventor option set. Both constructors and the [OnDeserializing] callback end in one
 * initializer that picks Pdf with ".pdf" and a new InventorRenderOptions, so every instance owns
 * its own options object.
 */
using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Common;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Inventor
{
    /// <summary>
    ///     Classe InventorFileTypeConversion
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Namespace.Name)]
    public sealed class InventorFileTypeConversion
    {
        public InventorFileTypeConversion()
        {
            OnDeserializing();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the defaults are in place before the
        /// extension is stored. InputFileExtension is the one member the initializer skips, so
        /// without this overload or a payload value it stays null.
        /// </summary>
        public InventorFileTypeConversion(string inputFileExtension)
            : this()
        {
            InputFileExtension = inputFileExtension;
        }

        /// <summary>
        ///     InputFileExtension
        /// </summary>
        [DataMember]
        public string InputFileExtension { get; set; }

        /// <remarks />
        [DataMember]
        public InventorConversionFormat RenderFormat { get; set; }

        /// <remarks />
        [DataMember]
        public string OutputFileExtension { get; set; }

        /// <remarks />
        [DataMember]
        public InventorRenderOptions Options { get; set; }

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
            RenderFormat = InventorConversionFormat.Pdf;
            OutputFileExtension = ".pdf";
            Options = new InventorRenderOptions();
        }
    }
}
