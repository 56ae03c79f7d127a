/*
 * Base class for data-access objects that run SQL through commands created by DbUtil. Each public
 * query or execute method wraps its arguments in a callback object (QueryCallback,
 * ExecuteNonQueryCallbackWithParameters or ExecuteScalarCallbackWithParameters) and hands it to
 * Execute. Execute creates a fresh command, runs the callback, logs any failure and disposes the
 * command. The row-mapping helpers build on QueryWithResultSetExtractor through
 * RowMapperResultSetExtractor. The command timeout is instance state that every later command uses
 * until ResetCommandTimeout.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenveTor.ExplorerServer.Data.Common;

using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Core
{
    public abstract class RelationalBaseDao : BaseDao
    {
        private DbUtil _dbUtil;
        private DbValidator _validator;

        /// <summary>
        /// -1 is both the starting value and the value restored by ResetCommandTimeout, and it is
        /// passed to DbUtil.CreateCommand when no timeout has been set.
        /// </summary>
        private int _commandTimeout = -1;

        protected RelationalBaseDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, DbUtil dbUtil, DbValidator validator) : base(facade, logger, cacheProvider)
        {
            _dbUtil = dbUtil;
            _validator = validator;
        }

        /// <summary>
        /// Affects every command this instance creates from now on, not just the next one, so
        /// callers that want a one-off timeout must call ResetCommandTimeout afterwards.
        /// </summary>
        protected void SetCommandTimeout(int timeout)
        {
            _commandTimeout = timeout;
        }

        protected void ResetCommandTimeout()
        {
            _commandTimeout = -1;
        }

        protected DbParameterCollection CreateDbParameters()
        {
            return _dbUtil.CreateDbParameters();
        }

        protected DbUtil Util
        {
            get
            {
                return _dbUtil;
            }
        }

        protected DbValidator Validator
        {
            get
            {
                return _validator;
            }
        }

        public T ExecuteScalar<T>(CommandType cmdType, string cmdText, DbParameterCollection parameters)
        {
            return this.Execute<T>(new ExecuteScalarCallbackWithParameters<T>(cmdType, cmdText, parameters));
        }

        public object ExecuteScalar(CommandType cmdType, string cmdText, DbParameterCollection parameters)
        {
            return this.Execute<object>(new ExecuteScalarCallbackWithParameters<object>(cmdType, cmdText, parameters));
        }

        public object ExecuteScalar(CommandType cmdType, string cmdText)
        {
            return this.Execute<object>(new ExecuteScalarCallbackWithParameters<object>(cmdType, cmdText, null));
        }

        /// <summary>
        /// Runs without parameters, because the callback receives null and skips attaching and
        /// copying back.
        /// </summary>
        public T QueryWithResultSetExtractor<T>(CommandType cmdType, string cmdText, IResultSetExtractor<T> resultSetExtractor)
        {
            return this.Execute<T>(new QueryCallback<T>(this, cmdType, cmdText, resultSetExtractor, null));
        }

        /// <summary>
        /// Collects one mapped object per row, in reader order, into a List; an empty result gives
        /// an empty list.
        /// </summary>
        public IList<T> QueryWithRowMapperDelegate<T>(CommandType cmdType, string cmdText, RowMapperDelegate<T> rowMapperDelegate, DbParameterCollection parameters)
        {
            return this.QueryWithResultSetExtractor<IList<T>>(cmdType,
                cmdText, new RowMapperResultSetExtractor<T>(rowMapperDelegate), parameters);
        }

        /// <summary>
        /// Passes defaultValue to Util.GetInt32 for every row and copies the mapped values into an
        /// array in row order; no rows gives an empty array.
        /// </summary>
        public int[] QuerySingleColumnInt32(CommandType cmdType, string cmdText, DbParameterCollection parameters, int colunmIndex, int defaultValue)
        {
            return this.QueryWithRowMapperDelegate(cmdType, cmdText,
                (IDataReader dataReader, int rowNum) => { return this.Util.GetInt32(dataReader, colunmIndex, defaultValue); }, parameters).ToArray();
        }

        /// <summary>
        /// Passes "" as the default to Util.GetString for every row.
        /// </summary>
        public List<string> QuerySingleColumnString(CommandType cmdType, string cmdText, DbParameterCollection parameters, int colunmIndex)
        {
            return this.QueryWithRowMapperDelegate(cmdType, cmdText,
                (IDataReader dataReader, int rowNum) => { return this.Util.GetString(dataReader, colunmIndex, ""); }, parameters).ToList();
        }

        public IList<T> QueryWithRowMapperDelegate<T>(CommandType cmdType, string cmdText, RowMapperDelegate<T> rowMapperDelegate)
        {
            return this.QueryWithResultSetExtractor<IList<T>>(cmdType,
                cmdText, new RowMapperResultSetExtractor<T>(rowMapperDelegate));
        }

        public T QueryWithResultSetExtractor<T>(CommandType commandType, string cmdText, IResultSetExtractor<T> resultSetExtractor, DbParameterCollection parameters)
        {
            return this.Execute<T>(new QueryCallback<T>(this, commandType, cmdText, resultSetExtractor, parameters));
        }

        /// <summary>
        /// The callback owns all command setup, such as type, text and parameters. This method only
        /// supplies a new command and guarantees disposal. The catch logs only the exception
        /// message before rethrowing.
        /// </summary>
        public T Execute<T>(IDbCommandCallback<T> action)
        {
            IDbCommand command = null;

            try
            {
                command = CreateCommand();

                return action.DoInCommand(command);
            }
            catch (System.Exception ex)
            {
                WriteError(ex.Message);
                throw ex;
            }
            finally
            {
                // This runs even when CreateCommand threw; command is then null, and
                // DisposeCommand logs that failure instead of throwing.
                DisposeCommand(command);
            }
        }

        /// <summary>
        /// Returns the number of rows affected as reported by ExecuteNonQuery.
        /// </summary>
        public int ExecuteNonQuery(CommandType cmdType, string cmdText, DbParameterCollection parameters)
        {
            return this.Execute<int>(new ExecuteNonQueryCallbackWithParameters<int>(cmdType, cmdText, parameters));
        }

        public int ExecuteNonQuery(CommandType cmdType, string cmdText)
        {
            return this.Execute<int>(new ExecuteNonQueryCallbackWithParameters<int>(cmdType, cmdText, null));
        }

        protected virtual IDbCommand CreateCommand()
        {
            return _dbUtil.CreateCommand(this._commandTimeout);
        }

        /// <summary>
        /// Any exception from Dispose, including one on a null command, is logged and swallowed, so
        /// it never replaces the result or exception from Execute.
        /// </summary>
        protected virtual void DisposeCommand(IDbCommand command)
        {
            try
            {
                command.Dispose();
            }
            catch (System.Exception ex)
            {
                WriteError("Command Couldn't be disposed().");
                WriteError(ex);
                // whatever!
            }
        }
    }
}
