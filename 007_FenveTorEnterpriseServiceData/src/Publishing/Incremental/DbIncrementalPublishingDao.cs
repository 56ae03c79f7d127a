using System;
using System.Collections.Generic;
using System.Data;

using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts.DataContracts;

namespace FenveTor.EnterpriseService.Data.Publishing.Incremental
{
	/// <summary>
	/// Database access object for IncrementalPublishing features.
	/// </summary>
	public abstract class DbIncrementalPublishingDao : DbBaseDao
	{
		public class DbIncrementalPublishingItem
		{
			public int ExecID;
			public string ItemId;
			public string PublishOptions;
			public string RenderOptions;
			public int Priority;
			public string Name;
		}

		protected abstract int GetJobExecIDCore(string jobName, string sourceSystemId, string targetSystemId);
		protected abstract void UpsertItemsCore(List<DbIncrementalPublishingItem> items, bool useTransaction = false);
		protected abstract string GetAllItemsCoreCommand();
		protected abstract string GetSelectJobExecPagingCommand();
		protected DbIncrementalPublishingDao(DaoFacade facade) : base(facade)
		{
		}

		#region Public Methods
		/// <summary>
		/// Retrieves the ID of the specified job.
		/// </summary>
		/// <param name="jobName">Job name.</param>
		/// <param name="sourceSystem">DMS system from which articles are retrieved.</param>
		/// <param name="targetSystem">DMS system to which articles are published.</param>
		/// <returns>ID of the specified job.</returns>
		public int GetJobExecID(string jobName, MeridianSpecification sourceSystem, ExplorerSpecification targetSystem)
		{
			// A null argument is rejected before the try, so it reaches the caller as
			// ArgumentNullException without being wrapped or logged.
			if (sourceSystem == null) throw new ArgumentNullException("Incremental Publishing source system");
			if (targetSystem == null) throw new ArgumentNullException("Incremental Publishing target system");

			try
			{
				// Keys are trimmed and upper-cased, so spacing and casing differences map to the
				// same job. Example: category Db, store " docs ", server "srv1" gives
				// "DB|DOCS@SRV1".
				var sourceID = string.Format("{0}|{1}@{2}", sourceSystem.Category, sourceSystem.DataStore.Trim(), sourceSystem.Server.Trim()).ToUpperInvariant();
				var targetID = string.Format("{0}|{1}", targetSystem.Category, targetSystem.Name.Trim()).ToUpperInvariant();
				return GetJobExecIDCore(jobName, sourceID, targetID);
			}
			catch (Exception ex)
			{
				LogFacade.WriteError(ex, LogCategory.Database);

				// Failed to read job
				throw new InvalidOperationException("Failed to read Job details.", ex);
			}
		}

		/// <summary>
		/// Retrieves baseline time for the specified job.
		/// </summary>
		/// <param name="execID">ID of the job execution.</param>
		/// <returns>Baseline time of the specified job.</returns>
		public DateTime? GetJobBaseline(int execID)
		{
			try
			{
				return GetJobBaselineCore(execID);
			}
			catch (Exception ex)
			{
				LogFacade.WriteError(ex, LogCategory.Database);

				// Failed to read job
				throw new InvalidOperationException("Failed to read Job details.", ex);
			}
		}

		/// <summary>
		/// Sets baseline time for the specified job.
		/// </summary>
		/// <param name="execID">ID of the specified job.</param>
		/// <param name="baseline">Baseline time to be set for the specified job.</param>
		public void SetJobBaseline(int execID, DateTime? baseline)
		{
			// Unlike the getters, failures here are wrapped but not logged.
			try
			{
				SetJobBaselineCore(execID, baseline);
			}
			catch (Exception ex)
			{
				// Failed to set baseline
				throw new InvalidOperationException("Failed to set Job baseline.", ex);
			}
		}

		/// <summary>
		/// Inserts a collection of items into IncrementalPublishing item table.
		/// </summary>
		/// <param name="dbItems">The items to be inserted.</param>
		public virtual void UpsertItems(List<DbIncrementalPublishingItem> dbItems)
		{
			try
			{
				// Passed as false, so the subclass inserts items without a transaction; a failure
				// partway can leave earlier items stored.
				const bool useTransaction = false;
				this.UpsertItemsCore(dbItems, useTransaction);
			}
			catch (Exception ex)
			{
				// Failed to insert item 
				throw new InvalidOperationException("Failed to insert item into Incremental Publishing table.", ex);
			}
		}

