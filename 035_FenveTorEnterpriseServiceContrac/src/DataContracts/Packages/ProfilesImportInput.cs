/*
 * Task input carrying the profiles to import and whether existing profiles with the same name get
 * replaced.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages {
    [Serializable]
    public class ProfilesImportInput : TaskInputBase
    {
        public ProfilesList ProfilesList { get; set; }
        public bool ReplaceExistingProfilesWithSameName { get; set; }
    }
}
