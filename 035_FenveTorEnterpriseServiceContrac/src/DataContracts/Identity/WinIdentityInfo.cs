using System;
using System.Runtime.Serialization;
using System.Security.Principal;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Identity
{
    /// <summary>
    /// A Windows account: its name (DOMAIN\user) and its security identifier.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class WinIdentityInfo
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Sid { get; set; }

        /// <summary>
        /// The account running the current process.
        /// </summary>
        public static WinIdentityInfo Current
        {
            get
            {
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    string sid = null;
                    try
                    {
                        sid = identity.User != null ? identity.User.Value : null;
                    }
                    catch (NotImplementedException)
                    {
                        // Mono has no security identifiers; the account is known by name only.
                    }
                    return new WinIdentityInfo { Name = identity.Name, Sid = sid };
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
