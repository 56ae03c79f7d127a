/*
 * Tracks which import source owns a document through the document's OWNER_SOURCE_ID system
 * property, where a value above zero means owned and zero or below means unowned. Setting claims
 * an unowned document inside a transaction, releasing clears the owner and records an audit-trail
 * entry, and the lookup resolves the stored ID to an import source record. Each method loads only
 * the properties it needs from the document revision. The constructor accepts a user manager but
 * passes only the DAO facade and logger to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.Explorer.Common;
using FenveTor.Explorer.Common.BusinessObjects;
using C = global::FenveTor.ExplorerServer.Business.Supports.Constants;
using M = global::FenveTor.ExplorerServer.Business.Core;
using AuditActionType = global::FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail.AuditActionType;
using FenveTor.ExplorerServer.Business.Security;
using System.Xml.Serialization;
using FenveTor.Logging;
using System.Resources;
using FenveTor.ExplorerServer.Properties;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Business.MasterMgmt
{
    public partial class MasterMgmtManager : M.BusinessManagerBase
        , IMasterMgmtManager
    {
        #region Internal Constructors

        /// <summary>
        /// Creates an instance of this type.
        /// </summary>
        internal MasterMgmtManager(IUserManagementManager userManager, IDaoFacade daoFacade, ILogger logger)
            : base(daoFacade, logger)
        {
        }

        #endregion

        #region CopyObject related method

        /// <summary>
        /// Example: stored 0 and new 7 sets 7 and commits; stored 7 and new 7 returns without
        /// writing; stored 5 and new 7 throws, naming source 5.
        /// </summary>
        public virtual void SetOwnershipForDocument(int documentID, int newOwnerSourceID)
        {
            using (DbWrappedTransactionBase tx = this.BeginTransaction())
            {
                List<string> propertyNames = new List<string>() { SystemProperty.OWNER_SOURCE_ID.ToString() };
                Document document = this.DocumentDao.GetDocumentRevision(documentID.ToString(), string.Empty, null, propertyNames);

                int currentOwnerValue = document.GetPropertyValueInt32(SystemProperty.OWNER_SOURCE_ID);
                if (currentOwnerValue > 0)  // document already has owner
                {
                    // Returning here leaves the using block without Commit, which is harmless
                    // because nothing has been written yet.
                    if (currentOwnerValue == newOwnerSourceID)
                        return;

                    // Each source ID is parsed with int.Parse until one matches, so a non-numeric
                    // ID among the sources checked throws a FormatException.
                    DbImportSource owner = this.ImportDao.GetAllImportSources().FirstOrDefault(p => int.Parse(p.ID) == currentOwnerValue);
                    // If no import source has the stored ID, the message shows the raw number
                    // instead of a name.
                    throw new Exception(string.Format(Properties.ExplorerServer.MSG_OwnershipBy + " {0}.", owner != null ? owner.Name : currentOwnerValue.ToString()));
                }

                // The owner is written before Commit, so an exception thrown earlier leaves the
                // transaction uncommitted.
                this.DocumentDao.SetDocumentOwnerSourceID(documentID, newOwnerSourceID);
                tx.Commit();
            }
        }

        /// <returns>Returns false if the document is owned by another source, otherwise true.</returns>
        public virtual bool ReleaseOwnershipForDocument(int documentID, int currentOwnerSourceID)
        {
            // A negative currentOwnerSourceID acts as a forced release. Example: stored 5 with 5
            // or -1 clears it; stored 5 with 7 returns false; stored 0 clears nothing but still
            // commits and returns true.
            using (DbWrappedTransactionBase tx = this.BeginTransaction())
            {
                // SEID, FLD_NAME and FLD_PROJECT_NAME are loaded only so the audit entry can
                // record them.
                List<string> propertyNames = new List<string>() { SystemProperty.OWNER_SOURCE_ID.ToString(),
                    SystemProperty.SEID.ToString(),
                    SystemProperty.FLD_NAME.ToString(),
                    SystemProperty.FLD_PROJECT_NAME.ToString()
                };
                Document document = this.DocumentDao.GetDocumentRevision(documentID.ToString(), string.Empty, null, propertyNames);

                int ownerID = document.GetPropertyValueInt32(SystemProperty.OWNER_SOURCE_ID);
                if (ownerID > 0)  // document already has owner
                {
                    if (ownerID == currentOwnerSourceID || currentOwnerSourceID < 0)
                    {
                        this.DocumentDao.ClearDocumentOwnerSourceID(documentID);
                        AuditTrailAppend(
                            AuditActionType.CLEAR_SOURCE
                            , document.GetPropertyValueString(SystemProperty.SEID)
                            , document.Name
                            , this.DocumentDao.GetFolderPath(document.ParentFolderID)
                            , document.GetPropertyValueString(SystemProperty.FLD_NAME)
                            , document.GetPropertyValueString(SystemProperty.FLD_PROJECT_NAME)
                            );
                    }
                    else
                    {
                        // Returning before AuditTrailCommit and tx.Commit means nothing from this
                        // call is persisted.
                        return false;
                    }
                }
                // The audit commit runs before the transaction commit, and it runs even when no
                // entry was appended.
                AuditTrailCommit();
                tx.Commit();
            }
            return true;
        }

        /// <returns>returns null if no current owner.</returns>
        public virtual DbImportSource GetOwnerForDocument(int documentID)
        {
            // This is a read-only lookup, so it opens a data context without a transaction.
            using (this.BeginDataContextWithoutTx())
            {
                List<string> propertyNames = new List<string>() { SystemProperty.OWNER_SOURCE_ID.ToString() };
                Document document = this.DocumentDao.GetDocumentRevision(documentID.ToString(), string.Empty, null, propertyNames);

                int ownerID = document.GetPropertyValueInt32(SystemProperty.OWNER_SOURCE_ID);
                if (ownerID <= 0)
                    return null;

                // The match compares each source ID's text, ignoring case, with the owner's
                // decimal string, so no parsing takes place here.
                DbImportSource owner = this.ImportDao.GetAllImportSources().FirstOrDefault(p => p.ID.Equals(ownerID.ToString(), StringComparison.OrdinalIgnoreCase));
                // A positive owner ID with no matching source throws, which keeps this case
                // distinct from the null returned for an unowned document.
                if (owner == null)
                    throw new Exception(string.Format("Unknown owner ID {0}", ownerID));

                return owner;
            }
        }
        #endregion
    }
}
