/*
 * Defines the payload that is pushed to clients. A DataPackage can carry any mix of task progress,
 * diagnostics, an alert, a cache-reset flag and package details, together with its list of
 * recipients. Audience converts recipients to and from EnterpriseUser, copying only BCID and the
 * account name.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.Alerts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;


namespace FenveTor.EnterpriseService.Contracts.DataContracts.SignalR
{
    [Serializable]
    public class DataPackage
    {
        /// <summary>
        /// The value -1 marks the package IDs and state as unset, so 0 stays a real value.
        /// </summary>
        public DataPackage()
        {
            ExportPackageID = -1;
            ImportPackageID = -1;
            PackageState = -1;
        }
        public TaskProgressCompact Task { get; set; }

        public DiagnosticsInfo Diag { get; set; }

        public Alert Alert { get; set; }

        public bool ResetCache { get; set; }

        /// <summary>
        /// Recipients, as light Audience records; use ConvertToUsers to turn them into
        /// EnterpriseUser objects.
        /// </summary>
        public List<Audience> To { get; set; }

        public int ExportPackageID { get; set; }

        public int ImportPackageID { get; set; }

        public string RepositoryName { get; set; }

        public int PackageState { get; set; }
    }

    [Serializable]
    public class Audience
    {
        public int BCID { get; set; }

        public string Account { get; set; }


        /// <summary>
        /// Null input gives null and an empty list gives an empty list. Each element is read
        /// directly, so the list must hold no null entries. Output order matches input order.
        /// </summary>
        public static List<EnterpriseUser> ConvertToUsers(List<Audience> audiences)
        {
            if (null == audiences)
                return null;

            var list = new List<EnterpriseUser>();
            foreach (Audience audience in audiences)
            {
                list.Add(new EnterpriseUser
                             {
                                 BCID = audience.BCID,
                                 DefaultAccountName = audience.Account
                             });
            }

            return list;
        }

        /// <summary>
        /// The inverse of ConvertToUsers, with the same rules for null input, order and element
        /// access; fields other than BCID and the account name are dropped.
        /// </summary>
        public static List<Audience> ConvertToAudiences(List<EnterpriseUser> users)
        {
            if (null == users)
            {
                return null;
            }

            var list = new List<Audience>();
            foreach (EnterpriseUser user in users)
            {
                list.Add(new Audience
                {
                    BCID = user.BCID,
                    Account = user.DefaultAccountName
                });
            }
            return list;

        }
    }
}
