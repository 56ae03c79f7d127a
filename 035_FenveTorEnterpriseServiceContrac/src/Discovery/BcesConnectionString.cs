/*
 * Reads service connection details from either a key=value connection string or a bare "host:port"
 * form. It exposes Host, Port, UPN and Password, each with a default when its key is missing.
 */
namespace FenveTor.EnterpriseService.Contracts.Discovery
{
    using System.ComponentModel;
    using System.Data.Common;

    public class BcesConnectionString : DbConnectionStringBuilder
    {
        public BcesConnectionString(string connectionString)
        {
            try
            {
                // The base parser throws for text that isn't a key=value list, such as
                // "server01:9000".
                this.ConnectionString = connectionString;
            }
            catch
            {
                // Falls back only when nothing was parsed: "server01:9000" gives Host "server01"
                // and Port "9000", and any further colon-separated parts are dropped.
                if (this.Count == 0)
                {
                    string[] parts = connectionString.Split(':');
                    int nparts = parts.Length;
                    if (nparts > 0)
                    {
                        this.Add("Host", parts[0]);
                        if (nparts > 1)
                        {
                            this.Add("Port", parts[1]);
                        }
                    }
                }
            }
        }

        public string Host
        {
            get
            {
                object value;
                if (this.TryGetValue("Host", out value))
                {
                    return (string)value;
                }

                // Without a Host key, the local machine name is used.
                return System.Environment.MachineName;
            }
        }

        [DefaultValue(8686)]
        public int Port
        {
            get
            {
                object value;
                int nvalue;
                // A missing Port, or one that isn't an integer such as "abc", falls back to 8686.
                if (this.TryGetValue("Port", out value) && (int.TryParse((string)value, out nvalue)))
                {
                    return nvalue;
                }

                return 8686;
            }
        }

        public string UPN
        {
            get
            {
                object value;
                if (this.TryGetValue("UPN", out value))
                {
                    return (string)value;
                }

                // Missing UPN and Password keys give empty strings, not null.
                return "";
            }
        }

        public string Password
        {
            get
            {
                object value;
                if (this.TryGetValue("Password", out value))
                {
                    return (string)value;
                }

                return "";
            }
        }
    }
}
