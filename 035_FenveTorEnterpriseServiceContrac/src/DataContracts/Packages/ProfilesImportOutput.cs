/*
 * Result flag reporting whether a package profiles import succeeded.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages {
    [Serializable]
    public class ProfilesImportOutput
    {
        public bool Succeeded { get; set; }
    }
}