		/// <summary>
		/// Retrieves the total count of items for the specified job.
		/// </summary>
		/// <param name="execID">ID of the specified job.</param>
		/// <returns>The total count of items for the specified job.</returns>
		public virtual int GetItemCount(int execID)
		{
			try
			{
				return this.GetItemCountCore(execID);
			}
			catch (Exception ex)
			{
				// Failed to retrieve item count
				throw new InvalidOperationException("Failed to retrieve item count from Incremental Publishing table.", ex);
			}
		}

		/// <summary>
		/// Retrieves all items for the specified job.
		/// </summary>
		/// <param name="execID">ID of the specified job.</param>
		/// <returns>List of all items for the specified job.</returns>
		public virtual List<DbIncrementalPublishingItem> GetAllItems(int execID)
		{
			try
			{
				return this.GetAllItemsCore(execID);
			}
			catch (Exception ex)
			{
				// Failed to retrieve items
				throw new InvalidOperationException("Failed to retrieve items from Incremental Publishing table.", ex);
			}
		}

		/// <summary>
		/// Removes the specified item.
		/// </summary>
		/// <param name="execID">ID of the job.</param>
		/// <param name="itemID">ID of the item to remove.</param>
		public virtual void RemoveItem(int execID, string itemID)
		{
			try
			{
				this.RemoveItemCore(execID, itemID);
			}
			catch (Exception ex)
			{
				// Failed to remove item
				throw new InvalidOperationException("Failed to remove item from Incremental Publishing table.", ex);
			}
		}

		#endregion Public Methods

		#region Core methods

		/// <summary>
		/// Retrieves the count of all items for the specified job.
		/// </summary>
		/// <param name="execID">ID of the specified job.</param>
		/// <returns>The count of all items for the specified job.</returns>
		protected int GetItemCountCore(int execID)
		{
			// -1 is returned only if the command callback never assigns a value.
			int itemCount = -1;

			this.ExecuteCommand(command =>
			{
				var execIDParam = this.AddParameterWithValue(command, "execIDParam", execID);
				command.CommandText = string.Format("SELECT COUNT(*) FROM BCPublishingIncItem WHERE ExecID={0}", execIDParam);

				itemCount = Convert.ToInt32(command.ExecuteScalar());
			});

			return itemCount;
		}

		/// <summary>
		/// Retrieves all items for the specified job.
		/// </summary>
		/// <param name="execID">ID of the specified job.</param>
		/// <returns>List of items for the specified job.</returns>
		protected List<DbIncrementalPublishingItem> GetAllItemsCore(int execID)
		{
			List<DbIncrementalPublishingItem> result = new List<DbIncrementalPublishingItem>();
			using (var connection = this.CreateAndOpenDbConnection())
			{
				IDbTransaction transaction = null;
				try
				{
					// This transaction is only read through and never committed; disposing the
					// connection releases it.
					transaction = connection.BeginTransaction();
					using (var command = this.CreateDbCommand(connection, transaction, 120))
					{
						var execIDParam = this.AddParameterWithValue(command, "execIDParam", execID);
						// The subclass command must contain a {0} placeholder for the exec id and
						// return columns in the order ItemId, PublishOptions, RenderOptions,
						// Priority, Name.
						command.CommandText = String.Format(this.GetAllItemsCoreCommand(), execIDParam);
						using (var reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								DbIncrementalPublishingItem DbArticle = new DbIncrementalPublishingItem()
								{
									ExecID = execID,
									ItemId = GetString(reader, 0, string.Empty),
									PublishOptions = GetString(reader, 1, string.Empty),
									RenderOptions = GetString(reader, 2, string.Empty),
									Priority = GetInt32(reader, 3, 1),
									Name = GetString(reader, 4, string.Empty),
								};

								result.Add(DbArticle);
							}
						}
					}
				}
				catch
				{
					if (transaction != null)
					{
						transaction.Rollback();
					}

					throw;
				}
			}

			return result;
		}

