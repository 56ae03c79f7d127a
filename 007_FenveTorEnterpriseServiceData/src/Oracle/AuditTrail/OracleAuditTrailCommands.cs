/*
 * Holds Oracle SQL text for reading one page of audit trail rows. Callers fill {0} with a filter
 * condition and {1} with an ORDER BY expression before execution, then bind :PageIndex and
 * :PageSize.
 */
namespace FenveTor.EnterpriseService.Data.Oracle.AuditTrail
{

    public static class OracleAuditTrailCommands
    {
        public const string GetRowsPage = @"SELECT ID      ,
                  ActionName    ,
                  RepositoryName,
                  Context       ,
                  UserName      ,
                  UserFullName  ,
                  ActionArg1    ,
                  ActionArg2    ,
                  ActionArg3    ,
                  ActionDate    ,
                  ObjectID      ,
                  ObjectName    ,
                  ObjectPath    ,
                  OBJECTREVISION
                   FROM
                  (SELECT ID      ,
                    ActionName    ,
                    RepositoryName,
                    Context       ,
                    UserName      ,
                    UserFullName  ,
                    ActionArg1    ,
                    ActionArg2    ,
                    ActionArg3    ,
                    ActionDate    ,
                    ObjectID      ,
                    ObjectName    ,
                    ObjectPath    ,
                    OBJECTREVISION,
                    ROW_NUMBER() OVER( order by {1} ) rn
                     FROM BCAuditTrail WHERE {0}
                  )
                  WHERE rn BETWEEN :PageIndex AND (:PageIndex + :PageSize - 1)";

    }
}
