/*
 * Reports the result of a layer translation import as a single success flag.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation
{
    [Serializable]
    public class LayerTranslationsImportOutput
    {
        public bool Succeeded {
            get;
            set;
        }
    }
}
