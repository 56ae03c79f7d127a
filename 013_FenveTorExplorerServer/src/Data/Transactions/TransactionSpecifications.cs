namespace FenveTor.ExplorerServer.Data.Transactions
{
    /// <summary>
    /// Defines the action to do if a transaction already exists
    /// </summary>
    public enum TransactionSpecifications
    {
        /// <summary>
        /// Required option when you begin a transaction with <see cref="DataConnection.BeginTransaction()" />
        /// </summary>
        Required,
        /// <summary>
        /// RequiredNew option when you want to terminate all existing transactions and create a new one
        /// </summary>
        RequiredNew,
        // Joins the ambient transaction of the thread when there is one.
        Propagate
    }
}
