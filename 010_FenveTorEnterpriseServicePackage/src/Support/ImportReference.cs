/*
 * Links a source revision to a target revision for one reference row; ImportRevision.SetImported
 * on the source marks it imported, after which neither revision counts it as pending.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;

namespace FenveTor.EnterpriseService.Packages.Support
{
    public class ImportReference
    {
        public ImportReference(ImportPackageReferenceRow reference, ImportRevision sourceRevision, ImportRevision targetRevision)
        {
            IsImported = false;
            Reference = reference;
            SourceRevision = sourceRevision;
            TargetRevision = targetRevision;
        }

        public void SetImported()
        {
            IsImported = true;
        }

        public bool IsImported { get; private set; }

        public ImportPackageReferenceRow Reference { get; private set; }

        public ImportRevision SourceRevision { get; private set; }

        public ImportRevision TargetRevision { get; private set; }
    }
}
