/*
 * Represents one numbered Oracle schema update backed by an embedded SQL script. Run first asks
 * the database, through the DataVersion table, whether this data version and update number is
 * already recorded. If it is not, Run loads the script from the assembly resources, splits it into
 * statements at GO lines, executes them on one connection and finally records the version.
 * SaveToFile writes the same split statements to a file instead of running them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using FenveTor.Logging;
using System.Data.OracleClient;
using System.Text;
using FenveTor.ExplorerServer.Database.Oracle.Scripts;
namespace FenveTor.ExplorerServer.Database.Oracle
{
	public class OracleDataModelUpdate
	{
		private int _dataVersionNumber = -1;
		private int _updateNumber = -1;
		private string _name = String.Empty; 

		internal OracleDataModelUpdate(int dataVersionNumber, int updateNumber, string name)
		{
			_dataVersionNumber = dataVersionNumber;
			_updateNumber = updateNumber;
			_name = name;
		}

		public int DataVersionNumber   { get { return _dataVersionNumber;} }
		public int UpdateNumber        { get { return _updateNumber;} }
		public string Name             { get { return _name;} }

		/// <summary>
		/// Execute Update only if version has not been previously executed
		/// </summary>
		/// <param name="databaseName"></param>
		/// <param name="connectionString"></param>
		public void Run(string databaseName, string connectionString)
		{
			if (!HasBeenRun(connectionString))
			{
				
				List<string> cmdTexts = GetEmbeddedScriptResource(databaseName);
				ExecuteScript(connectionString, cmdTexts);
			}
		}

		public void SaveToFile(string databaseName, string fileName)
		{
			List<string> cmdTexts = GetEmbeddedScriptResource(databaseName);
			using (var w= new StreamWriter(fileName, false, Encoding.UTF8))
			{
				foreach (string cmdText in cmdTexts)
				{
					w.WriteLine(cmdText);
					w.WriteLine("-- ");
					w.WriteLine("-- =======================================================");
					w.WriteLine("-- ");
				}
			}
		}
		
		/// <summary>
		/// Return true if version has been previously updated.
		/// </summary>
		/// <param name="connectionString"></param>
		/// <returns></returns>
		protected virtual bool HasBeenRun(string connectionString)
		{
			bool result = false;
			try
			{
				using (var connection = new OracleConnection(connectionString))
				{
					connection.Open();
					// Update (0,0) creates the DataVersion table itself, so it cannot query that
					// table; it counts matching entries in user_tables instead and counts as run
					// once the table exists.
					if (_updateNumber == 0 && _dataVersionNumber == 0)
					{
						var cmd = new OracleCommand("Select COUNT(*) from user_tables where UPPER(table_name) = 'DATAVERSION'", connection);
						using (var rdr = cmd.ExecuteReader())
						{
							if (rdr.Read())
							{
								result = rdr.GetInt32(0) > 0;
							}
						}
					}
					else
					{ 
						// Uses >=, so a later update in the same data version marks earlier ones
						// as done: with a stored row (3,5), update (3,2) counts as run and update
						// (3,6) does not.
						var cmd = new OracleCommand(
							String.Format(" SELECT COUNT(*) FROM DataVersion WHERE DataVersionNumber={0} AND UpdateNumber>={1}", _dataVersionNumber, _updateNumber), connection);
						using (var rdr = cmd.ExecuteReader())
						{
							if (rdr.Read())
							{
								result = rdr.GetInt32(0) > 0;
							}
						}
					}
					connection.Close();
				}
			}
			catch (Exception ex)
			{
				LogFacade.WriteError(ex.Message, LogCategory.BroadcastData);
				// The original message is logged first; the thrown exception carries only the
				// version, the update number and the name.
				throw new InvalidOperationException(String.Format("Failed to read data version. Data Version {0}, Update Number {1}. Name {2}", _dataVersionNumber, _updateNumber, _name));
			}

			return result;
		}

		/// <summary>
		/// Execute list of sql command
		/// </summary>
		/// <param name="connectionString"></param>
		/// <param name="cmdTexts"></param>
		public void ExecuteScript(string connectionString, List<string> cmdTexts)
		{
			string statementExecuting = string.Empty;
			try
			{
				using (var connection = new OracleConnection(connectionString))
				{
					
					connection.Open();
					foreach (string cmdText in cmdTexts)
					{
						// Skips blank entries, such as the empty text GetEmbeddedScriptResource
						// adds when a script ends with GO.
						if (cmdText.Trim().Length > 0)
						{
							statementExecuting = cmdText;
							var cmd = new OracleCommand(cmdText, connection);
							cmd.CommandTimeout = 0;
							// Statements that begin with EXEC run as a stored procedure call, with
							// the EXEC text removed from the command.
							if (cmdText.StartsWith("EXEC"))
							{
								cmd.CommandType = CommandType.StoredProcedure;
								cmd.CommandText = cmdText.Replace("EXEC", "");
							}
							else
							{
								cmd.CommandType = CommandType.Text;
							}
							cmd.ExecuteNonQuery();
						}
					}



					// Records the version only after every statement has succeeded. It inserts a
					// row when this data version has none; otherwise it raises UpdateNumber only
					// if the stored value is lower, so a stored (3,5) is left as it is when (3,2)
					// runs.
					var cmdUpdatVersion = new OracleCommand(String.Format(
						@" DECLARE CCount INTEGER; 
 BEGIN 
   SELECT COUNT(*) INTO CCount FROM DataVersion WHERE DataVersionNumber={0}; 
    IF CCount = 0 then 
     BEGIN
       INSERT INTO DataVersion (DataVersionNumber,UpdateNumber,UpdateTime) VALUES ({0},{1}, systimestamp); 
      END; 
    ELSE 
      BEGIN
       UPDATE DataVersion SET UpdateNumber={1},UpdateTime= systimestamp WHERE DataVersionNumber={0} AND UpdateNumber<{1}; 
      END;
   END IF;
 END;", _dataVersionNumber, _updateNumber), connection);
					cmdUpdatVersion.ExecuteNonQuery();


					connection.Close();
				}
			}
			catch (Exception ex)
			{
				// Wraps the failure with the version, the name and the last statement started, and
				// keeps the original as the inner exception. No transaction is used here, so
				// statements that ran before the failure stay applied.
				throw new Exception(String.Format("Failed to execute script ({0}.{1} {2}). {3}",
					_dataVersionNumber, _updateNumber, _name,
					Environment.NewLine + statementExecuting),
					ex);
				
				

			}

		}

		/// <summary>
		/// Name of resource should have following structure:
		/// [Script Namespace].Version_<%DataVersionNumber%>.<%UpdateNumber%>_<%Name%>.sql
		/// The file is a text with <CR><LF> delimiter.
		/// 
		/// Each SQL statement should finish with GO, which is not send to database. Next statement will start from new line.
		/// </summary>
		/// <exception cref="ArgumentNullException">The resource is not present into the assembly</exception>
		/// <returns></returns>
		protected List<string> GetEmbeddedScriptResource(string databaseName)
		{
		      
			var result = new List<string>();
			// For update (3,5) named ProjectCopyState2, the name is "<script
			// namespace>.Version_3.5_ProjectCopyState2.sql".
			var scriptName = String.Format("{0}.Version_{1}.{2}_{3}.sql", 
				OracleScriptNamespaceResolverType.ScriptNamespace,
				_dataVersionNumber, _updateNumber, _name);
			//Read the script
			using (Stream scriptStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(scriptName))
			{
				using (var streamReader = new StreamReader(scriptStream, Encoding.ASCII))
				{
					var statement = new StringBuilder();
					while (!streamReader.EndOfStream)
					{
						//Read all command text
						var line = streamReader.ReadLine();
						// Lines are trimmed, comment lines starting with -- are dropped, and other
						// lines are joined with a space, so each statement reaches Oracle as a
						// single line.
						line = line.Trim();
						if (!line.StartsWith("--"))
						{
							if (line.Equals("GO", StringComparison.OrdinalIgnoreCase))
							{
								//Add the command text
								statement = statement.Replace("<%databasename%>", databaseName);
								result.Add(statement.ToString());
								statement = new StringBuilder();
							}
							else
							{
								//Append command
								statement.Append(line);
								statement.Append(" "); // new space
							}
						}
					}
					
					// Text after the last GO, or the whole script when it has no GO, becomes the
					// final statement; it is empty when the script ends with GO.
					statement = statement.Replace("<%databasename%>", databaseName);
					result.Add(statement.ToString());
				}
			}

			return result;
		}
	}
}
