/*
 * Bundles an open connection, an optional transaction and the facade that made them, so commands
 * can be created bound to both. Instances come only from the two factories or from subclasses.
 * Dispose releases the transaction first and then the connection. Commit is left to the caller,
 * through Transaction, before disposal.
 */
using System.Data;

namespace FenveTor.EnterpriseService.Data.Supports
{
	public class DbQueryScope : System.IDisposable
	{
		public IDbConnection Connection
		{
			get;
			set;
		}

		public IDbTransaction Transaction
		{
			get;
			set;
		}

		public DaoFacade Facade
		{
			get;
			set;
		}

		protected DbQueryScope()
		{
		}

		#region helpers ...................

		public static DbQueryScope CreateConnection(DaoFacade facade)
		{
			DbQueryScope scope = new DbQueryScope()
			{
				Facade = facade,
				Connection = facade.CreateAndOpenDbConnection()
			};
			return scope;
		}

		public static DbQueryScope CreateConnectionWithTransaction(DaoFacade facade)
		{
			DbQueryScope scope = CreateConnection(facade);
			// Beginning the transaction goes through the facade's retry policy. The connection is
			// opened first by CreateConnection.
			scope.Transaction = facade.RetryPolicy.Execute(scope.Connection.BeginTransaction);
			return scope;
		}

		public IDbCommand CreateCommand(int timeout = -1)
		{
			// Transaction is null for scopes made by CreateConnection, and in that case the
			// command runs outside any transaction.
			return Facade.CreateDbCommand(Connection, string.Empty, CommandType.Text, Transaction, timeout);
		}
		#endregion helpers ...................

		#region IDisposable Members

		public void Dispose()
		{
			// The transaction is disposed before the connection it belongs to. Nulling both makes
			// a second Dispose do nothing.
			if (Transaction != null)
			{
				Transaction.Dispose();
				Transaction = null;
			}

			if (Connection != null)
			{
				Connection.Dispose();
				Connection = null;
			}
		}

		#endregion
	}
}
