/*
 * Grants extended item permissions on the current ExplorerContext for the span of a using block,
 * and Dispose clears them afterwards. Each read of a static property makes a new scope and grants
 * a fixed permission set right away, so the result must be disposed. WithPermission first checks
 * that the user holds the requested global permission, or is a hosted system account or a local
 * Windows administrator, and throws UnauthorizedAccessException otherwise. List permissions are
 * granted only when the user also holds ConfigureRepository.
 */
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using System;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Web;
using static FenveTor.EnterpriseService.Common.Supports.Nebula;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.Logging;
using SysExplorerServer = FenveTor.ExplorerServer.Properties.ExplorerServer;

namespace FenveTor.ExplorerServer.Security
{
    /// <summary>
    /// Keeps no state of its own. Grants go straight onto the context, and disposal calls the
    /// context's clear method instead of removing only what this scope added.
    /// </summary>
    internal class WithGlobalPermission : IDisposable
    {
        internal WithGlobalPermission()
        {
        }

        internal void AddPermission(ItemPermission permission)
        {
            // Takes effect at once on ExplorerContext.Current, not when a block is entered.
            ExplorerContext.Current.GrantExtendedPermissionsOnCurrentContext(permission);
        }

        internal static WithGlobalPermission ListDocument
        {
            get
            {
                WithGlobalPermission permission = new WithGlobalPermission();
                permission.AddPermission(ItemPermission.ListDocument);
                return permission;
            }
        }

        internal static WithGlobalPermission ListObjectTag
        {
            get
            {
                WithGlobalPermission permission = new WithGlobalPermission();
                permission.AddPermission(ItemPermission.ListObjectTag);
                return permission;
            }
        }

        internal static WithGlobalPermission ListProject
        {
            get
            {
                WithGlobalPermission permission = new WithGlobalPermission();
                permission.AddPermission(ItemPermission.ListProject);
                return permission;
            }
        }

        /// <summary>
        /// Combines the three list permissions that the single-permission properties above grant
        /// one at a time.
        /// </summary>
        internal static WithGlobalPermission ListAny
        {
            get
            {
                WithGlobalPermission permission = new WithGlobalPermission();
                permission.AddPermission(ItemPermission.ListDocument);
                permission.AddPermission(ItemPermission.ListObjectTag);
                permission.AddPermission(ItemPermission.ListProject);
                return permission;
            }
        }

        /// <summary>
        /// Document listing plus access to versions, revisions, renditions and notes.
        /// </summary>
        internal static WithGlobalPermission AccessContent
        {
            get
            {
                WithGlobalPermission permission = new WithGlobalPermission();
                permission.AddPermission(ItemPermission.ListDocument);
                permission.AddPermission(ItemPermission.AcessVersion);
                permission.AddPermission(ItemPermission.AccessRevision);
                permission.AddPermission(ItemPermission.AccessRendition);
                permission.AddPermission(ItemPermission.AccessNotes);
                return permission;
            }
        }

        internal static WithGlobalPermission WithConfigureRepositoryPermission
        {
            // Unlike the properties above, this one goes through the permission check in
            // WithPermission.
            get { return WithGlobalPermission.WithPermission(ItemPermission.ConfigureRepository); }
        }

        internal static WithGlobalPermission WithDocumentControlPermission
        {
            get { return WithGlobalPermission.WithPermission(ItemPermission.DocumentControl); }
        }

        internal static WithGlobalPermission WithPermission(ItemPermission permission)
        {
            WithGlobalPermission perm = new WithGlobalPermission();

            // Both flags are read before any fallback, so the fallbacks can only turn them on.
            bool hasConfigureRepository = ExplorerContext.Current.HasGlobalPermission(ItemPermission.ConfigureRepository);
            bool hasTargetPermission = ExplorerContext.Current.HasGlobalPermission(permission);

            if (!hasTargetPermission)
            {
                // Hosted mode trusts the system account; otherwise the Windows logon identity is
                // checked.
                if (Custom.IsHosted)
                {
                    // Nebula system account always app configuration
                    if (Custom.IsSystemAccount(ExplorerContext.Current.User.Name))
                    {
                        // Setting both flags also earns the list permissions granted below.
                        hasTargetPermission = true;
                        hasConfigureRepository = true;
                    }
                }
                else
                {
                    // Windows Authenticatian, allow local administrators
                    try
                    {
                        // The null checks cover code running outside an HTTP request. An exception
                        // while checking the role is swallowed, which leaves the user treated as
                        // not an administrator.
                        if (HttpContext.Current != null
                            && HttpContext.Current.Request != null
                            && new WindowsPrincipal(HttpContext.Current.Request.LogonUserIdentity)
                                .IsInRole(WindowsBuiltInRole.Administrator))
                        {
                            hasTargetPermission = true;
                            hasConfigureRepository = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // For example, a user with DocumentControl but without ConfigureRepository passes the
            // check but gets a scope with no grants.
            if (hasConfigureRepository && hasTargetPermission)
            {
                perm.AddPermission(ItemPermission.ListDocument);
                perm.AddPermission(ItemPermission.ListObjectTag);
                perm.AddPermission(ItemPermission.ListProject);
            }

            if (!hasTargetPermission)
            {
                // Only hosted mode logs the user's ID, global permissions and groups before the
                // exception.
                if (Custom.IsHosted)
                {
                    var infoMessage = new StringBuilder();
                    infoMessage.AppendLine(string.Format("Permission '{0}' not granted to User ID: {1} ", 
                        permission, 
                        ExplorerContext.Current.User.BCID
                        )
                    );

                    infoMessage.AppendLine("GlobalPermissions for this user: " + string.Join(";",
                        ExplorerContext.Current.GlobalPermissions.Select(p => p.ToString()))  + " "
                    );

                    infoMessage.AppendLine("Groups for this user: " + string.Join(";",
                        ExplorerContext.Current.Groups.Select(p => p.Name)) + " "
                    );

                    LogFacade.WriteWarning(infoMessage.ToString(), LogCategory.Security);
                }

                // Nothing has been granted on this path, so no scope needs disposing when this
                // throws.
                throw new UnauthorizedAccessException(String.Format(SysExplorerServer.MSG_GlobalPermisionRequired, permission));
            }

            return perm;
        }

        public void Dispose()
        {
            // Runs at the end of the using block, including when the block throws.
            ExplorerContext.Current.ClearExtendedPermissionsOnCurrentContext();
        }
    }
}
