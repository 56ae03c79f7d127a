/*
 * Adapts the base parameter collection to System.Data.SqlClient. It accepts only SqlParameter
 * items, puts an "@" prefix on their names, creates new parameters as SqlParameter and attaches
 * them to a SqlCommand's own parameter list.
 */
using FenveTor.ExplorerServer.Data.Core;
using System;
using System.Data;
using System.Data.SqlClient;

namespace FenveTor.ExplorerServer.Data.Sql.Core
{
    public sealed class SqlParameterCollection : DbParameterCollection
    {
        protected override void AddParameterCore(IDataParameter item)
        {
            // The type pattern also fails for null, so null and any non-SqlParameter object both
            // throw InvalidCastException.
            if (!(item is SqlParameter parameter))
            {
                throw new InvalidCastException(
                    "SqlParameter Expected but the argument was either null or unsupported object.");
            }

            // For example, "id" becomes "@id" while "@id" stays unchanged. Null or empty names are
            // left as they are.
            if(!string.IsNullOrEmpty(parameter.ParameterName) && !parameter.ParameterName.StartsWith("@"))
            {
                parameter.ParameterName = "@" + parameter.ParameterName;
            }

            base.AddParameterCore(parameter);
        }

        protected override IDbDataParameter CreateParameterCore()
        {
            return new SqlParameter();
        }

        protected override void AssignParameterType(IDbDataParameter parameter, Enum parameterType)
        {
            // Only DbType values are applied. Any other enum type, or null, leaves the parameter's
            // DbType unchanged.
            if (parameterType != null && parameterType is DbType)
            {
                parameter.DbType = (DbType)parameterType;
            }
        }

        protected override void AssociatedParameterToCommand(IDataParameter parameter, IDbCommand command)
        {
            // Both casts use as, so this expects a SqlCommand. The parameter goes into that
            // command's own Parameters list.
            var sqlCommand = command as SqlCommand;
            var sqlParameter = parameter as SqlParameter;
            sqlCommand.Parameters.Add(sqlParameter);
        }

        protected override IDbDataParameter AddBooleanParameter(string name, object parameterValue)
        {
            // The value is added as an input parameter with no explicit type, size -1 and zero
            // precision and scale.
            return AddParameter(name, null, -1, ParameterDirection.Input, false, 0, 0, null, DataRowVersion.Default, parameterValue);
        }

        public SqlParameterCollection()
        {
        }

        public override IDbDataParameter AddBlobWithValue(
           string name,
           byte[] parameterValue)
        {
            // A zero-length array is replaced by a new empty array. Null and non-empty arrays are
            // passed through unchanged.
            if (parameterValue != null && parameterValue.Length == 0)
                return AddWithValue(name, new byte[0]);
            else
                return AddWithValue(name, parameterValue);
        }
    }
}
