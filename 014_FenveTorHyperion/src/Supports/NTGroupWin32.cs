namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Security.Principal;
    using System.Text;

    /// <summary>
    /// Looks Windows accounts up by name through the Win32 account database (LookupAccountName).
    /// </summary>
    public static class NTGroupWin32
    {
        /// <summary>A Windows account as the lookup found it.</summary>
        public class Win32SIDInfo
        {
            /// <summary>DOMAIN\name as Windows spells it.</summary>
            public string Name { get; set; }
            public string Sid { get; set; }
            /// <summary>True for a group, an alias (local group) or a well-known group.</summary>
            public bool IsGroup { get; set; }
        }

        private enum SID_NAME_USE
        {
            SidTypeUser = 1,
            SidTypeGroup,
            SidTypeDomain,
            SidTypeAlias,
            SidTypeWellKnownGroup,
            SidTypeDeletedAccount,
            SidTypeInvalid,
            SidTypeUnknown,
            SidTypeComputer,
            SidTypeLabel
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool LookupAccountName(string lpSystemName, string lpAccountName, byte[] Sid, ref uint cbSid,
                                                     StringBuilder ReferencedDomainName, ref uint cchReferencedDomainName, out SID_NAME_USE peUse);

        /// <summary>
        /// The account of that name (DOMAIN\name or name) on this machine's domain; null for a blank
        /// name, an unknown account, or where no Win32 account database is (not on Windows).
        /// </summary>
        public static Win32SIDInfo GetWin32SIDInfo(string accountName)
        {
            if (string.IsNullOrWhiteSpace(accountName))
                return null;

            try
            {
                byte[] sid = new byte[68];
                uint cbSid = (uint)sid.Length;
                var domain = new StringBuilder(256);
                uint cchDomain = (uint)domain.Capacity;
                SID_NAME_USE use;
                if (!LookupAccountName(null, accountName.Trim(), sid, ref cbSid, domain, ref cchDomain, out use))
                    return null;

                string name = accountName.Trim();
                int slash = name.IndexOf('\\');
                if (slash >= 0)
                    name = name.Substring(slash + 1);
                return new Win32SIDInfo
                {
                    Name = domain.Length > 0 ? domain + "\\" + name : name,
                    Sid = new SecurityIdentifier(sid, 0).Value,
                    IsGroup = use == SID_NAME_USE.SidTypeGroup || use == SID_NAME_USE.SidTypeAlias || use == SID_NAME_USE.SidTypeWellKnownGroup
                };
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException || ex is Win32Exception)
            {
                return null;
            }
        }
    }
}
