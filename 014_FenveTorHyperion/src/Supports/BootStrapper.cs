/*
 * Sets up the data layer at startup from a stored database connection configuration and reports
 * whether that worked. TryBLConfig reads the configuration and checks that its connection string
 * can connect. It then configures DaldeVik.Application and starts the UserTempStorage cleaner, in
 * that order. A missing or unreachable configuration is logged and gives false. An exception while
 * configuring is logged and rethrown, so callers get true, false or an exception.
 */
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.Explorer.Common.Supports;
using FenveTor.ExplorerServer;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Supports;
using System;
using System.Linq;
using System.Text;

namespace FenveTor.Hyperion.Supports
{
    internal class BootStrapper
    {
        /// <summary>
        /// Returns true only when both Configure and StartCleaner return without throwing.
        /// </summary>
        internal static bool TryBLConfig()
        {
            bool configured = false;

            if (AppConfigManager.HasConfiguration<DbConnectionConfig>(null))
            {
                DbConnectionConfig connConfig = AppConfigManager.GetConfiguration<DbConnectionConfig>(null);

                string exceptionMessage = string.Empty;
                // exceptionMessage receives the connection failure text, which the failure log
                // below includes.
                if (ExplorerCommonUtilities.IsActiveConnectionString(connConfig.Provider, connConfig.ConnectionString, out exceptionMessage))
                {
                    try
                    {
                        DaldeVik.Application.Configure(new DatabaseDescriptor { ConnectionString = connConfig.ConnectionString, Provider = connConfig.Provider });
                        // Reached only after Configure returns, so the cleaner starts only once
                        // the data layer is configured.
                        UserTempStorage.StartCleaner(); 
                        configured = true;
                    }
                    catch (Exception ex)
                    {
                        // Concatenating string.Empty turns a null message into an empty string.
                        string errorMessage = ex.Message + string.Empty;
                        LogFacade.WriteError(string.Format("BC Explorer Server initialization failed. {0}", errorMessage), Logging.LogCategory.ApplicationError);
                        // The bare throw keeps the original stack trace, and configured is never
                        // returned on this path.
                        throw;
                    }
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("BC Enterprise Server database connection failed.");
                    sb.AppendLine("Reason : The database connection settings are invalid.");
                    sb.AppendLine("Solution : Make sure the configuration database is available. Logon from the server (http://localhost/BCEnterprise/Config) to correct the database connection settings.");
                    if (connConfig != null)
                    {
                        // The connection string goes through GetConnectionStringWithoutPassword
                        // before it is written to the log.
                        sb.AppendFormat("Connection String : {0} " + Environment.NewLine, connConfig.ConnectionString.GetConnectionStringWithoutPassword());
                        sb.AppendFormat("Database Provider : {0}" + Environment.NewLine, connConfig.Provider.ToString());
                        sb.AppendFormat("Error Details :  {0}" + Environment.NewLine, exceptionMessage);
                    }
                    LogFacade.WriteError(sb.ToString(), Logging.LogCategory.ApplicationError);
                }
            }
            else
            {
                // A missing configuration is only logged and does not throw, so the method returns
                // false.
                LogFacade.WriteInformation("BC Enterprise Server connection settings not found.", Logging.LogCategory.ApplicationError);
            }

            return configured;
        }
    }
}
