/*
 * Result flag reporting whether a package profiles export succeeded.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages {
    [Serializable]
    public class ProfilesExportOutput
    {
        public bool Succeeded { get; set; }
	}
}
