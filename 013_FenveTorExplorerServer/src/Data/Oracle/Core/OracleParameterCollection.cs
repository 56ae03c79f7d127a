namespace FenveTor.ExplorerServer.Data.Oracle.Core
{
    using System;
    using System.Data;

    using global::FenveTor.ExplorerServer.Data.Core;

    using global::Oracle.DataAccess.Client;

    /// <summary>
    /// Defines the <see cref="OracleParameterCollection" />.
    /// </summary>
    public sealed class OracleParameterCollection : DbParameterCollection
    {
        /// <summary>
        ///   This function is for internal use and its purpose is to add parameter
        ///   to the internally enclosed collection.
        /// </summary>
        /// <param name="item">The parameter to add.</param>
        protected override void AddParameterCore(IDataParameter item)
        {
            // Only OracleParameter is accepted. A null item or any other provider's parameter
            // fails the cast and is rejected below.
            var parameter = item as OracleParameter;

            if (parameter == null)
            {
                throw new InvalidCastException(
                    "OracleParameter Expected but the argument was either null or unsupported object.");
            }

            // Oracle binds by ":name", so a missing colon is added. For example, "id" becomes
            // ":id", while ":id" stays as it is. Null or empty names are left untouched.
            if (!string.IsNullOrEmpty(parameter.ParameterName) && !parameter.ParameterName.StartsWith(":"))
            {
                parameter.ParameterName = ":" + parameter.ParameterName;
            }

            base.AddParameterCore(parameter);
        }

        /// <summary>
        ///   This function is for internal use and its purpose is to create parameter.
        /// </summary>
        /// <returns>Created parameter.</returns>
        protected override IDbDataParameter CreateParameterCore()
        {
            return new OracleParameter();
        }

        /// <summary>
        ///   This function is for internal use and its purpose is assign the type to the new parameter.
        /// </summary>
        /// <param name="parameter">Parameter whose type will be assigned.</param>
        /// <param name="parameterType">Parameter type to be assigned.</param>
        protected override void AssignParameterType(IDbDataParameter parameter, Enum parameterType)
        {
            // A null type leaves the parameter's current type unchanged. Any enum other than
            // DbType is rejected.
            if (parameterType != null)
            {
                if (parameterType is DbType)
                {
                    parameter.DbType = (DbType)parameterType;
                    return;
                }

                throw new NotSupportedException("OracleType");
            }
        }

        /// <summary>
        ///   This function is for internal use and its purpose is to associate a parameter
        ///   to a database command.
        /// </summary>
        /// <param name="parameter">Parameter to be associated to a command.</param>
        /// <param name="command">Database command to be associated with.</param>
        protected override void AssociatedParameterToCommand(IDataParameter parameter, IDbCommand command)
        {
            var oracleCommand = command as OracleCommand;
            var oracleParameter = parameter as OracleParameter;
            // DateTime is bound as an Oracle TIMESTAMP so that the time part, including fractions
            // of a second, is sent with the value.
            if (oracleParameter.DbType == DbType.DateTime)
            {
                oracleParameter.OracleDbType = OracleDbType.TimeStamp;
            }

            oracleCommand.Parameters.Add(oracleParameter);
        }

        /// <summary>
        ///   This function is for internal use and its purpose is add parameter
        ///   whose type is boolean.
        /// </summary>
        /// <param name="name">Name of the parameter to be created.</param>
        /// <param name="parameterValue">Value of the parameter.</param>
        /// <returns>Created parameter.</returns>
        protected override IDbDataParameter AddBooleanParameter(string name, object parameterValue)
        {
            // Booleans are stored as numbers: true is sent as 1 and false as 0 with
            // DbType.Decimal. The value must be a bool, or the cast throws.
            return this.AddParameter(
                name,
                DbType.Decimal,
                -1,
                ParameterDirection.Input,
                false,
                0,
                0,
                null,
                DataRowVersion.Default,
                (bool)parameterValue ? 1 : 0);
        }

        /// <summary>
        ///   Creates a BLOB type of parameter with the given name and an array of bytes.
        /// </summary>
        /// <param name="name">Name of the parameter to be created.</param>
        /// <param name="parameterValue">Binary value of the parameter.</param>
        /// <returns>An instance to the newly created parameter.</returns>
        public override IDbDataParameter AddBlobWithValue(string name, byte[] parameterValue)
        {
            var value = parameterValue != null && parameterValue.Length == 0 ? new byte[0] : parameterValue;
            var newParameter = this.AddWithValue(name, value) as OracleParameter;
            // The type is forced to BLOB after AddWithValue so that byte arrays are sent as a
            // large object instead of the type inferred from the value.
            newParameter.OracleDbType = OracleDbType.Blob;
            return newParameter;
        }
    }
}