		/// <summary>
		/// Removes the specified item.
		/// </summary>
		/// <param name="execID">ID of the job.</param>
		/// <param name="itemID">ID of the item to remove.</param>
		protected void RemoveItemCore(int execID, string itemID)
		{
			using (var connection = this.CreateAndOpenDbConnection())
			{
				using (var transaction = connection.BeginTransaction())
				{
					try
					{
						using (var command = this.CreateDbCommand(connection, transaction))
						{
							string execIDParam = this.AddParameterWithValue(command, "execIDParam", execID);
							string itemIDParam = this.AddParameterWithValue(command, "itemID", itemID);
							command.CommandText = string.Format("DELETE FROM BCPublishingIncItem WHERE ExecID={0} AND ItemID={1}", execIDParam, itemIDParam);
							command.ExecuteNonQuery();
						}

						transaction.Commit();
					}
					catch
					{
						// The transaction is created by the using statement, so it is never null
						// at this point.
						if (transaction != null)
						{
							transaction.Rollback();
						}

						throw;
					}
				}
			}
		}

		/// <summary>
		/// Retrieves the baseline of a job.
		/// </summary>
		/// <param name="execID">ID of the job to retrieve.</param>
		/// <returns>Baseline of the job.</returns>
		protected DateTime? GetJobBaselineCore(int execID)
		{
			DateTime? baseline = null;

			using (var connection = this.CreateAndOpenDbConnection())
			{
				IDbTransaction transaction = null;
				try
				{
					transaction = connection.BeginTransaction();
					using (var command = this.CreateDbCommand(connection, transaction))
					{
						string execIDParam = this.AddParameterWithValue(command, "execID", execID);
						command.CommandText = String.Format("SELECT JobBaseline FROM BCPublishingIncExec WHERE ID={0}", execIDParam);

						var result = command.ExecuteScalar();
						// A NULL column or a missing row both give null. The stored value is
						// treated as UTC, to match how SetJobBaselineCore writes it.
						baseline = result is DateTime
								? new DateTime?(DateTime.SpecifyKind((DateTime)result, DateTimeKind.Utc))
								: null;
					}
				}
				catch
				{
					if (transaction != null)
					{
						transaction.Rollback();
					}

					throw;
				}

			}

			return baseline;
		}

		/// <summary>
		/// Sets the baseline of a job.
		/// </summary>
		/// <param name="execID">ID of the job to set.</param>
		/// <param name="baseline">Baseline of the specified job.</param>
		protected void SetJobBaselineCore(int execID, DateTime? baseline)
		{
			using (var connection = this.CreateAndOpenDbConnection())
			{
				IDbTransaction transaction = null;
				try
				{
					transaction = connection.BeginTransaction();
					using (var command = this.CreateDbCommand(connection, transaction))
					{
						string execIDParam = this.AddParameterWithValue(command, "execIDParam", execID);
						string baselineParam = null;
						if (baseline.HasValue)
						{
							// A local or unspecified time is converted to UTC before it is stored;
							// GetJobBaselineCore reads the value back as UTC.
							baselineParam = this.AddParameterWithValue(command, "baseline", baseline.Value.ToUniversalTime());
						}
						else
						{
							// A null baseline is written as DBNull to clear the column.
							baselineParam = this.AddParameterWithValue(command, "baseline", DBNull.Value);
						}
						command.CommandText = string.Format("UPDATE BCPublishingIncExec SET JobBaseline={0} WHERE ID={1}", baselineParam, execIDParam);
						command.ExecuteNonQuery();
					}

					transaction.Commit();
				}
				catch
				{
					if (transaction != null)
					{
						transaction.Rollback();
					}

					throw;
				}
			}
		}

