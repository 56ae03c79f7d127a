using System.Data;


namespace FenveTor.ExplorerServer.Data.Core
{

    /// <summary>
    /// Runs one command with optional parameters and returns the first column of the first row
    /// (null when there is none; DBNull for a NULL value).
    /// </summary>
    public class ExecuteScalarCallbackWithParameters<T> : IDbCommandCallback<T>, ICommandTextProvider
    {
        private CommandType commandType;
        private string commandText;
        private DbParameterCollection parameters;

        public ExecuteScalarCallbackWithParameters(CommandType commandType, string commandText, DbParameterCollection dbParameters)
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

            // parameters may be null for commands that take none.
            if (parameters != null)
            {
                parameters.AssociateToCommand(command);
            }

            object result = command.ExecuteScalar();

            if (parameters != null)
            {
                parameters.DissociateToCommand(command);
            }

            return (T)result;
        }
    }
}
