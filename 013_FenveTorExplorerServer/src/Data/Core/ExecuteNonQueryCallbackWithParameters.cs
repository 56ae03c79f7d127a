/*
 * Runs a non-query on the given command: it sets the stored command type and text, attaches clones
 * of any parameters, calls ExecuteNonQuery, copies the parameter values back, and returns the
 * affected-row count as T. RelationalBaseDao.ExecuteNonQuery uses it with T set to int.
 */
using System.Data;


namespace FenveTor.ExplorerServer.Data.Core
{

    public class ExecuteNonQueryCallbackWithParameters<T> : IDbCommandCallback<T>, ICommandTextProvider
    {
        private CommandType commandType;
        private string commandText;
        private DbParameterCollection parameters;

        public ExecuteNonQueryCallbackWithParameters(CommandType commandType, string commandText, DbParameterCollection dbParameters)
        {
            this.commandType = commandType;
            this.commandText = commandText;
            this.parameters = dbParameters;
        }

        public string CommandText
        {
            get
            {
                return commandText;
            }
        }

        public T DoInCommand(IDbCommand command)
        {
            command.CommandType = commandType;
            command.CommandText = commandText;

            if (parameters != null)
            {
                parameters.AssociateToCommand(command);
            }

            object result = command.ExecuteNonQuery();

            if (parameters != null)
            {
                parameters.DissociateToCommand(command); // this line is unncessary, as there should be no output params in an INSERT/UPDATE/DELETE
            }

            // The result is a boxed int, so any T other than int or object fails here with
            // InvalidCastException.
            return (T)result;
        }
    }
}
