// Stand-in for the vault server's COM objects (no COM here): the user roles of an in-memory vault and the privileges they grant.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal sealed partial class VaultStore
    {
        private readonly Dictionary<string, HashSet<string>> _rolePrivileges = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Takes privileges from a role (all of them with removeAll) and gives others to it; a role is
        /// made on its first change.
        /// </summary>
        public void SetRolePrivileges(string role, IEnumerable<string> remove, bool removeAll, IEnumerable<string> add)
        {
            lock (_rolePrivileges)
            {
                HashSet<string> privileges;
                if (!_rolePrivileges.TryGetValue(role, out privileges))
                {
                    privileges = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    _rolePrivileges.Add(role, privileges);
                }
                if (removeAll) privileges.Clear();
                privileges.ExceptWith(remove);
                privileges.UnionWith(add);
            }
        }

        /// <summary>
        /// True when a role of the user holds the privilege. The stand-in keeps no role assignments:
        /// the roles of a user are the role named like the user ("DOMAIN\name") and the role named
        /// like its login name.
        /// </summary>
        public bool UserHasPrivilege(string userName, string privilege)
        {
            string name = userName ?? string.Empty;
            string login = name.Substring(name.LastIndexOf('\\') + 1);
            lock (_rolePrivileges)
            {
                return new[] { name, login }.Any(role => _rolePrivileges.TryGetValue(role, out var privileges) && privileges.Contains(privilege));
            }
        }
    }

    public partial class AMDocumentRepositoryClass
    {
        /// <summary>
        /// Whether the user holds the privilege (by name, or any of a list of names) on the
        /// enclosure, which must be an object of the vault.
        /// </summary>
        public bool HasPrivilege(string userName, ref object enclosureIDObj, ref object privilegeIDObj, ref object privilegeNameObj, ref object privilegeNameListObj, int p6)
        {
            string enclosure = Convert.ToString(enclosureIDObj);
            if (!string.IsNullOrEmpty(enclosure) && Store.Find(enclosure) == null)
            {
                throw VaultStore.NotFound(enclosure);
            }
            var names = privilegeNameListObj is Array list ? list.Cast<object>() : new[] { privilegeNameObj ?? privilegeIDObj };
            return names.Select(Convert.ToString).Any(privilege => Store.UserHasPrivilege(userName, privilege));
        }
    }

    internal partial class VaultDocument
    {
        /// <summary>
        /// The session that last handed the document out (GetFSObject): the stand-in shares one
        /// object per document among sessions, so the rights are those of that session's user.
        /// </summary>
        internal AMDocumentRepositoryClass Session;

        /// <summary>
        /// Whether a role of the session's user (else the process's user) holds the privilege; the
        /// rights to view and edit content and redlines come from _DOCUMENT_VIEWCONTENT,
        /// _DOCUMENT_EDIT, _DOCUMENT_VIEWREDLINES and _DOCUMENT_EDITREDLINESOUTSIDEWF (the stand-in's
        /// documents are in no workflow), the right to edit rendition redlines from
        /// _DOCUMENT_EDITRENDITIONREDLINES.
        /// </summary>
        private bool UserHasPrivilege(string privilege)
        {
            return _store.UserHasPrivilege(Session != null ? Session.User : System.Environment.UserName, privilege);
        }
    }

    internal partial class VaultEnvironment
    {
        public void SetUserRolePrivileges(ref object roleNameOrIDAsObject, ref object privilegeNamesToDeleteAsObject, ref object privilegeNamesToAddAsObject, int flags)
        {
            // Flag 1 (ROLE_PRIVILEGES_DELETE_ALL) takes every privilege of the role before the additions.
            _store.SetRolePrivileges(Convert.ToString(roleNameOrIDAsObject), names(privilegeNamesToDeleteAsObject), (flags & 1) != 0, names(privilegeNamesToAddAsObject));
        }

        private static IEnumerable<string> names(object value)
        {
            return value is Array array ? array.Cast<object>().Select(Convert.ToString) : Enumerable.Empty<string>();
        }
    }
}
