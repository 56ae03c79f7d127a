/*
 * Stores an import profile's field mappings in the QualeRexProfileMapping table, rows keyed by
 * profile and target field. Every method takes the caller's scope, so reading, clearing and
 * replacing a profile's mappings can join a larger unit of work; replacing is a delete followed by
 * fresh inserts.
 */
namespace FenveTor.EnterpriseService.Data.Packages
{
    using System;
    using System.Collections.Generic;
    using FenveTor.EnterpriseService.Contracts.DataContracts;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
    using FenveTor.EnterpriseService.Data.Abstract;
    using FenveTor.EnterpriseService.Data.Supports;
    using FenveTor.Logging;
    using Polly;

    /// <summary>
    /// Import profile mapping
    /// </summary>
    public abstract class DbImportProfileMappingDao : DbGenericDao<ImportProfileMapping>
    {
        #region Policies

        /// <summary>
        /// Retry policy
        /// </summary>
        protected override ISyncPolicy RetryPolicy
        {
            get { return SqlPolicyBuilder.Default.TransientErrorsPolicy; }
        }

        #endregion Policies

        #region Ctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="facade">dao facade</param>
        protected DbImportProfileMappingDao(DaoFacade facade) : base(facade, "QualeRexProfileMapping")
        {
            this.TheTable.AddColumn("ProfileID", "ProfileID", false, true, false);
            this.TheTable.AddColumn("TargetField", "TargetField", false, true, false);
            this.TheTable.AddColumn("SourceType", "SourceType", false, false, false);
            this.TheTable.AddColumn("Source", "Source", false, false, false);
            this.TheTable.AddColumn("ValidatePropertyYN", "ValidatePropertyYN", false, false, false);
        }

        #endregion Ctor

        /// <summary>
        /// Get mappings for profile
        /// </summary>
        /// <param name="scope">query scope</param>
        /// <param name="profileID">profile ID</param>
        /// <returns>mapping links</returns>
        public List<ImportProfileMapping> GetMappingsForProfileCore(DbQueryScope scope, int profileID)
        {
            var tc = 0;

            // Page 0 with int.MaxValue as the size returns all of the profile's mappings in one
            // page, sorted on TargetField; the total count is discarded.
            return this.SelectCore(scope, 0, int.MaxValue, out tc,
                new List<SortDefinition>() { new SortDefinition("TargetField", true) }, new PropertyFilter("ProfileID", profileID, OperatorKind.Equal));
        }

        /// <summary>
        /// Delete mappings for profile
        /// </summary>
        /// <param name="scope">query scope</param>
        /// <param name="profileID">profile ID</param>
        public void DeleteMappingsForProfileCore(DbQueryScope scope, int profileID)
        {
            this.DeleteCore(scope, new PropertyFilter("ProfileID", profileID, OperatorKind.Equal));
        }

        /// <summary>
        /// Replace all mappings for a given profile
        /// </summary>
        /// <param name="scope">query scope</param>
        /// <param name="profileID">profile</param>
        /// <param name="mappings">mapping</param>
        public void ReplaceAllForProfileCore(DbQueryScope scope, int profileID, List<ImportProfileMapping> mappings)
        {
            // Existing mappings are always removed first, so a null or empty list leaves the
            // profile with none.
            this.DeleteMappingsForProfileCore(scope, profileID);

            if (mappings == null)
                return;

            foreach (var p in mappings)
            {
                // The profile ID on each mapping is overwritten, so any value the caller set is
                // ignored and the caller's objects are changed.
                p.ProfileID = profileID;
                // Package-sourced mappings have Source blanked before insert, whatever the caller
                // supplied.
                if (p.SourceType == ImportMappingType.Package)
                {
                    p.Source = String.Empty;
                }
                this.InsertCore(scope, p);
            }
        }
    }
}
