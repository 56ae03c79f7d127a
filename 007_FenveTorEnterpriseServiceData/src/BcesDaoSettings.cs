/*
 * Holds the SQL text used to page through audit-trail rows and decides whether a stored,
 * user-edited version or the built-in one is used. The constructor picks one of two built-in
 * queries depending on Nebula.Custom.IsHosted. Custom reads the stored configuration, seeding it
 * with the built-in settings on first use, and falls back to a fresh built-in instance unless
 * UseCustomQuery is set.
 */
using System;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Common.Supports;

namespace FenveTor.EnterpriseService.Data
{
    [Serializable]
    public class BcesDaoSettings
    {
        public BcesDaoSettings()
        {
            // {0} is the WHERE condition and {1} the sort expression. @PageIndex is a row offset,
            // not a page number, so PageIndex 20 with PageSize 10 returns rows 21 to 30.
            AuditTrailQuery = "WITH BCAuditTrailRN AS " +
                              " (SELECT ROW_NUMBER() OVER(ORDER BY {1}) AS RowNum, " +
                              " BCAuditTrail.ID, BCAuditTrail.ActionName, BCAuditTrail.RepositoryName, BCAuditTrail.Context," +
                              " BCAuditTrail.UserName, BCAuditTrail.UserFullName, BCAuditTrail.ActionArg1 " +
                              " ,BCAuditTrail.ActionArg2, BCAuditTrail.ActionArg3, BCAuditTrail.ActionDate, BCAuditTrail.ObjectID, BCAuditTrail.ObjectName," +
                              " BCAuditTrail.ObjectPath, BCAuditTrail.ObjectRevision " +
                              " FROM [BCAuditTrail]" +
                              " WHERE {0})" +
                              " SELECT * FROM BCAuditTrailRN WHERE RowNum BETWEEN @PageIndex+1 AND (@PageIndex + @PageSize)";

            UseCustomQuery = false;

            if (Nebula.Custom.IsHosted)
            {
                // This form pages the IDs with OFFSET/FETCH, then reads the full rows for those
                // IDs and sorts again by {1}, since IN does not keep the inner order.
                AuditTrailQuery =   "WITH BCAuditTrailRN AS " +
                                    " (SELECT ID FROM BCAuditTrail" +
                                    " WHERE {0}" +
                                    " ORDER BY {1}" +
                                    " OFFSET @PageIndex ROWS" +
                                    " FETCH NEXT @PageSize ROWS ONLY)" +
                                    " SELECT ID, ActionName, RepositoryName, Context," +
                                    " UserName, UserFullName, ActionArg1, ActionArg2, ActionArg3, ActionDate, ObjectID, ObjectName," +
                                    " ObjectPath, ObjectRevision" +
                                    " FROM BCAuditTrail" +
                                    " WHERE ID IN(SELECT ID FROM BCAuditTrailRN)" +
                                    " ORDER BY {1}";
            }
        }

        /// <summary>
        /// Each access builds a new instance, so a caller may change it without affecting others.
        /// </summary>
        public static BcesDaoSettings Default => new BcesDaoSettings();

        public static BcesDaoSettings Custom
        {
            get
            {
                // The seeded settings have UseCustomQuery false, so the first call still returns a
                // built-in query.
                if (!AppConfigManager.HasConfiguration<BcesDaoSettings>())
                {
                    AppConfigManager.SetConfiguration(Default);
                }

                var data = AppConfigManager.GetConfigurationOrDefault<BcesDaoSettings>();

                // revert to the default since the user didnt' select to use the custom data
                if (!data.UseCustomQuery)
                {
                    return Default;
                }

                return data;
            }
        }

        public string AuditTrailQuery { get; set; }

        public bool UseCustomQuery { get; set; }
    }
}
