// Stand-in for System.DirectoryServices.AccountManagement (a Windows framework assembly that Mono lacks): the context types and the credential check the project calls, against the accounts of a local accounts file.
using System;
using System.Configuration;
using System.IO;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1,
        ApplicationDirectory = 2
    }

    /// <summary>
    /// A Windows domain or machine account store. There is none on this machine: the accounts are
    /// the lines "domain;user;password" of the file that the setting AccountStoreFile names (an
    /// appSetting, else an environment variable of that name; a machine's accounts have the
    /// machine name as domain). Without the file no account exists, so no credentials validate.
    /// </summary>
    public partial class PrincipalContext : IDisposable
    {
        public const string AccountsFileSetting = "AccountStoreFile";

        public PrincipalContext(ContextType contextType, string name)
        {
            ContextType = contextType;
            Name = name;
        }

        public ContextType ContextType { get; private set; }

        public string Name { get; private set; }

        public bool ValidateCredentials(string userName, string password)
        {
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentException("userName");

            string file = ConfigurationManager.AppSettings[AccountsFileSetting] ?? Environment.GetEnvironmentVariable(AccountsFileSetting);
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return false;

            string domain = Name ?? (ContextType == ContextType.Machine ? Environment.MachineName : string.Empty);
            foreach (string line in File.ReadAllLines(file))
            {
                string[] account = line.Split(new[] { ';' }, 3);
                if (account.Length == 3
                    && string.Equals(account[0].Trim(), domain, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(account[1].Trim(), userName, StringComparison.OrdinalIgnoreCase))
                    return account[2] == password;
            }
            return false;
        }

        public void Dispose()
        {
        }
    }
}
