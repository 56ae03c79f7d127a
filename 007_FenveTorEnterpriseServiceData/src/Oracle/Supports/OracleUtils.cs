/*
 * Runs one paged SELECT against Oracle. ExecutePagedReader opens a connection, counts every row
 * that matches the filter, then selects one window of rows numbered by ROW_NUMBER and passes the
 * open reader to the caller's callback. Both queries share the connection, and each one gets its
 * own copies of the caller's parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace FenveTor.EnterpriseService.Data.Oracle.Supports
{
    internal static class OracleUtils
    {
        public static void ExecutePagedReader(string connectionString, string columnList, string selectFrom,
            string where, string orderBy, int pageNumber, int pageSize, Dictionary<string, object> parameters,
            Action<IDataReader> readData, out int actualCount)
        {
            actualCount = 0;

            using (var connection = new OracleConnection(connectionString))
            {
                connection.Open();
                using (var countCommand = new OracleCommand())
                {
                    countCommand.Connection = connection;
                    var countQuery = $"SELECT COUNT(*) FROM {selectFrom}";
                    if (!string.IsNullOrWhiteSpace(where))
                    {
                        countQuery += $" WHERE {@where}";
                    }

                    // parameters has to be non-null. Each entry is bound here and bound again to
                    // the page command, as a new OracleParameter each time.
                    foreach (var key in parameters.Keys)
                    {
                        countCommand.Parameters.Add(new OracleParameter {ParameterName = key, Value = parameters[key]});
                    }

                    countCommand.CommandText = countQuery;
                    // actualCount is the total number of matching rows, not the page length, and
                    // it is set before readData runs.
                    actualCount = Convert.ToInt32(countCommand.ExecuteScalar());
                }

                using (var pageCommand = new OracleCommand())
                {
                    pageCommand.Connection = connection;
                    // pageNumber is a row offset, not a page index: pageNumber 20 with pageSize 10
                    // keeps rn 21 to 30.
                    var minRow = Math.Max(0, pageNumber);
                    pageCommand.Parameters.Add(new OracleParameter(":MinRow", minRow));
                    pageCommand.Parameters.Add(new OracleParameter(":MaxRow", Math.Max(0, minRow + pageSize)));

                    if (!string.IsNullOrWhiteSpace(where))
                    {
                        where = $" WHERE {where}";
                    }

                    foreach (var key in parameters.Keys)
                    {
                        pageCommand.Parameters.Add(new OracleParameter {ParameterName = key, Value = parameters[key]});
                    }

                    string commandText;
                    commandText =
                        $"select {columnList} from ( select {columnList}, ROW_NUMBER() OVER( order by {orderBy} ) rn from {selectFrom} {where} ) where rn > :MinRow and rn <= :MaxRow";

                    pageCommand.CommandText = commandText;

                    using (var pageReader = pageCommand.ExecuteReader())
                    {
                        // The reader is disposed when the callback returns, so readData has to
                        // consume every row it needs during the call.
                        readData(pageReader);
                    }
                }
            }
        }
    }
}
