/*
 * Holds SQL text that reads every column of the publishing queue table.
 */
using System.Data.SqlClient;

namespace FenveTor.EnterpriseService.Data.Publishing
{
    public class DbPublishingQueueCommands
    {
        #region Command Text
        /// <summary>
        /// The ID filter excludes every row whose ID is zero or positive.
        /// </summary>
        public const string GetSchemaTableSql = @"SELECT * FROM BCPublishingQueue WHERE ID <= -1";
        #endregion Command Text


    }
}
