/*
 * Groups one layer translation table with its list of rules; neither property is initialised, so
 * both start null.
 */
using System;
using System.Collections.Generic;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation
{
    [Serializable]
    public class LayerTranslationData
    {
        public LayerTranslationTable Table {
            get;
            set;
        }
        public List<LayerTranslationRule> Rules {
            get;
            set;
        }
    }
}
