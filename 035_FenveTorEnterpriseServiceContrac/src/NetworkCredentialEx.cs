namespace FenveTor.EnterpriseService.Contracts
{
    using System.Net;

    public static class NetworkCredentialEx
    {
        public static NetworkCredential GetNetworkCredential(string userName, string password)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return null;
            }

            string domain = string.Empty;
            // The '@' form is checked first: "svc@corp" gives user "svc" and domain "corp",
            // "corp\svc" gives the same, and a plain name keeps an empty domain.
            int idx = userName.IndexOf('@');
            if (idx != -1)
            {
                domain = userName.Substring(idx + 1, userName.Length - idx - 1);
                userName = userName.Substring(0, idx);
            }
            else
            {
                idx = userName.IndexOf('\\');
                if (idx != -1)
                {
                    domain = userName.Substring(0, idx);
                    userName = userName.Substring(idx + 1, userName.Length - idx - 1);
                }
            }

            return new NetworkCredential(userName, password, domain);
        }        
    }
}
