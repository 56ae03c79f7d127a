/*
 * Persists the references between documents of an import package in BCPackageReferenceRow, each
 * row linking a source document and revision to a target document and revision under one
 * PackageID. The read methods go through the base Select with caller sorts and filter items,
 * always narrowed to one package. The Core delete and insert methods take the caller's scope; the
 * package dao calls them, removing all of a package's references and inserting the new set in one
 * scope.
 */
namespace FenveTor.EnterpriseService.Data.Packages
{
    using System.Collections.Generic;
    using System.Linq;
    using FenveTor.EnterpriseService.Contracts.DataContracts;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
    using FenveTor.EnterpriseService.Data.Abstract;
    using FenveTor.EnterpriseService.Data.Supports;
    using FenveTor.Logging;
    using Polly;

    /// <summary>
    /// Package reference row dao
    /// </summary>
    public abstract class DbPackageReferenceRowDao : DbGenericDao<ImportPackageReferenceRow>
    {
        #region Policies

        /// <summary>
        /// Retry policy
        /// </summary>
        protected override ISyncPolicy RetryPolicy
        {
            // Transient SQL errors are retried through the same shared policy the other package
            // daos use.
            get { return SqlPolicyBuilder.Default.TransientErrorsPolicy; }
        }

        #endregion Policies

        #region Ctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="facade">dao facade</param>
        protected DbPackageReferenceRowDao(DaoFacade facade) : base(facade, "BCPackageReferenceRow")
        {
            this.TheTable.AddColumn("ID", "ID", true, true, false);
            this.TheTable.AddColumn("PackageID", "PackageID", false, false, false);
            this.TheTable.AddColumn("SourceDocumentNumber", "SourceDocumentNumber", false, false, false);
            this.TheTable.AddColumn("TargetDocumentNumber", "TargetDocumentNumber", false, false, false);
            this.TheTable.AddColumn("SourceRevisionNumber", "SourceRevisionNumber", false, false, false);
            this.TheTable.AddColumn("TargetRevisionNumber", "TargetRevisionNumber", false, false, false);
            this.TheTable.AddColumn("ReferenceName", "ReferenceName", false, false, false);
            this.TheTable.AddColumn("ReferenceType", "ReferenceType", false, false, false);
        }

        #endregion Ctor

        /// <summary>
        /// Get package references
        /// </summary>
        /// <param name="packageID">package ID</param>
        /// <param name="sorts">sorts</param> 
        /// <param name="filters">filters</param>
        /// <returns>matching references</returns>
        public List<ImportPackageReferenceRow> GetAllImportPackageReferences(int packageID, List<SortDefinition> sorts = null, List<PropertyFilterItem> filters = null)
        {
            var pageIndex = 0;
            // Page 0 with int.MaxValue as the size returns every matching reference in a single
            // page; the total count is discarded.
            var pageSize = int.MaxValue;
            var totalCount = 0;

            // The caller's filter items are wrapped in a new PropertyFilter and the package
            // condition is added alongside them, so the caller cannot widen the result beyond this
            // package.
            var filter = new PropertyFilter(filters);

            // filter 
            //
            filter.AddFilter("PackageID", packageID, OperatorKind.Equal);
            
            // Sorts are passed through as given, null included.
            return this.Select(pageIndex, pageSize, out totalCount, sorts, filter);
        }

        /// <summary>
        /// Get references for an already selected row
        /// </summary>
        /// <param name="packageID">package ID</param>
        /// <param name="docNumber">document number</param>
        /// <param name="revisionNumber">revision number</param>
        /// <param name="incomming">incomming references</param>
        /// <param name="sorts">sorts</param> 
        /// <param name="filters">filters</param>
        /// <returns>matching references</returns>
        public List<ImportPackageReferenceRow> GetImportPackageReferencesForRow(int packageID, string docNumber, string revisionNumber, bool incomming, 
            List<SortDefinition> sorts = null, List<PropertyFilterItem> filters = null)
        {
            var pageIndex = 0;
            var pageSize = int.MaxValue;
            var totalCount = 0;

            var filter = new PropertyFilter(filters);

            // filter 
            //
            filter.AddFilter("PackageID", packageID, OperatorKind.Equal);
            
            // Incoming means references that point at this row: docNumber "D-1" and revisionNumber
            // "B" with incomming true match rows whose TargetDocumentNumber is "D-1" and
            // TargetRevisionNumber is "B".
            if (incomming)
            {
                filter.AddFilter("TargetDocumentNumber", docNumber, OperatorKind.Equal);
                filter.AddFilter("TargetRevisionNumber", revisionNumber, OperatorKind.Equal);
            }
            else
            {
                // Outgoing references are those where this document and revision are the source.
                filter.AddFilter("SourceDocumentNumber", docNumber, OperatorKind.Equal);
                filter.AddFilter("SourceRevisionNumber", revisionNumber, OperatorKind.Equal);
            }

            // Both the document number and the revision number must match; a matching number with
            // another revision is not returned.
            return this.Select(pageIndex, pageSize, out totalCount, sorts, filter);
        }

        /// <summary>
        /// Delete import package references for a given package ID
        /// </summary>
        /// <param name="scope">query scope</param>
        /// <param name="packageID">package ID</param>
        public void DeleteRowsForPackageCore(DbQueryScope scope, int packageID)
        {
            // Removes every reference row of the package within the caller's scope.
            this.DeleteCore(scope, new PropertyFilter("PackageID", packageID, OperatorKind.Equal));
        }

        /// <summary>
        /// Insert package references for an already selected package
        /// </summary>
        /// <param name="scope">query scope</param>
        /// <param name="packageID">package ID</param>
        /// <param name="references">matching revisions</param>
        public void InsertRowsForPackageCore(DbQueryScope scope, int packageID, List<ImportPackageReferenceRow> references)
        {
            // references must not be null, since foreach would throw; an empty list inserts
            // nothing, and rows are inserted one at a time.
            foreach (var packageRef in references)
            {
                // PackageID is overwritten on each row, so any value the caller set is ignored and
                // the caller's objects are changed.
                packageRef.PackageID = packageID;
                this.InsertCore(scope, packageRef);
            }
        }
    }
}
