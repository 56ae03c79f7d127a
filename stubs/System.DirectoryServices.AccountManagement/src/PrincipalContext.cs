// Stand-in for System.DirectoryServices.AccountManagement (a Windows framework assembly that Mono lacks): the context types and the credential check the project calls.
using System;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1,
        ApplicationDirectory = 2
    }

    /// <summary>
    /// A Windows domain or machine account store. There is none on this machine: no account exists,
    /// so no credentials validate.
    /// </summary>
    public partial class PrincipalContext : IDisposable
    {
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
            return false;
        }

        public void Dispose()
        {
        }
    }
}
