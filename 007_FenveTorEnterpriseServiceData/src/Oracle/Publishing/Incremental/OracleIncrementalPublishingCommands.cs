/*
 * Holds Oracle SQL for incremental publishing runs. A run row in BCPublishingIncExec is identified
 * by job name, source and target system. Its items live in BCPublishingIncItem and point back to
 * the run through ExecID. The {n} placeholders are filled in before execution.
 */
namespace FenveTor.EnterpriseService.Data.Oracle.Publishing.Incremental
{
    public static class OracleIncrementalPublishingCommands
    {
        public const string SelectJobExec = "SELECT ID FROM BCPublishingIncExec WHERE JobName ={0} AND SourceSystem={1} AND TargetSystem={2}";

        /// <summary>
        /// {1} is the number of rows to skip and {2} is the page size, with items ordered by name.
        /// For example, {1}=20 and {2}=10 returns rn 21 to 30.
        /// </summary>
        public const string SelectJobExecPaging = @"SELECT 
                ID, 
                ItemID, 
                ItemName
              FROM (SELECT 
                    ID, 
                    ItemID, 
                    ItemName,
                    ROW_NUMBER() OVER( order by ItemName ASC ) rn
                  FROM BCPublishingIncItem 
                  WHERE ExecID ={0})
              WHERE rn > {1} AND rn <= {1} + {2}";

        /// <summary>
        /// {3} receives the generated ID through RETURNING INTO, so it has to be an output bind.
        /// </summary>
        public const string InsertJobExec = @"INSERT INTO BCPublishingIncExec
(JobName,SourceSystem,TargetSystem,JobBaseline)
VALUES ({0},{1},{2},NULL) RETURNING ID INTO {3} ";

        /// <summary>
        /// Tries an update first and inserts only when SQL%ROWCOUNT shows that no row matched
        /// ExecID and ItemID. Placeholders {0} to {5} appear in both statements. "Prio" is quoted,
        /// so its case must match the column exactly.
        /// </summary>
        public const string UpsertItem =
            @"BEGIN
               UPDATE BCPublishingIncItem SET PublishOptions={0}, RenderOptions={1}, ""Prio""={2}, ItemName={3}  
                 WHERE ExecID={4} AND ItemID={5};
               IF (SQL%ROWCOUNT = 0 ) then 
                 INSERT INTO BCPublishingIncItem (ExecID,ItemID,PublishOptions,RenderOptions,""Prio"", ItemName) VALUES ({4},{5},{0},{1},{2}, {3}); 
               END if;
             END; ";

        public const string SelectItemForExecID = @" SELECT ItemID,PublishOptions,RenderOptions,""Prio"",ItemName FROM BCPublishingIncItem WHERE ExecID={0} ORDER BY ""Prio"" ASC";
    }
}
