using System;

namespace FenveTor.EnterpriseService.Contracts.Exceptions
{
    /// <summary>
    /// A query could not be run against the database (connection or provider failure).
    /// </summary>
    [Serializable]
    public class QueryExecutionDataAccessException : Exception
    {
        public QueryExecutionDataAccessException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A query ran but failed (the database refused the statement).
    /// </summary>
    [Serializable]
    public class QueryExecutionFailedException : Exception
    {
        public QueryExecutionFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
