/*
 * Checks whether a SQL Server or Oracle connection string can open a connection within twenty
 * seconds, deep-copies objects by serializing and deserializing them, and checks or cleans
 * repository names. IsValidConnectionString only forwards to IsActiveConnectionString, which runs
 * the open and close on a worker thread under a shared lock, so concurrent callers wait their
 * turn.
 */
using System;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Threading;

using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.Supports;

namespace FenveTor.Explorer.Common.Supports
{
    public static class ExplorerCommonUtilities
    {
        private static Object _connectionTestSyncObject = new Object();

        public static Boolean IsValidConnectionString(String connectionString, FenveTor.EnterpriseService.Contracts.DataContracts.Configurations.DbProviderCategory category, out String errorMessage)
        {
            errorMessage = string.Empty;
            return IsActiveConnectionString(category, connectionString, out errorMessage);
        }

        public static Boolean IsActiveConnectionString(FenveTor.EnterpriseService.Contracts.DataContracts.Configurations.DbProviderCategory dbCategory, String connectionString, out String errorMessage)
        {
            Boolean result = false;
            errorMessage = String.Empty;
            String errorMessage2 = String.Empty;
            // One test runs at a time; each test keeps its result in its own captured local.
            lock (_connectionTestSyncObject)
            {
                Boolean testResult = false;
                // The worker sets testResult to true before trying, so only an exception clears
                // it, and the exception message goes to errorMessage2 for the calling thread to
                // read.
                Thread th = new Thread(delegate ()
                {
                    testResult = true;
                    try
                    {
                        DbConnection connection;
                        // Any category other than SqlServer is treated as Oracle.
                        if (dbCategory != FenveTor.EnterpriseService.Contracts.DataContracts.Configurations.DbProviderCategory.SqlServer)
                        {
                            connection = new OracleConnection(connectionString);
                        }
                        else
                        {
                            connection = new SqlConnection(connectionString);
                        }
                        using (DbConnection conn = connection)
                        {
                            conn.Open();
                            conn.Close();
                        }
                    }
                    catch (Exception exp)
                    {
                        testResult = false;
                        errorMessage2 = exp.Message;
                    }
                });
                th.Start();
                // Join waits at most 20 seconds; on timeout the worker is left running and the
                // method returns false.
                Boolean connected = th.Join(new TimeSpan(0, 0, 20));

                // Copied before the timeout check, so the caller gets errorMessage2 as it stands
                // at that moment even when the test timed out.
                errorMessage = errorMessage2;

                if (!connected)
                {
                    return result;
                }

                result = testResult;
            }
            return result;
        }

        public static TData Clone<TData>(TData instance) where TData : class, new()
        {
            // The copy is a separate instance rebuilt from the serialized form; which members
            // survive depends on CommonUtilities.Serialize and Deserialize.
            return CommonUtilities.Deserialize<TData>(CommonUtilities.Serialize(instance));
        }

        static public bool IsValidRepositoryName(string repositoryName)
        {
            // A letter must come first, then only ASCII letters, digits or underscores; "a1_b"
            // matches, while "1ab" and "" do not.
            return Regex.IsMatch(repositoryName, @"^[a-zA-Z]([a-zA-Z0-9_])*$");
        }

        static public string MakeValidRepositoryName(string repositoryName)
        {
            if (String.IsNullOrEmpty(repositoryName))
            {
                return String.Empty;
            }

            // Each character the extension replaces becomes '*', then every '*' is removed,
            // including any that were already in the input.
            return repositoryName.ReplaceNoneAlphaNumeric('*').Replace("*", "");
        }
    }

    [Serializable]
    public class __LocalSettingsKeyValuePair
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
