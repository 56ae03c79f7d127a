/*
 * Oracle SQL for incremental publishing. It supplies paged and full item-list query templates,
 * writes item batches, and finds or creates the execution record for a job between a source and a
 * target system. The templates keep {0}, {1} and {2} slots for the caller to fill. UpsertItemsCore
 * and GetJobExecIDCore open their own connection and bind values through AddParameterWithValue.
 * GetJobExecIDCore always runs in a transaction, and UpsertItemsCore does so when asked; in both
 * cases the transaction is rolled back before the error is rethrown.
 */
using FenveTor.EnterpriseService.Data.Oracle.Supports;
using FenveTor.EnterpriseService.Data.Publishing.Incremental;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace FenveTor.EnterpriseService.Data.Oracle.Publishing.Incremental
{
  public class OracleIncrementalPublishingDao : DbIncrementalPublishingDao
  {
    public OracleIncrementalPublishingDao(OracleDaoFacade facade) : base(facade)
    {
    }
    /// <summary>
    /// Returns a template where {0} is the execution ID, {1} the number of rows to skip and {2} the
    /// page size. Rows are numbered by ItemName, so {1} = 20 and {2} = 10 return rows 21 to 30.
    /// </summary>
    protected override string GetSelectJobExecPagingCommand()
    {
      /*The Adapted Paging Mechanism via ROWNUMBER */
      return @"SELECT 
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
              WHERE rn > {1} AND rn <= {1} + {2}"        ;
    }
    protected override string GetAllItemsCoreCommand()
    {
      // Prio is quoted, so Oracle matches that exact mixed-case column name. Items come back with
      // the lowest priority value first.
      return @" SELECT ItemID,PublishOptions,RenderOptions,""Prio"",ItemName FROM BCPublishingIncItem WHERE ExecID={0} ORDER BY ""Prio"" ASC";
    }
    /// <summary>
    /// Writes items in blocks of 20. Each block is one anonymous PL/SQL command that deletes and
    /// reinserts every item by ExecID and ItemID. For example, 45 items run as three commands
    /// covering items 0-19, 20-39 and 40-44. Without useTransaction, earlier blocks are not rolled
    /// back by this method when a later block fails.
    /// </summary>
    protected override void UpsertItemsCore(List<DbIncrementalPublishingItem> items, bool useTransaction = false)
    {
      using (var connection = CreateAndOpenDbConnection())
      {
        IDbTransaction transaction = null;

        try
        {
          if (useTransaction)
          {
            transaction = connection.BeginTransaction();
          }

          int delta = 20;
          int i = 0;
          while (i < items.Count)
          {
            StringBuilder builder = new StringBuilder();
            using (var cmd = CreateDbCommand(connection, transaction, 120))
            {
              builder.AppendLine("BEGIN");
              int paramIdx = 0;
              // j runs past items.Count in the last block; the bound check below skips those
              // slots, and null items are skipped as well.
              for (int j = i; j < (i + delta); j++)
              {
                if (j < items.Count)
                {
                  var item = items[j];
                  if (item != null)
                  {
                    // Each item binds six parameters named p0, p1 and so on, counting from zero in
                    // each block, so a full block uses p0 to p119. {4} and {5} are ExecID and
                    // ItemId, and both statements reuse them.
                    builder.AppendFormat(@"DELETE FROM BCPublishingIncItem WHERE ExecID={4} AND ItemID={5};
INSERT INTO BCPublishingIncItem (ExecID,ItemID,PublishOptions,RenderOptions,""Prio"", ItemName) VALUES ({4},{5},{0},{1},{2}, {3}); 
", AddParameterWithValue(cmd, "p" + (paramIdx++).ToString(), item.PublishOptions + string.Empty),
                                 AddParameterWithValue(cmd, "p" + (paramIdx++).ToString(), item.RenderOptions + string.Empty),
                                 AddParameterWithValue(cmd, "p" + (paramIdx++).ToString(), item.Priority),
                                 AddParameterWithValue(cmd, "p" + (paramIdx++).ToString(), item.Name),
                                 AddParameterWithValue(cmd, "p" + (paramIdx++).ToString(), item.ExecID),
                                 AddParameterWithValue(cmd, "p" + (paramIdx++).ToString(), item.ItemId)
                                 );
                  }
                }
              }

              builder.AppendLine("END; ");
              cmd.CommandText = builder.ToString();
              cmd.ExecuteNonQuery();
            }
            //Skip to the next batch
            i += delta;
          }

          if (transaction != null)
          {
            transaction.Commit();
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
    }

    /// <summary>
    /// Looks up the execution ID for the job and system pair and inserts a new row if none exists,
    /// both inside one transaction. A result of -1 marks not found.
    /// </summary>
    protected override int GetJobExecIDCore(string jobName, string sourceSystemId, string targetSystemId)
    {
      int result = -1;
      using (var connection = CreateAndOpenDbConnection())
      {
        var transaction = connection.BeginTransaction();
        try
        {
          using (var command = this.CreateDbCommand(connection, transaction))
          {
            string parmSourceSystem = AddParameterWithValue(command, "sourceSystem", sourceSystemId);
            string parmTargetSystem = AddParameterWithValue(command, "targetSystem", targetSystemId);
            string parmJobName = AddParameterWithValue(command, "jobname", jobName);
            command.CommandText = string.Format("SELECT ID FROM BCPublishingIncExec WHERE JobName ={0} AND SourceSystem={1} AND TargetSystem={2}", parmJobName, parmSourceSystem, parmTargetSystem);
            var obj = command.ExecuteScalar();
            // ExecuteScalar returns null when no row matches, and Convert.ToInt32 handles the
            // numeric type Oracle returns.
            if (obj != null)
            {
              result = Convert.ToInt32(obj);
            }
          }

          if (result == -1)
          {
            using (var command = this.CreateDbCommand(connection, transaction))
            {
              string parmSourceSystem = AddParameterWithValue(command, "sourceSystem", sourceSystemId);
              string parmTargetSystem = AddParameterWithValue(command, "targetSystem", targetSystemId);
              string parmJobName = AddParameterWithValue(command, "jobname", jobName);

              IDbDataParameter idParameter = command.CreateParameter();
              idParameter.ParameterName = ":pid";
              idParameter.DbType = DbType.Int32;
              // The RETURNING ID INTO clause fills this parameter with the new row's ID;
              // JobBaseline starts as NULL.
              idParameter.Direction = ParameterDirection.ReturnValue;
              command.Parameters.Add(idParameter);


              command.CommandText = string.Format(@"INSERT INTO BCPublishingIncExec
(JobName,SourceSystem,TargetSystem,JobBaseline)
VALUES ({0},{1},{2},NULL) RETURNING ID INTO {3} ",
         parmJobName, parmSourceSystem, parmTargetSystem, idParameter.ParameterName);
              command.ExecuteScalar();
              // The direct cast requires the returned value to be a boxed int.
              result = (int)idParameter.Value;
            }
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
      return result;
    }
  }
}
