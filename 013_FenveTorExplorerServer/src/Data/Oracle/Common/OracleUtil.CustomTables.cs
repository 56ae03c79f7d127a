/*
 * Finds the repository's custom property tables by querying USER_TABLES, which lists only the
 * tables owned by the connected schema. Each public getter passes its own upper-case prefix
 * followed by '%' to one shared private reader, so the three kinds of table differ only in that
 * prefix.
 */
using System.Collections.Generic;
using System.Data;

namespace FenveTor.ExplorerServer.Data.Oracle.Common
{
    /// <summary>
    /// The custom property tables of a repository, read from the schema's own table list. Oracle
    /// keeps unquoted table names in upper case.
    /// </summary>
    public sealed partial class OracleUtil
    {
        public override List<string> GetDocumentRevisionCustomTables()
        {
            return GetTableNamesLike("DOCUMENTREVISIONCUSTOM%");
        }

        public override List<string> GetObjectTagRevisionCustomTables()
        {
            return GetTableNamesLike("OBJECTTAGREVISIONCUSTOM%");
        }

        public override List<string> GetAreaCustomTables()
        {
            return GetTableNamesLike("AREACUSTOM%");
        }

        private List<string> GetTableNamesLike(string pattern)
        {
            var tables = new List<string>();

            // The using blocks dispose of the command and the reader even when the query throws.
            using (IDbCommand cmd = this.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // The pattern is bound as a parameter instead of being joined into the SQL text,
                // so the prefix passes through unchanged.
                cmd.CommandText = "SELECT TABLE_NAME FROM USER_TABLES WHERE TABLE_NAME LIKE :pattern";
                var parameter = cmd.CreateParameter();
                parameter.ParameterName = ":pattern";
                parameter.Value = pattern;
                cmd.Parameters.Add(parameter);

                using (IDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        tables.Add(this.GetString(dr, 0, string.Empty));
                    }
                }
            }

            // When no table matches, the caller gets an empty list, not null.
            return tables;
        }
    }
}
