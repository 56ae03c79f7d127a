/*
 * Represents one numbered schema update backed by an embedded SQL script, together with the logic
 * that applies it at most once. Run asks HasBeenRun whether the DataVersion table already records
 * it, then loads the batches through GetEmbeddedScriptResource and applies them with
 * ExecuteScript, which also records the version and update numbers. SaveToFile writes the same
 * batches to disk instead. The (DataVersionNumber, UpdateNumber) pair both names the script
 * resource and is what DataVersion rows are compared against.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;
using System.Collections.Generic;
using System.IO;
using FenveTor.ExplorerServer.Database.Sql.Scripts;

namespace FenveTor.ExplorerServer.Database.Sql
{
    public class SqlDataModelUpdate
    {
        int _dataVersionNumber = -1;
        int _updateNumber = -1;
        string _name = string.Empty;

        internal SqlDataModelUpdate(int dataVersionNumber, int updateNumber, string name)
        {
            _dataVersionNumber = dataVersionNumber;
            _updateNumber = updateNumber;
            _name = name;
        }

        public int DataVersionNumber { get { return _dataVersionNumber; } }

        public int UpdateNumber { get { return _updateNumber; } }

        public string Name { get { return _name; } }

        /// <summary>
        /// databaseName only fills the &lt;%databasename%&gt; placeholder in the script; the target
        /// database is the one in connectionString.
        /// </summary>
        public void Run(string databaseName, string connectionString)
        {
            // Has it been run?
            if (!HasBeenRun(connectionString))
            {
                List<string> cmdTexts = this.GetEmbeddedScriptResource(databaseName);
                ExecuteScript(connectionString, cmdTexts);
            }
        }

        /// <summary>
        /// Batches are separated by "--" comment lines in the file; no GO line is written between
        /// them.
        /// </summary>
        public void SaveToFile(string databaseName, string fileName)
        {
            List<string> cmdTexts = this.GetEmbeddedScriptResource(databaseName);

            // Engure file is utf-8
            using (StreamWriter sw = new StreamWriter(fileName, false, System.Text.Encoding.UTF8))
            {
                foreach (var item in cmdTexts)
                {
                    sw.WriteLine(item);
                    sw.WriteLine("-- ");
                    sw.WriteLine("-- =======================================================");
                    sw.WriteLine("-- ");
                }
            }
        }

        /// <summary>
        /// Update 0.0 creates DataVersion itself, so it checks sys.objects for the table instead.
        /// Every other update needs the table to exist and counts rows with the same version and an
        /// UpdateNumber at or above its own. Example: with row (3,7) recorded, 3.5 counts as run
        /// and 3.8 does not. Any failure is rethrown as InvalidOperationException naming the
        /// version, update and name.
        /// </summary>
        protected virtual bool HasBeenRun(string connectionString)
        {
            bool result = false;
            // Read data version
            try
            {
                using (SqlConnection cn = new SqlConnection(connectionString))
                {
                    cn.Open();

                    // Not a data change point
                    if (_updateNumber is 0 && _dataVersionNumber is 0)
                    {
                        SqlCommand dataVersionTableNameCmd = new SqlCommand("SELECT COUNT(*) FROM sys.objects WHERE object_id = OBJECT_ID(N'[DataVersion]') AND type in (N'U')", cn);

                        using (SqlDataReader r = dataVersionTableNameCmd.ExecuteReader())
                        {
                            if (r.Read())
                                result = r.GetInt32(0) > 0;
                        }

                    }
                    else
                    {
                        SqlCommand cmd = new SqlCommand(string.Format(" SELECT COUNT(*) FROM [DataVersion] WHERE [DataVersionNumber]={0} AND [UpdateNumber]>={1}", _dataVersionNumber, _updateNumber), cn);

                        using (SqlDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.Read())
                            {
                                result = rdr.GetInt32(0) > 0;
                            }
                        }
                    }


                    cn.Close();
                }
            }
            catch (Exception exc)
            {
                throw new InvalidOperationException(string.Format("Failed to read data version ({0}). Data Version {1}, Update Number {2}. Name {3}.", exc.Message, _dataVersionNumber, _updateNumber, _name));
            }

            return result;

        }

        /// <summary>
        /// Runs the batches in order on one connection, trimming each one, skipping empty ones, and
        /// using CommandTimeout 0 for no timeout. It then inserts a DataVersion row for the
        /// version, or raises its UpdateNumber only if that number is lower, so the recorded number
        /// never goes down: with (8,12) recorded, running 8.10 leaves 12. No transaction is used,
        /// so a failing batch leaves the earlier batches applied and the version unrecorded.
        /// </summary>
        public void ExecuteScript(string connectionString, List<string> cmdTexts)
        {
            // Apply all subsequent methods
            string sqlStatement = string.Empty;
            try
            {
                using (SqlConnection cn = new SqlConnection(connectionString))
                {
                    cn.Open();

                    foreach (var item in cmdTexts)
                    {

                        sqlStatement = item.Trim();
                        if (sqlStatement.Length > 0)
                        {
                            SqlCommand cmd2 = new SqlCommand(sqlStatement, cn);
                            cmd2.CommandTimeout = 0;
                            cmd2.ExecuteNonQuery();
                        }

                    }

                    SqlCommand cmd3 = new SqlCommand(string.Format(" IF NOT EXISTS (SELECT * FROM [DataVersion] WHERE [DataVersionNumber]={0}) "
                        + " BEGIN "
                        + "  INSERT INTO [DataVersion] ([DataVersionNumber],[UpdateNumber],[Timestamp]) "
                        + "  VALUES ({0},{1},GETDATE()) "
                        + " END "
                        + " ELSE BEGIN "
                        + "  UPDATE [DataVersion] SET [UpdateNumber]={1},[Timestamp]=GETDATE() "
                        + "  WHERE [DataVersionNumber]={0} AND [UpdateNumber]<{1} "
                        + " END", _dataVersionNumber, _updateNumber), cn);

                    cmd3.ExecuteNonQuery();
                    cn.Close();
                }
            }
            catch (Exception exc)
            {
                // sqlStatement holds the last batch attempted, or the last batch run if the
                // DataVersion step failed. It is appended to the message after a newline.
                throw new Exception(string.Format("Failed to execute script ({0}.{1} {2}). {3}", _dataVersionNumber, _updateNumber, _name, Environment.NewLine + sqlStatement), exc);
            }
        }

        /// <summary>
        /// The resource name is the script namespace plus ".Version_3.7_ProjectCopyState4.sql" for
        /// update (3,7,"ProjectCopyState4"). Lines are kept on separate lines, -- lines are
        /// dropped, GO lines split batches, and the placeholder is replaced in each batch. When no
        /// resource has that name, the null stream makes StreamReader throw, and that error is
        /// wrapped in InvalidOperationException.
        /// </summary>
        protected List<string> GetEmbeddedScriptResource(string databaseName)
        {
            List<string> cmdTextList = new List<string>();

            string script = string.Format("{0}.Version_{1}.{2}_{3}.sql", SqlScriptNamespaceResolverType.ScriptNamespace, _dataVersionNumber, _updateNumber, _name);

            try
            {
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(script))
                {

                    using (StreamReader streamReader = new StreamReader(stream, Encoding.ASCII))
                    {
                        StringBuilder sb = new StringBuilder();
                        while (!streamReader.EndOfStream)
                        {

                            string line = streamReader.ReadLine();

                            // Trim line
                            line = line.Trim();

                            // Skip comments
                            if (line.StartsWith("--"))
                                continue;

                            if (line.Equals("GO", StringComparison.OrdinalIgnoreCase))
                            {
                                sb = sb.Replace("<%databasename%>", databaseName);
                                cmdTextList.Add(sb.ToString());
                                sb = new StringBuilder();
                            }
                            else
                            {
                                sb.Append(line);
                                sb.Append(Environment.NewLine);
                            }
                        }

                        // Add last command
                        sb = sb.Replace("<%databasename%>", databaseName);
                        cmdTextList.Add(sb.ToString());
                    }
                }
            }
            catch (Exception exc)
            {
                throw new InvalidOperationException(string.Format("Failed to execute script {0}. ", script), exc);
            }

            return cmdTextList;
        }
    }
}
