using System;
using System.Data.SqlClient;
using System.Text;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.Supports;
using FenveTor.EnterpriseService.Data.Publishing;

namespace FenveTor.EnterpriseService.Data.Sql.Publishing
{
    /// <summary>
    /// SQL Server version of the data provider, responsible for data access and persistence of the <b>IRenderingConfigDao</b>.
    /// </summary>
    public sealed class SqlRenderingConfigDao : DbRenderingConfigDao
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="facade">The data access facade.</param>
        public SqlRenderingConfigDao(SqlDaoFacade facade)
            : base(facade)
        {
        }

        /// <summary>
        /// Contains implementation of the <b>Update</b> method on the derived DAO class.
        /// </summary>
        /// <param name="row">The data row that should be updated on the database.</param>
        protected override void OnUpdate(DbRenderingConfigDao.DbRow row)
        {
            // An Id of zero marks a row not yet stored; any other Id is updated in place and must
            // already exist.
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                using (var command = new SqlCommand(string.Empty, conn))
                {
                    if (row.Id == 0)
                    {
                        // SCOPE_IDENTITY returns the identity made by this INSERT only, so a
                        // trigger inserting elsewhere cannot leak its ID; the cast makes
                        // ExecuteScalar return an int.
                        command.CommandText =
                            "INSERT INTO [BCRenderingConfiguration] ([Name], [Data]) VALUES (@Name, @Data); SELECT CAST(SCOPE_IDENTITY() AS int);";

                        command.Parameters.AddWithValue("@Name", row.Name);
                        // Null and empty Data are both stored as NULL, so an empty string reads
                        // back as null.
                        command.Parameters.AddWithValue(
                            "@Data",
                            string.IsNullOrEmpty(row.Data) ? (object)DBNull.Value : row.Data.SerializeToBytes());

                        // The new identity is written back into the row, so a later call on the
                        // same row updates instead of inserting again.
                        row.Id = Convert.ToInt32(command.ExecuteScalar());
                    }
                    else
                    {
                        command.CommandText =
                            string.Format(
                                "UPDATE BCRenderingConfiguration SET Name = {0}, Data = {1} WHERE ID = {2}",
                                this.AddParameterWithValue(command, "NameParam", row.Name),
                                this.AddParameterWithValue(
                                    command,
                                    "DataParam",
                                    string.IsNullOrEmpty(row.Data) ? (object)DBNull.Value : row.Data.SerializeToBytes()),
                                this.AddParameterWithValue(command, "IDParam", row.Id));

                        // Zero affected rows means no row has this ID; the failure is raised
                        // instead of silently doing nothing.
                        if (command.ExecuteNonQuery() == 0)
                        {
                            throw new InvalidOperationException(
                                string.Format("Failed to update a row with ID \"{0}\".", row.Id));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Contains implementation of the <b>RemoveByName</b> method on the derived DAO class.
        /// </summary>
        /// <param name="name">The name of the configuration to remove.</param>
        protected override void OnRemoveByName(string name)
        {
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                conn.Open();
                // Render links pointing at the configuration are deleted before the configuration
                // itself, so the delete of the parent is not blocked by the links. If no row has
                // the name, @ConfigID stays NULL and both deletes match nothing.
                using (var command = new SqlCommand(@"
DECLARE @ConfigID AS INTEGER;
SELECT @ConfigID=ID FROM BCRenderingConfiguration WHERE Name = @Name
DELETE FROM BCPublishRenderLink WHERE RenderEngineID=@ConfigID
DELETE FROM BCRenderingConfiguration WHERE ID=@ConfigID", conn))
                {
                    command.Parameters.AddWithValue("@Name", name);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Contains implementation of the data extraction from a supplied <b>IDataReader</b> instance, on the
        /// derived DAO class.
        /// </summary>
        /// <param name="reader">The <see cref="System.Data.IDataReader"/> instance containing recordset of queried data.</param>
        /// <returns>An instance of <seealso cref="DbRenderingConfigDao.DbRow"/></returns>
        protected override DbRenderingConfigDao.DbRow ExtractData(System.Data.IDataReader reader)
        {
            var dataRow = new DbRenderingConfigDao.DbRow();

            int i = reader.GetOrdinal("ID");
            dataRow.Id = reader.GetInt32(i);

            i = reader.GetOrdinal("Name");
            dataRow.Name = reader.GetString(i);

            // A NULL column gives a null Data, matching how OnUpdate stores null or empty Data.
            i = reader.GetOrdinal("Data");
            if (reader.IsDBNull(i))
            {
                dataRow.Data = null;
            }
            else
            {
                byte[] data = this.GetBytes(reader, i);
                dataRow.Data = data.DeserializeFromBytes<string>();
            }

            return dataRow;
        }
    }
}
