/*
 * SQL Server text for incremental publishing runs and their items. It uses named @ parameters,
 * except where {n} placeholders are filled in before execution.
 */
namespace FenveTor.EnterpriseService.Data.Sql.Publishing.Incremental
{
    internal static class SqlIncrementalPublishingCommands
    {
        /// <summary>
        /// Creates the run row for this job, source and target if none exists, then reads its ID.
        /// One batch thus both registers and looks up the run. The existence check and the insert
        /// are separate statements.
        /// </summary>
        public const string SelectJobExec = @"
IF NOT EXISTS (SELECT ID FROM [BCPublishingIncExec] WHERE [JobName]=@jobname AND [SourceSystem]=@sourceSystem AND [TargetSystem]=@targetSystem)
BEGIN    
    INSERT INTO [BCPublishingIncExec] ([JobName],[SourceSystem],[TargetSystem],[JobBaseline]) VALUES (@jobname,@sourceSystem,@targetSystem,NULL);
END
SELECT ID FROM [BCPublishingIncExec] WHERE [JobName]=@jobname AND [SourceSystem]=@sourceSystem AND [TargetSystem]=@targetSystem;
";

        /// <summary>
        /// Updates the item when a row with this ExecID and ItemID exists, and inserts it
        /// otherwise. This is the same outcome as the Oracle UpsertItem.
        /// </summary>
        public const string UpsertItem = @"IF EXISTS (SELECT ID FROM [BCPublishingIncItem] WHERE [ExecID]=@execID AND ItemID=@itemID)
    UPDATE [BCPublishingIncItem] SET [PublishOptions]=@publish, [RenderOptions]=@render, [Prio]=@prio, [ItemName]=@ItemName  WHERE [ExecID]=@execID AND ItemID=@itemID;
ELSE
    INSERT INTO [BCPublishingIncItem] ([ExecID],[ItemID],[PublishOptions],[RenderOptions],[Prio], [ItemName]) VALUES (@execID,@itemID,@publish,@render,@prio, @ItemName);";

        /// <summary>
        /// {0} is the run ID. Items come back in ascending Prio order.
        /// </summary>
        public const string SelectItemForExecID = @"SELECT [ItemID],[PublishOptions],[RenderOptions],[Prio],[ItemName] FROM [BCPublishingIncItem] WHERE [ExecID]={0} ORDER BY [Prio] ASC";

        /// <summary>
        /// {1} is the number of rows to skip and {2} is the page size, with items ordered by name.
        /// For example, {1}=0 and {2}=50 returns rn 1 to 50.
        /// </summary>
        public const string SelectJobExecPaging =
@"WITH BCPublishingIncItemRN AS ( 
	            select 
		            ID, 
                    ItemID, 
                    ItemName,
		            ROW_NUMBER() OVER(ORDER BY ItemName ASC) AS rn
	            from BCPublishingIncItem
	            where ExecID = {0}
            ) 
            select * FROM BCPublishingIncItemRN where rn > {1} AND rn <= {1} + {2}";
    }
}
