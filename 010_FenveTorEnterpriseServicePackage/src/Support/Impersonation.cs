using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace FenveTor.EnterpriseService.Packages.Support {
    /// <summary>
    /// Runs the code inside its using block under the given account, for reaching UNC content
    /// folders ("DOMAIN\user" or "user@domain"). Without a user name, or where the system has no
    /// Windows logon (Mono on Linux), the code runs as the service account.
    /// </summary>
    public sealed class Impersonation : IDisposable {
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        private WindowsImpersonationContext _context;
        private IntPtr _token = IntPtr.Zero;

        public Impersonation(string userName, string password) {
            if (string.IsNullOrEmpty(userName) || Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;

            string domain = null;
            int i = userName.IndexOf('\\');
            if (i >= 0) {
                domain = userName.Substring(0, i);
                userName = userName.Substring(i + 1);
            }

            if (!LogonUser(userName, domain, password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out _token))
                throw new Win32Exception(Marshal.GetLastWin32Error());
            _context = WindowsIdentity.Impersonate(_token);
        }

        public void Dispose() {
            if (_context != null) {
                _context.Undo();
                _context = null;
            }
            if (_token != IntPtr.Zero) {
                CloseHandle(_token);
                _token = IntPtr.Zero;
            }
        }

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);
    }
}
