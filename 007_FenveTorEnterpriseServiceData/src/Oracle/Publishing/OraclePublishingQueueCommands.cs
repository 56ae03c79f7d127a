/*
 * Holds Oracle SQL for the BCPublishingQueue table: insert, update, read by ID, read all or one
 * page, append to the process log, and find pending duplicates of a request. Column names are
 * quoted, so they match case-sensitively. The shared column list ends in a $(CustomColumns) token,
 * and Insert also carries $(CustomColumnValues). Neither token is valid Oracle SQL, so both must
 * be replaced before the text runs. This is how extra columns reach reads and inserts. Update
 * names only the standard columns.
 */
namespace FenveTor.EnterpriseService.Data.Oracle.Publishing
{

    internal static class OraclePublishingQueueCommands
    {
        /// <summary>
        /// Holds only the name of a stored procedure, not SQL text, so it runs as a procedure call.
        /// </summary>
        public const string SelectDuplicatesProcedure = "sp_BCSelectDuplInPubQueue";

        /// <summary>
        /// Matches entries with the same source, target, document, job and requesting user. AND
        /// binds tighter than OR, so each "col = :p OR col IS NULL AND :p IS NULL" means equal or
        /// both NULL. This is needed because NULL = NULL is never true. Only entries that are not
        /// published, canceled or obsolete count. The two OR branches differ only in Processed
        /// being 0 or 1.
        /// </summary>
        public const string SelectDuplicatesQuery = @"SELECT 
		""ID"", ""JobName"", ""SourceSystemId"", ""TargetSystemId"", ""DocumentID"", ""DocumentPath"", ""RevisionID"", 
		""Revision"", ""RequestUserName"", ""RequestDate"", ""PublishOptions"", ""RenderOptions"", ""Processed"", 
		""ProcessDate"", ""ProcessComments"", ""Published"", ""Canceled"", ""CancelDate"", ""CancelComments"", 
		""Obsolete"", ""ObsoleteDate"", ""ObsoleteComments"", ""RetryDate"", ""RetryCount"" 
	FROM BCPublishingQueue WHERE 
		(""SourceSystemId"" = :pSourceSystemId AND ""TargetSystemId"" = :pTargetSystemId AND ""DocumentID"" = :pDocumentID AND 
		(""RevisionID"" = :pRevisionID OR ""RevisionID"" IS NULL AND :pRevisionID IS NULL) AND 
		(""RenderOptions"" = :pRenderOptions OR ""RenderOptions"" IS NULL AND :pRenderOptions IS NULL) AND 
		(""PublishOptions"" = :pPublishOptions OR ""PublishOptions"" IS NULL AND :pPublishOptions IS NULL) AND 
		""JobName"" = :pJobName AND ""RequestUserName"" = :pRequestUserName) AND 
		((""Processed"" = 0 AND ""Published"" = 0 AND ""Canceled"" = 0 AND ""Obsolete"" = 0) OR 
		(""Processed"" = 1 AND ""Published"" = 0 AND ""Canceled"" = 0 AND ""Obsolete"" = 0))";