		/// <summary>
		/// Retrieves pending documents for the specified job.
		/// </summary>
		/// <param name="execID">ID of the specified job.</param>
		/// <param name="startIndex">Start index to be used in paging.</param>
		/// <param name="pageSize">Page size to be used in paging.</param>
		/// <param name="totalCount">Total count of pending items for the specified job.</param>
		/// <returns>List of pending real time articles for the specified job.</returns>
		public List<DbIncrementalPublishingItem> GetPendingDocuments(int execID, int startIndex, int pageSize, out int totalCount)
		{
			try
			{
				totalCount = 0;
				List<DbIncrementalPublishingItem> list = new List<DbIncrementalPublishingItem>();
				using (var connection = this.CreateAndOpenDbConnection())
				{
					using (var command = this.CreateDbCommand(connection, null, 120))
					{
						string execIDParam = this.AddParameterWithValue(command, "execID", execID);
						string pageStartParam = this.AddParameterWithValue(command, "pageStart", startIndex);
						string pageSizeParam = this.AddParameterWithValue(command, "pageSize", pageSize);

						// The paging command must have placeholders {0} exec id, {1} start index
						// and {2} page size. Columns 1 and 2 are read as item id and name, so
						// column 0 is not used.
						command.CommandText = string.Format(this.GetSelectJobExecPagingCommand(), execIDParam, pageStartParam, pageSizeParam);

						using (var reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								DbIncrementalPublishingItem DbArticle = new DbIncrementalPublishingItem()
								{
									ExecID = execID,
									ItemId = GetString(reader, 1, string.Empty),
									Name = GetString(reader, 2, string.Empty),
								};
								list.Add(DbArticle);
							}
						}
					}
					// The count covers every item of the job, not just this page, so callers can
					// work out the number of pages. Example: 45 items with page size 20 gives
					// three pages.
					using (var command = this.CreateDbCommand(connection, null, CommandType.Text))
					{
						string execIDParam = this.AddParameterWithValue(command, "execID", execID);

						command.CommandText = string.Format("SELECT COUNT(*) FROM BCPublishingIncItem WHERE ExecID={0}", execIDParam);

						var result = command.ExecuteScalar();
						// totalCount stays 0 if the scalar is null.
						if (result != null)
						{
							totalCount = Convert.ToInt32(result);
						}
					}
				}
				return list;
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("Failed to retrieve pending items from Incremental Publishing table.", ex);
			}
		}

		/// <summary>
		/// Removes pending documents for the specified job.
		/// </summary>
		/// <param name="execID">ID of the specified job.</param>
		/// <param name="list">IDs of the items to remove; if <c>null</c>, all items of the job are removed.</param>
		public void RemovePendingDocuments(int execID, List<string> list)
		{
			try
			{
				using (var connection = this.CreateAndOpenDbConnection())
				{
					using (var command = this.CreateDbCommand(connection, null, CommandType.Text))
					{
						string execIDParam = this.AddParameterWithValue(command, "execIDParam", execID);
						// Each id is bound as its own parameter (itemIDParam0, itemIDParam1, ...)
						// so the IN list never contains raw values. An empty list produces "IN
						// ()", which is invalid SQL and ends up as InvalidOperationException.
						if (list != null)
						{
							var sb = new System.Text.StringBuilder();
							var index = 0;
							foreach (var item in list)
							{
								if (sb.Length > 0)
									sb.Append(",");
								sb.Append(this.AddParameterWithValue(command, "itemIDParam" + index, item));
								index++;
							}

							command.CommandText = string.Format("delete from BCPublishingIncItem where ExecID = {0} and ItemID in ({1})", execIDParam, sb.ToString());
						}
						else
						{
							// No transaction is used, so the delete commits on its own.
							command.CommandText = string.Format("DELETE FROM BCPublishingIncItem WHERE ExecID = {0}", execIDParam);
						}

						command.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException("Failed to remove pending items from Incremental Publishing table.", ex);
			}
		}

		/// <summary>
		/// Removes data for the specifed job.
		/// </summary>
		/// <param name="connection">Database connection.</param>
		/// <param name="transaction">Database transaction.</param>
		/// <param name="jobName">Name of the job to remvoe</param>
		public void RemoveDataForJobCore(System.Data.IDbConnection connection, IDbTransaction transaction, string jobName)
		{
			// Exec ids are collected first because the reader must be closed before the same
			// command and connection can run other statements.
			var execList = new List<int>(); //job execution
			using (var command = this.CreateDbCommand(connection, transaction))
			{
				var jobNameParam = this.AddParameterWithValue(command, "jobname", jobName);
				command.CommandType = CommandType.Text;

				//array of job runs
				command.CommandText = string.Format("SELECT ID FROM BCPublishingIncExec WHERE JobName={0}", jobNameParam);
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						execList.Add(reader.GetInt32(0));
					}
				}
				//delete jobs on the array
				foreach (var item in execList)
				{
					// This runs on the caller's connection and transaction, so the item deletes are
					// undone if the caller later rolls back.
					using (var itemCommand = this.CreateDbCommand(connection, transaction))
					{
						string execIDParam = this.AddParameterWithValue(itemCommand, "execIDParam", item);
						itemCommand.CommandText = string.Format("DELETE FROM BCPublishingIncItem WHERE ExecID = {0}", execIDParam);
						itemCommand.ExecuteNonQuery();
					}
				}

				// The exec rows are deleted only after their items, so no items are left pointing
				// at a deleted exec row.
				command.CommandText = string.Format("DELETE FROM BCPublishingIncExec WHERE JobName={0}", jobNameParam);
				command.ExecuteScalar();
			}
		}
		#endregion Core methods
	}
}
