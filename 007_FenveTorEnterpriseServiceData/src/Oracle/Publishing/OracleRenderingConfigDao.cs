/*
 * Stores named rendering configurations in BCRenderingConfiguration, keeping the configuration
 * text as a serialized byte BLOB. OnUpdate inserts or updates one row, with AddDataPrameter
 * serializing the text, and ExtractData reverses the serialization when rows are read. A null or
 * empty Data is stored as NULL and read back as null.
 */
using FenveTor.EnterpriseService.Data.Oracle.Supports;
using FenveTor.EnterpriseService.Data.Publishing;
using System;
using System.Data;
using System.Data.OracleClient;

namespace FenveTor.EnterpriseService.Data.Oracle.Publishing
{
  /// <summary>
  /// The Oracle version of <see cref="DbRenderingConfigDao"/>
  /// </summary>
  public class OracleRenderingConfigDao : DbRenderingConfigDao
  {
    public OracleRenderingConfigDao(OracleDaoFacade facade) : base(facade) { }

    protected override void OnUpdate(DbRenderingConfigDao.DbRow row)
    {
      // An Id of 0 means the row is new. The ID produced by the insert is written back into row.Id
      // through RETURNING ID INTO.
      if (row.Id == 0) //Insert
      {
        ExecuteCommandInTransaction(command =>
        {
          IDbDataParameter idParameter = command.CreateParameter();
          idParameter.ParameterName = ":pid";
          idParameter.DbType = DbType.Int32;
          idParameter.Direction = ParameterDirection.ReturnValue;
          command.Parameters.Add(idParameter);

          command.CommandText = string.Format("INSERT INTO BCRenderingConfiguration (Name, Data) VALUES ({0}, {1}) RETURNING ID INTO {2} ",
                     AddParameterWithValue(command, "NameParam", row.Name),
                     AddDataPrameter(row,command),idParameter.ParameterName);
          ((OracleParameter)command.Parameters[":DataParam"]).OracleType =OracleType.Blob;

          // The Data parameter has been retyped to Blob. The new ID comes back through the return
          // parameter, not the scalar result.
          command.ExecuteScalar();
          row.Id = Convert.ToInt32(idParameter.Value);
        });
      }
      else
      {
        ExecuteCommandInTransaction(command =>
        {
          command.CommandText = string.Format("UPDATE BCRenderingConfiguration SET Name = {0}, Data = {1} WHERE ID = {2}",
            AddParameterWithValue(command, "NameParam", row.Name),
            AddDataPrameter(row,command),
            AddParameterWithValue(command, "IDParam", row.Id));
          ((OracleParameter)command.Parameters[":DataParam"]).OracleType = OracleType.Blob;

          var result = command.ExecuteNonQuery();

          // A zero row count means no row has that ID, and this is reported as an error.
          if (result == 0)
            throw new InvalidOperationException(string.Format("Failed to update a row with ID \"{0}\".", row.Id));

        });
      }
    }

    /// <summary>
    /// Removes a configuration by name together with its BCPublishRenderLink rows, deleting the
    /// links first, in one PL/SQL block on a connection opened here from ConnectionString. SELECT
    /// INTO raises an Oracle error when no row, or more than one row, has that name.
    /// </summary>
    protected override void OnRemoveByName(string name)
    {
      using (OracleConnection connection = new OracleConnection(this.ConnectionString))
      {
        connection.Open();

        using (var oracleCmd = new OracleCommand(@"
DECLARE 
	ConfigID int;
	BEGIN
		SELECT ID INTO ConfigID FROM BCRenderingConfiguration WHERE Name = :Name;
		DELETE FROM BCPublishRenderLink WHERE RenderEngineID=ConfigID;
		DELETE FROM BCRenderingConfiguration WHERE ID=ConfigID;
END;", connection))
        {
          oracleCmd.Parameters.AddWithValue("Name", name);
          oracleCmd.ExecuteNonQuery();
        }
      }
    }

    protected override DbRenderingConfigDao.DbRow ExtractData(IDataReader reader)
    {
      DbRenderingConfigDao.DbRow row = new DbRenderingConfigDao.DbRow();
      int ordinal;

      ordinal = reader.GetOrdinal("ID");
      row.Id = reader.GetInt32(ordinal);
      ordinal = reader.GetOrdinal("Name");
      row.Name = reader.GetString(ordinal);
      ordinal = reader.GetOrdinal("Data");
      if (reader.IsDBNull(ordinal))
        row.Data = null;
      else
      {
        var xmlAsBytes = GetBytes(reader, ordinal);
        // The bytes are deserialized back into the string that AddDataPrameter serialized.
        row.Data = Common.Supports.CommonUtilities.DeserializeFromBytes<string>(xmlAsBytes);
      }

      return row;
    }

    private string AddDataPrameter(DbRenderingConfigDao.DbRow row, IDbCommand command)
    {
      // Null or empty Data is bound as DBNull, so an empty string comes back from ExtractData as
      // null.
      return AddParameterWithValue(command, "DataParam", string.IsNullOrEmpty(row.Data) ? (object)DBNull.Value : (Common.Supports.CommonUtilities.SerializeToBytes<string>(row.Data)));
    }


  }
}