        /// <summary>
        /// Column list shared by the read queries. $(CustomColumns) follows RetryCount with no
        /// comma, so any replacement that adds columns must begin with its own comma.
        /// </summary>
        private const string Columns = @"""ID"", ""JobName"", ""SourceSystemId"", ""TargetSystemId"", ""DocumentID"", ""DocumentPath"", ""RevisionID"", ""Revision"", ""RequestUserName"", ""RequestDate"", ""PublishOptions"", ""RenderOptions"", ""Processed"", ""ProcessDate"", ""ProcessComments"", ""Published"", ""Canceled"", ""CancelDate"", ""CancelComments"", ""Obsolete"", ""ObsoleteDate"", ""ObsoleteComments"", ""RetryDate"", ""RetryCount""$(CustomColumns)";

        /// <summary>
        /// {0} is the ORDER BY expression. {1} sits right after the table name, so it must carry
        /// its own WHERE keyword if it filters. :MinRow is exclusive and :MaxRow is inclusive:
        /// MinRow 20 with MaxRow 30 returns rows 21 to 30. The roles of {0} and {1} are swapped
        /// relative to GetRows.
        /// </summary>
        public const string GetRowsPage = "select " + Columns + " from ( select " + Columns + ", ROW_NUMBER() OVER( order by {0} ) rn from BCPublishingQueue {1} ) where rn > :MinRow and rn <= :MaxRow";

        /// <summary>
        /// Unpaged read: {0} is the filter clause, including WHERE, and {1} is the sort.
        /// </summary>
        public const string GetRows = @"SELECT " + Columns + @" FROM BCPublishingQueue {0} ORDER BY {1}";

        /// <summary>
        /// Counts every row of the table, since the text has no filter placeholder.
        /// </summary>
        public const string CountRows = @"SELECT COUNT(*) FROM BCPublishingQueue";

        /// <summary>
        /// {0} stands where the ID value or a bind name goes.
        /// </summary>
        public const string GetById = @"SELECT " + Columns + @" FROM BCPublishingQueue WHERE ID = {0}";

        /// <summary>
        /// Oracle's || treats NULL as an empty string. So on a row with no log the result is just
        /// {0`}, and otherwise {0} is added to the end of the existing text.
        /// </summary>
        public const string AppendProcessLog = @" UPDATE BCPublishingQueue
             SET BCPublishingQueue.""ProcessLog"" = NVL(BCPublishingQueue.""ProcessLog"", '')
                || {0}
                WHERE ID = {1}";

        /// <summary>
        /// Overwrites every standard column of the row whose ID is :pid. Custom columns are not in
        /// the SET list, so they keep their stored values.
        /// </summary>
        public const string Update =
            @" UPDATE BCPublishingQueue
        SET   ""JobName""          = :pJobName         ,
              ""SourceSystemId""   = :pSourceSystemId  ,
              ""TargetSystemId""   = :pTargetSystemId  ,
              ""DocumentID""       = :pDocumentID      ,
              ""DocumentPath""     = :pDocumentPath    ,
              ""RevisionID""       = :pRevisionID      ,
              ""Revision""         = :pRevision        ,
              ""RequestUserName""  = :pRequestUserName ,
              ""RequestDate""      = :pRequestDate     ,
              ""PublishOptions""   = :pPublishOptions  ,
              ""RenderOptions""    = :pRenderOptions   ,
              ""Processed""        = :pProcessed       ,
              ""ProcessDate""      = :pProcessDate     ,
              ""ProcessComments""  = :pProcessComments ,
              ""Published""        = :pPublished       ,
              ""Canceled""         = :pCanceled        ,
              ""CancelDate""       = :pCancelDate      ,
              ""CancelComments""   = :pCancelComments  ,
              ""Obsolete""         = :pObsolete        ,
              ""ObsoleteDate""     = :pObsoleteDate    ,
              ""ObsoleteComments"" = :pObsoleteComments,
              ""RetryDate""        = :pRetryDate       ,
              ""RetryCount""       = :pRetryCount
              WHERE ""ID""         = :pid";


        /// <summary>
        /// ID is left out because the database assigns it and hands it back through RETURNING ID
        /// INTO :pid, an output bind. Both tokens follow the last standard column with no comma.
        /// Each replacement must therefore begin with a comma, and the two lists must agree in
        /// count and order.
        /// </summary>
        public const string Insert =
            @" INSERT
                INTO BCPublishingQueue
                (
                ""JobName""         ,
                ""SourceSystemId""  ,
                ""TargetSystemId""  ,
                ""DocumentID""      ,
                ""DocumentPath""    ,
                ""RevisionID""      ,
                ""Revision""        ,
                ""RequestUserName"" ,
                ""RequestDate""     ,
                ""PublishOptions""  ,
                ""RenderOptions""   ,
                ""Processed""       ,
                ""ProcessDate""     ,
                ""ProcessComments"" ,
                ""Published""       ,
                ""Canceled""        ,
                ""CancelDate""      ,
                ""CancelComments""  ,
                ""Obsolete""        ,
                ""ObsoleteDate""    ,
                ""ObsoleteComments"",
                ""RetryDate""       ,
                ""RetryCount""						
                $(CustomColumns))
                VALUES
                (
                :pJobName         ,
                :pSourceSystemId  ,
                :pTargetSystemId  ,
                :pDocumentID      ,
                :pDocumentPath    ,
                :pRevisionID      ,
                :pRevision        ,
                :pRequestUserName ,
                :pRequestDate     ,
                :pPublishOptions  ,
                :pRenderOptions   ,
                :pProcessed       ,
                :pProcessDate     ,
                :pProcessComments ,
                :pPublished       ,
                :pCanceled        ,
                :pCancelDate      ,
                :pCancelComments  ,
                :pObsolete        ,
                :pObsoleteDate    ,
                :pObsoleteComments,
                :pRetryDate       ,
                :pRetryCount				
                $(CustomColumnValues))
            RETURNING ID
                INTO :pid";
    }

}
