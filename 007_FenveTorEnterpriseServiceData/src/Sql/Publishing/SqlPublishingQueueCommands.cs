/*
 * SQL Server counterpart of the Oracle queue commands. It uses bracketed columns, @ parameters,
 * and the same $(CustomColumns) and $(CustomColumnValues) tokens, which must be replaced before
 * the text runs.
 */
namespace FenveTor.EnterpriseService.Data.Sql.Publishing
{
    internal static class SqlPublishingQueueCommands
    {
        /// <summary>
        /// Holds only the name of a stored procedure, not SQL text.
        /// </summary>
        public const string SelectDuplicatesProcedure = "sp_BCSelectDuplInPubQueue";

        /// <summary>
        /// Matches only job, source, target and document. It ignores revision, options and
        /// requesting user, unlike the Oracle query. It keeps entries that are not yet published,
        /// canceled or obsolete, whether processed or not.
        /// </summary>
        public const string SelectDuplicatesLightCmd = @"SELECT
	[ID], [JobName], [SourceSystemId], [TargetSystemId], [DocumentID], [DocumentPath], [RevisionID], 
	[Revision], [RequestUserName], [RequestDate], [PublishOptions], [RenderOptions], [Processed], 
	[ProcessDate], [ProcessComments], [Published], [Canceled], [CancelDate], [CancelComments], 
	[Obsolete], [ObsoleteDate], [ObsoleteComments], [RetryDate], [RetryCount]
	FROM[BCPublishingQueue] 
WHERE
(
	JobName = @JobName AND [SourceSystemId] = @SourceSystemId AND [TargetSystemId] = @TargetSystemId AND 
	[DocumentID] = @DocumentID
) AND
(
	([Processed] = 0 AND [Published] = 0 AND [Canceled] = 0 AND [Obsolete] = 0) OR
	([Processed] = 1 AND [Published] = 0 AND [Canceled] = 0 AND [Obsolete] = 0)
)";

        /// <summary>
        /// $(CustomColumns) follows RetryCount with no comma, so its replacement must supply a
        /// leading comma.
        /// </summary>
        private const string Columns = @"[ID], [JobName], [SourceSystemId], [TargetSystemId], [DocumentID], [DocumentPath], [RevisionID], [Revision], [RequestUserName], [RequestDate], [PublishOptions], [RenderOptions], [Processed], [ProcessDate], [ProcessComments], [Published], [Canceled], [CancelDate], [CancelComments], [Obsolete], [ObsoleteDate], [ObsoleteComments], [RetryDate], [RetryCount]$(CustomColumns)";

        public const string CountRows = @"SELECT COUNT(*) FROM [BCPublishingQueue]";

        /// <summary>
        /// {0} is a filter clause with its own WHERE, and {1} is the sort.
        /// </summary>
        public const string GetRows = @"SELECT " + Columns + @" FROM [BCPublishingQueue] {0} ORDER BY {1}";

        public const string GetRowsPage = @"WITH BCPublishingQueueRN AS (SELECT ROW_NUMBER() OVER(ORDER BY {1}) AS RowNum, " + Columns + @" FROM [BCPublishingQueue] {0}) SELECT * FROM BCPublishingQueueRN WHERE RowNum BETWEEN ((@PageNumber - 1) * @PageSize + 1) AND @PageNumber * @PageSize";

        /// <summary>
        /// The two tokens must list matching columns and values, each with a leading comma.
        /// SCOPE_IDENTITY returns the identity created in this batch, cast to int, as the new ID.
        /// </summary>
        public const string Insert = @"INSERT INTO [BCPublishingQueue] 
(
	[JobName], [SourceSystemId], [TargetSystemId], [DocumentID], [DocumentPath], 
	[RevisionID], [Revision], [RequestUserName], [RequestDate], [PublishOptions], [RenderOptions], 
	[Processed], [ProcessDate], [ProcessComments], [Published], [Canceled], [CancelDate], 
	[CancelComments], [Obsolete], [ObsoleteDate], [ObsoleteComments], [RetryDate], [RetryCount]
$(CustomColumns)) VALUES (
	@JobName, @SourceSystemId, @TargetSystemId, @DocumentID, @DocumentPath, 
	@RevisionID, @Revision, @RequestUserName, @RequestDate, @PublishOptions, @RenderOptions, 
	@Processed, @ProcessDate, @ProcessComments, @Published, @Canceled, @CancelDate, 
	@CancelComments, @Obsolete, @ObsoleteDate, @ObsoleteComments, @RetryDate, @RetryCount
$(CustomColumnValues)
);
SELECT CAST(SCOPE_IDENTITY() AS int);";

        public const string Update = @"UPDATE [BCPublishingQueue] SET 
	[JobName] = @JobName, [SourceSystemId] = @SourceSystemId, [TargetSystemId] = @TargetSystemId, 
	[DocumentID] = @DocumentID, [DocumentPath] = @DocumentPath, 
	[RevisionID] = @RevisionID, [Revision] = @Revision, 
	[RequestUserName] = @RequestUserName, [RequestDate] = @RequestDate,
	[PublishOptions] = @PublishOptions, [RenderOptions] = @RenderOptions, [Processed] = @Processed, 
	[ProcessDate] = @ProcessDate, [ProcessComments] = @ProcessComments, [Published] = @Published, 
	[Canceled] = @Canceled, [CancelDate] = @CancelDate, [CancelComments] = @CancelComments, 
	[Obsolete] = @Obsolete, [ObsoleteDate] = @ObsoleteDate, [ObsoleteComments] = @ObsoleteComments, 
	[RetryDate] = @RetryDate, [RetryCount] = @RetryCount 
WHERE [ID] = @ID";

        /// <summary>
        /// IsNull turns a NULL log into '' before appending. Under the default setting, NULL + text
        /// yields NULL, which would lose the appended text.
        /// </summary>
        public const string AppendProcessLog = @"UPDATE [BCPublishingQueue] SET [ProcessLog] = (SELECT IsNull([ProcessLog], '') FROM [BCPublishingQueue] WHERE [ID] = @ID) + @ProcessLog WHERE [ID] = @ID";

        /// <summary>
        /// {0} stands where the ID value or a bind name goes.
        /// </summary>
        public const string GetById = @"SELECT " + Columns + @" FROM [BCPublishingQueue] WHERE [ID] = {0}";
    }
}
