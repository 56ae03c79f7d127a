/*
 * Tests whether a connection string can open a connection within 20 seconds. The open runs on a
 * separate thread, and tests are serialised by a shared static lock. Any category other than the
 * default creates an Oracle connection; the default creates a SQL Server connection.
 */
using System;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;

using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Common;

namespace FenveTor.EnterpriseService.Data.Supports
{
	public class ConnectionHelper
	{
		#region public APIs

		public static bool IsValidConnectionString(string connectionString, DbProviderCategory category, out string errorMessage)
		{
			// errorMessage is always returned empty; failures show only as a false result.
			errorMessage = string.Empty;
			return IsActiveConnectionString(category, connectionString, out errorMessage);
		}

		#endregion public APIs

		#region private supports


		public static bool IsActiveConnectionString(DbProviderCategory dbCategory, string connectionString, out string errorMessage)
		{
			bool _ret = false;
			errorMessage = string.Empty;

			// The lock serialises tests; each test keeps its result in its own captured local.
			lock (_connectionTestSyncObject)
			{
				bool testResult = false;
				Thread t = new Thread(() =>
				{
					// Set before the attempt, so the result stays true only when both Open and
					// Close complete without an exception.
					testResult = true;
					try
					{
						DbConnection connection;
						if (dbCategory != default(DbProviderCategory))
						{
							connection = new OracleConnection(connectionString);
						}
						else
						{
							connection = new SqlConnection(connectionString);
						}
						using (connection)
						{
							connection.Open();
							connection.Close();
						}
					}
					catch (Exception)
					{
						testResult = false;
					}
				});


				TimeSpan waitItFor = new TimeSpan(0, 0, 20);
				t.Start();

				// On a timeout the method returns false while the thread keeps running, since it
				// is not aborted. Its late result is then lost, because only this call's local
				// variable captures it.
				if (!t.Join(waitItFor))
				{
					return _ret;
				}

				_ret = testResult;
			}
			return _ret;
		}
		#endregion private supports

		#region circumstancial variables

		private static object _connectionTestSyncObject = new object();
		#endregion circumstancial variables
	}
}
