/*
 * Vendor-neutral SQL for incremental publishing: counting and deleting a run's items, and reading
 * or setting the run's JobBaseline.
 */
namespace FenveTor.EnterpriseService.Data.Publishing.Incremental
{
    public static class DbIncrementalPublishingCommands
    {
        public const string SelectCountItemForExecID = "SELECT COUNT(*) FROM BCPublishingIncItem WHERE ExecID={0}";

        public const string SelectJobExecBaseline = "SELECT JobBaseline FROM BCPublishingIncExec WHERE ID={0}";
        public const string UpdateJobExecInfo = "UPDATE BCPublishingIncExec SET JobBaseline={0} WHERE ID={1}";

        public const string DeleteItem = "DELETE FROM BCPublishingIncItem WHERE ExecID={0} AND ItemID={1}";
        public const string DeleteItems = "DELETE FROM BCPublishingIncItem WHERE ExecID = {0}";
        /// <summary>
        /// {1} must be a ready-made, comma-separated list of item IDs. An empty list produces "IN
        /// ()", which is not valid SQL.
        /// </summary>
        public const string DeleteItemsByID = "delete from BCPublishingIncItem where ExecID = {0} and ItemID in ({1})";
    }
}
