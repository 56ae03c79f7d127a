/*
 * A list of LayerTranslationData entries whose only addition is a constant file name used for
 * serialising it.
 */
using System.Collections.Generic;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation
{
    public class LayerTranslationsList : List<LayerTranslationData>
    {
        public const string FileNameToSerialize = "LayerTranslationConfiguration.xml";
    }
}
