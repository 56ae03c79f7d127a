using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using FenveTor.EnterpriseService.Data.Publishing.Incremental;

namespace FenveTor.EnterpriseService.Data.Sql.Publishing.Incremental
{
	/// <summary>
	/// SQL compliant implementation of <see cref="IIncrementalPublishingDao"/> interface, also inheriting
	/// <see cref="DbIncrementalPublishingDao"/> which partially implements persistence aspect of DAO.
	/// </summary>
    public sealed class SqlIncrementalPublishingDao : DbIncrementalPublishingDao
    {
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="facade">The data access facade helper instance.</param>
        public SqlIncrementalPublishingDao(SqlDaoFacade facade): base(facade)
		{
		}

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		/// <returns>Ready-to-use SQL query string, provides row number selection.</returns>
		protected override string GetSelectJobExecPagingCommand()
		{
			// Result index starts from "Start"
			// Result index ends at "Start+Limit"
			return @"WITH BCPublishingIncItemRN AS ( 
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

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		/// <returns>Ready-to-use SQL query string, selects all items of the execution ordered by priority.</returns>
		protected override string GetAllItemsCoreCommand()
		{
			// Items come back in ascending priority order; callers may rely on that order for
			// processing.
			return
				@"SELECT [ItemID],[PublishOptions],[RenderOptions],[Prio],[ItemName] FROM [BCPublishingIncItem] WHERE [ExecID]={0} ORDER BY [Prio] ASC";
		}

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		/// <param name="items">List of items to update.</param>
		/// <param name="useTransaction">
		///		Optional argument, defaults to false. Specifies whether current execution is should be dome within single transaction,
		///		or operate among database's default one
		///	</param>
		protected override void UpsertItemsCore(List<DbIncrementalPublishingItem> items, bool useTransaction = false)
		{
			using (var connect = new SqlConnection(ConnectionString))
			{
				connect.Open();
				SqlTransaction trans = null;
				try
				{
					// Without a transaction each batch commits on its own, so a failure leaves
					// earlier batches stored.
					if (useTransaction)
					{
						trans = connect.BeginTransaction();
					}
					// Each round trip carries at most 20 items; with six parameters per item that
					// is 120 parameters per command. For example, 45 items run as batches of 20,
					// 20 and 5.
					int batchSize = 20;
					for (int cursor = 0; cursor < items.Count; cursor += batchSize)
					{
						var sb = new StringBuilder();
						using (var dboCommand = CreateDbCommand(connect, trans, timeout: 120))
						{
							sb.AppendLine("BEGIN");

							int batchCounter = 0;
							// The last batch may run past the list end; the bounds check below
							// skips those indexes.
							for (int i = cursor; i < cursor + batchSize; i++)
							{
								if (i < items.Count)
								{
									var item = items[i];
									// Null entries are skipped, so a batch of only nulls still
									// sends an empty BEGIN END block.
									if (item != null)
									{
										// Delete then insert acts as an upsert keyed on ExecID and
										// ItemID, so re-sending an item replaces it rather than
										// duplicating it. Format slots 4 and 5 are the ExecID and
										// ItemId parameters, added last.
										sb.AppendFormat("DELETE FROM BCPublishingIncItem WHERE ExecID={4} AND ItemID={5};\r\n" + "INSERT INTO BCPublishingIncItem (ExecID,ItemID,PublishOptions,RenderOptions,Prio,ItemName) VALUES ({4},{5},{0},{1},{2},{3});\r\n", new object[]
                                        {
                                            base.AddParameterWithValue(dboCommand, "p" + batchCounter++, item.PublishOptions + string.Empty),
                                            base.AddParameterWithValue(dboCommand, "p" + batchCounter++, item.RenderOptions + string.Empty),
                                            base.AddParameterWithValue(dboCommand, "p" + batchCounter++, item.Priority),
                                            base.AddParameterWithValue(dboCommand, "p" + batchCounter++, item.Name),
                                            base.AddParameterWithValue(dboCommand, "p" + batchCounter++, item.ExecID),
                                            base.AddParameterWithValue(dboCommand, "p" + batchCounter++, item.ItemId)
                                        });
									}
								}
							}

							sb.AppendLine("END; ");
							dboCommand.CommandText = sb.ToString();
							dboCommand.ExecuteNonQuery();
						}
					}

					if (trans != null)
					{
						trans.Commit();
					}
				}
				catch
				{
					// Rollback only when a transaction was started; the original error is rethrown
					// either way.
					if (trans != null)
					{
						trans.Rollback();
					}
					throw;
				}
			}
		}

		/// <summary>
		/// Method of the abstract base class, overridden.
		/// </summary>
		/// <param name="jobName">An arbitrary job name.</param>
		/// <param name="sourceSystemId">Identifier of the source system.</param>
		/// <param name="targetSystemId">Identifier of the target sytsem.</param>
		/// <returns>The ID of the created record.</returns>
		protected override int GetJobExecIDCore(string jobName, string sourceSystemId, string targetSystemId)
		{
			// -1 is only returned if no exception is thrown and no value is read, which the shown
			// flow does not reach.
			int result = -1;
			using (var connect = new SqlConnection(this.ConnectionString))
			{
				connect.Open();
				SqlTransaction trans = null;
				try
				{
					trans = connect.BeginTransaction();
					// The existence check, insert and select run in one transaction, so the same
					// job name, source and target map to one ID across repeated calls.
					using (var command = new SqlCommand(@"
IF NOT EXISTS (SELECT ID FROM [BCPublishingIncExec] WHERE [JobName]=@jobname AND [SourceSystem]=@sourceSystem AND [TargetSystem]=@targetSystem)
BEGIN    
    INSERT INTO [BCPublishingIncExec] ([JobName],[SourceSystem],[TargetSystem],[JobBaseline]) VALUES (@jobname,@sourceSystem,@targetSystem,NULL);
END
SELECT ID FROM [BCPublishingIncExec] WHERE [JobName]=@jobname AND [SourceSystem]=@sourceSystem AND [TargetSystem]=@targetSystem;
", connect, trans))
					{
						command.Parameters.AddWithValue(@"@sourceSystem", sourceSystemId);
						command.Parameters.AddWithValue(@"@targetSystem", targetSystemId);
						command.Parameters.AddWithValue(@"@jobname", jobName);
						result = Convert.ToInt32(command.ExecuteScalar());
					}
					trans.Commit();
				}
				catch
				{
					if (trans != null)
					{
						trans.Rollback();
					}
					throw;
				}
			}
			return result;
		}
	}
}
