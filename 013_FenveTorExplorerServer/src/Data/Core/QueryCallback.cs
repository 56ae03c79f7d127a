/*
 * Runs a reader-based query on the given command. It sets the type and text, attaches clones of
 * any parameters, opens a reader and copies parameter values back. It then passes the reader
 * either to an IResultSetExtractor or to a ResultSetExtractorDelegate to build the T result. The
 * reader is closed in the finally block whether extraction succeeds or throws. The adoTemplate
 * argument of both constructors is not stored.
 */
using System;
using System.Data;


namespace FenveTor.ExplorerServer.Data.Core
{
    internal class QueryCallback<T> : IDbCommandCallback<T>, ICommandTextProvider
    {
        private IResultSetExtractor<T> rse;
        private ResultSetExtractorDelegate<T> resultSetExtractorDelegate;
        private CommandType commandType;
        private string commandText;
        private DbParameterCollection parameters;

        /// <summary>
        /// Use this constructor for an extractor object; the delegate field stays null.
        /// </summary>
        public QueryCallback(RelationalBaseDao adoTemplate, CommandType cmdType, string cmdText, IResultSetExtractor<T> rse, DbParameterCollection dbParameters)
        {
            commandType = cmdType;
            commandText = cmdText;
            this.rse = rse;
            this.parameters = dbParameters;
        }

        /// <summary>
        /// Use this constructor for a delegate; the rse field stays null, which is how DoInCommand
        /// chooses the delegate path.
        /// </summary>
        public QueryCallback(RelationalBaseDao adoTemplate, CommandType cmdType, string cmdText, ResultSetExtractorDelegate<T> resultSetExtractorDelegate, DbParameterCollection dbParameters)
        {
            commandType = cmdType;
            commandText = cmdText;
            this.resultSetExtractorDelegate = resultSetExtractorDelegate;
            this.parameters = dbParameters;
        }

        public string CommandText
        {
            get { return commandText; }
        }

        public T DoInCommand(IDbCommand command)
        {
            IDataReader reader = null;
            // close in finally...
            try
            {
                command.CommandType = this.commandType;
                command.CommandText = this.commandText;

                if (parameters != null)
                {
                    parameters.AssociateToCommand(command);
                }

                reader = command.ExecuteReader();

                if (parameters != null)
                {
                    parameters.DissociateToCommand(command); // output params not present until after data read!
                }

                T results = default(T);

                // The extractor object takes precedence. If it is null, the delegate is invoked,
                // and if both are null, that invocation throws NullReferenceException.
                if (null != rse)
                {
                    results = rse.ExtractData(reader);
                }
                else
                {
                    results = resultSetExtractorDelegate(reader);
                }

                return results;

            }
            finally
            {
                CloseReader(reader); // close it!, but only off connection...
            }
        }

        /// <summary>
        /// Swallows every exception from Close. This includes the NullReferenceException raised
        /// when ExecuteReader itself threw and reader is still null, so the original exception from
        /// the try block is the one that propagates.
        /// </summary>
        private void CloseReader(IDataReader reader)
        {
            try
            {
                reader.Close();
            }
            catch (Exception)
            {
                // don't worry
            }
        }

    }
}
