/*
 * Task input listing the package profiles to export and where they go; its finished status names
 * ExportPath.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    [Serializable]
    public class ProfilesExportInput : TaskInputBase
    {
        public List<string> ProfileNames { get; set; }
        public string ExportPath { get; set; }
        public override string GetFinishedStatus()
        {
            // A null ExportPath leaves the message ending right after the colon.
            return $"Package profiles exported to: {ExportPath}";
        }
    }
}
