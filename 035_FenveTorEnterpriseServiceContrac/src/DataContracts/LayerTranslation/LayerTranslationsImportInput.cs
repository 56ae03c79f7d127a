/*
 * Carries the input of a layer translation import task: the list to import and the
 * ReplaceExistingWithSameName flag, on top of the TaskInputBase members.
 */
using System;

using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation
{
    [Serializable]
    public class LayerTranslationsImportInput : TaskInputBase
    {
        public LayerTranslationsList List {
            get;
            set;
        }
        public bool ReplaceExistingWithSameName {
            get;
            set;
        }
    }
}
