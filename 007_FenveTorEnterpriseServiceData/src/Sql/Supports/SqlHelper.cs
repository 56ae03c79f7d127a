/*
 * Runs one SqlClient command on a fresh connection. ExecuteScalar disposes the command and
 * connection before it returns. ExecuteReader instead hands the connection's lifetime to the
 * returned reader. Both build their command through CreateCommand.
 */
using System.Data;
using System.Data.SqlClient;

namespace FenveTor.EnterpriseService.Data.Sql.Supports
{
    /// <summary>
    /// Runs one SqlClient command on its own connection.
    /// </summary>
    internal static class SqlHelper
    {
        internal static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = CreateCommand(connection, commandType, commandText, parameters))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The connection closes when the caller disposes the returned reader.
        /// </summary>
        internal static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] parameters)
        {
            // Not in a using block, because the connection must stay open after this method
            // returns for as long as the reader is in use.
            var connection = new SqlConnection(connectionString);
            try
            {
                var command = CreateCommand(connection, commandType, commandText, parameters);
                connection.Open();
                // CommandBehavior.CloseConnection closes the connection when the caller disposes
                // or closes the reader.
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // If creating the command, opening the connection or executing fails, no reader
                // exists to close the connection, so it is disposed here before rethrowing.
                connection.Dispose();
                throw;
            }
        }

        private static SqlCommand CreateCommand(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] parameters)
        {
            var command = new SqlCommand(commandText, connection) { CommandType = commandType };
            // A null array, for example an explicit null passed for params, leaves the command
            // without parameters.
            if (parameters != null)
                command.Parameters.AddRange(parameters);
            return command;
        }
    }
}
