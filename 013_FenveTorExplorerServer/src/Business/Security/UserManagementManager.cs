/*
 * Makes sure that enterprise users and groups have matching explorer records, and fetches explorer
 * groups for a list of enterprise groups, each call in a transaction of its own. The two group
 * methods commit that transaction after the DAO call and return the DAO's result.
 */
using System.Collections.Generic;
using FenveTor.Logging;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Business.Security
{
    public class UserManagementManager : Business.Core.BusinessManagerBase, IUserManagementManager
    {
        public UserManagementManager(IDaoFacade daoFacade, ILogger logger) : base(daoFacade, logger)
        { }

        public int EnsureExplorerUserExists(EnterpriseUser user)
        {
            int ident = -1;
            using (DbWrappedTransactionBase trx = BeginTransaction(TransactionSpecifications.RequiredNew))
            {
                // Only the user's name is passed to the DAO, together with the transaction object
                // itself.
                ident = UserManagementDao.EnsureExplorerUserExists2(user.Name, trx);
            }
            return ident;
        }

        public DbExplorerUserGroup EnsureExplorerUserGroupExists(EnterpriseUserGroup group)
        {
            DbExplorerUserGroup retGroup = null;
            using (DbWrappedTransactionBase trx = BeginTransaction(TransactionSpecifications.RequiredNew))
            {
                retGroup = UserManagementDao.EnsureExplorerUserGroupExists(group);
                trx.Commit();
            }
            return retGroup;
        }

        public List<DbExplorerUserGroup> GetExplorerUserGroups(List<EnterpriseUserGroup> groups)
        {
            // This empty list is replaced by the DAO's result.
            List<DbExplorerUserGroup> retGroup = new List<DbExplorerUserGroup>();
            using (DbWrappedTransactionBase trx = BeginTransaction(TransactionSpecifications.RequiredNew))
            {
                retGroup = UserManagementDao.GetExplorerUserGroups(groups);
                trx.Commit();
            }
            return retGroup;
        }
    }
}
