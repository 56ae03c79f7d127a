/*
 * Builds and runs SQL Server paging queries for the data access objects. ExecutePagedReader first
 * runs a COUNT(*) over the same FROM and WHERE to report how many rows match in total. It then
 * numbers the rows with ROW_NUMBER over the given order and returns only the requested window as
 * an open SqlDataReader, which the caller disposes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using FenveTor.EnterpriseService.Data.Supports.Expressions;
using FenveTor.EnterpriseService.Data.Supports.Expressions.SQL;

namespace FenveTor.EnterpriseService.Data.Sql.Supports
{
    /// <summary>
    /// Support class for exposing the Sql specifics.
    /// </summary>
    internal static class SqlUtils
    {
        /// <summary>
        /// Executes the paged reader.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="columnList">The column list.</param>
        /// <param name="selectFrom">The select from.</param>
        /// <param name="where">The where.</param>
        /// <param name="orderBy">The order by.</param>
        /// <param name="pageStart">The page start.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="actualCount">The actual count.</param>
        /// <returns>An SqlDataReader.</returns>
        internal static SqlDataReader ExecutePagedReader(string connectionString, string columnList, string selectFrom,
                                                       string where,
                                                       string orderBy,
                                                       int pageStart,
                                                       int pageSize,
                                                       List<SqlParameter> parameters,
                                                       out int actualCount)
        {
            actualCount = 0;

            var sqlCountString = string.Format("SELECT COUNT(*) FROM {0}", selectFrom);
            if (!string.IsNullOrWhiteSpace(where))
            {
                sqlCountString += string.Format(" WHERE {0}", where);
            }

            // Copies are made because a SqlParameter can belong to only one command's collection
            // at a time, and the originals are used again for the page query.
            var clonedParameters = parameters.Select(p => new SqlParameter(p.ParameterName, p.Value));

            var actualCountObject = SqlHelper.ExecuteScalar(connectionString, CommandType.Text, sqlCountString, clonedParameters.ToArray());
            actualCount = Convert.ToInt32(actualCountObject);

            // For example, pageStart 20 and pageSize 10 give minRow 20 and maxRow 30, so the rows
            // numbered 21 to 30 come back. A negative start is treated as 0, and a negative sum
            // gives maxRow 0 and an empty page.
            var minRow = Math.Max(0, pageStart);
            var maxRow = Math.Max(0, minRow + pageSize);

            var cols = columnList;

            if (!string.IsNullOrWhiteSpace(where))
            {
                where = string.Format(" WHERE {0} ", where);
            }
            // TOP maxRow limits how many numbered rows the inner query produces, and the outer
            // filter drops those up to minRow. The Row column is returned ahead of the listed
            // columns.
            var sqlSelectString = string.Format(
                    "SELECT * FROM (SELECT TOP {1} ROW_NUMBER() OVER (ORDER BY {2}) AS Row,{3} FROM {4}  {5} ) AS tmp WHERE Row > @MinRow AND Row <= @MaxRow",
                    columnList,
                    maxRow,
                    orderBy,
                    cols,
                    selectFrom,
                    where
                    );

            // The bounds are added to the caller's own list rather than to a copy.
            parameters.Add(new SqlParameter("@MinRow", minRow));
            parameters.Add(new SqlParameter("@MaxRow", maxRow));

            return SqlHelper.ExecuteReader(connectionString, CommandType.Text, sqlSelectString, parameters.ToArray());
        }

    }
}
