/*
 * Carries the parameters and outcome of a data-package finalize task. The input adds a job name,
 * source and target DMS specifications, a source package ID and a manifest flag to the shared task
 * input fields. The output holds that same input together with an alert ID and a success flag.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    [Serializable]
    public class FinalizeDataPackagesTaskInput : TaskInputBase
    {
        public string JobName { get; set; }
        public DmsSpecification SourceDms { get; set; }
        public DmsSpecification TargetDms { get; set; }
        public int SourcePackageID { get; set; }
        public bool UseExcelManifest { get; set; }
    }

    [Serializable]
    public class FinalizeDataPackagesTaskOutput
    {
        public FinalizeDataPackagesTaskInput Input { get; set; }
        public int AlertID { get; set; }
        public bool Succeeded { get; set; }
    }

}
