/*
 * Runs package-related work against a Meridian repository for one user and one package: locking
 * and unlocking documents, reading their change state, creating project copies and firing
 * export-package scripting events. Each public operation hands its work to StaMethod.StaInvoke and
 * opens a fresh repository through OpenRepository with RollbackOnDispose set, so only an explicit
 * Commit persists anything. Package locks live in two document properties, a lock ID and the
 * locking package name. SetPackageLock writes both, and UnlockPackageDocuments clears those whose
 * ID has the "$PKG\..." form. WriteLog appends diagnostics to a file whose folder is read from the
 * registry and cached in a static field shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.IxvoRa.Interop.AMEdmUI;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianProxy.Supports;
using Microsoft.Win32;
using FenveTor.Logging;
using System.IO;

namespace FenveTor.EnterpriseService.Packages.Meridian
{
	/// <summary>
	/// Methods to perform various checkout/checkin operations on the repository.
	/// </summary>
	public class PackageExporter
	{
		/// <summary>
		/// Base name of the log file; the registry value that holds the log folder has the same
		/// literal name.
		/// </summary>
		static string _title = "SendToPortalLog";
		/// <summary>
		/// Static cache of the log folder. While it is empty, every WriteLog call queries the
		/// registry again.
		/// </summary>
		static string _LogDetails = "";
		private MeridianContext _mc;
		/// <summary>
		/// When this is null, OpenRepository leaves the repository user unset.
		/// </summary>
		private FenveTor.EnterpriseService.Contracts.DataContracts.Identity.EnterpriseUser _user;
		/// <summary>
		/// Collection ID whose documents UnlockPackageDocuments lists.
		/// </summary>
		private int _packageID;
		/// <summary>
		/// HKLM subkey that WriteLog reads the log folder from.
		/// </summary>
		private const string _ServerKeyHKLM = @"Software\Teldavio\AutoManager Meridian\CurrentVersion\Server";
		/// <summary>
		/// Property holding a document's lock ID; the lock-name property beside it holds the
		/// package name.
		/// </summary>
		private const string _documentLockPropertyName = "AMDocumentPropertySet._DOCLOCKID";
		private const string _documentLockingPackageNamePropertyName = "AMDocumentPropertySet._LOCKPACKNAME";

		/// <summary>
		/// Initializes the instance.
		/// </summary>
		/// <param name="mc"></param>
		/// <param name="user"></param>
		public PackageExporter(MeridianContext mc, EnterpriseUser user, int packageID)
		{
			_mc = mc;
			_user = user;
			_packageID = packageID;
		}

        /// <summary>
        /// Performs the document locking work.
        /// </summary>
        /// <param name="globalID"></param>
        /// <param name="packageLockID"></param>
        /// <param name="packageName"></param>
        /// <param name="CurrentProjectCopy"></param>
        /// <param name="LockMaster2Project"></param>
        /// <param name="LockProjectCopy"></param>
        /// <param name="bWritable"></param>
        public void LockDocumentForPackage(string globalID, string packageLockID, string packageName, bool CurrentProjectCopy, bool LockMaster2Project, bool LockProjectCopy, bool bWritable)
		{
			FenveTor.MeridianProxy.Supports.StaMethod.StaInvoke(new System.Action(() =>
			{
				using (var r = this.OpenRepository())
				{
					// If anything throws before Commit, disposing the repository rolls back, so no
					// partial lock is saved.
					r.RollbackOnDispose = true;

					BCDocument d = null;

					BCDocument m = null;

					// With CurrentProjectCopy, globalID names the project copy itself and m stays
					// null. Otherwise globalID names the master.
					if (CurrentProjectCopy)
					{
						d = (BCDocument)r.GetFSObject(r.GetDocumentIDWithGlobalID(globalID));
					}
					else
					{
						m = (BCDocument)r.GetFSObject(r.GetDocumentIDWithGlobalID(globalID));

						// Picks the first project-sharing reference whose ProjectScopeID matches
						// _mc.ProjectID, ignoring case. If there is none, d stays null and nothing
						// is changed or committed.
						d = m.GetReferencedDocuments((DocRefTypeFlags.DocRef_ProjectSharing), false, true)
							.FirstOrDefault(rd => rd != null && rd.ProjectScopeID != null && rd.ProjectScopeID.Equals(_mc.ProjectID, StringComparison.InvariantCultureIgnoreCase));
					}

					if (d != null)
					{
						if (LockMaster2Project)
						{
							// m is null here when CurrentProjectCopy was true.
							new BCProjectCopyExtender(d).LockMasterDocument(m);
						}

						// Properties are written only when bWritable is set. With LockProjectCopy
						// false, empty strings are passed, which stores a lock ID of "" and a
						// package name of null.
						if (bWritable)
						{
							if (LockProjectCopy)
							{
								SetPackageLock(r, d, packageLockID, packageName);
							}
							else
							{
								SetPackageLock(r, d, "", "");
							}
						}

						// Commit happens only after a project copy was found.
						r.Commit();
					}
				}
			}));
		}

		/// <summary>
		/// Locks the project copy for package.
		/// </summary>
		/// <param name="r">The r.</param>
		/// <param name="d">The document.</param>
		/// <param name="packageLockID"></param>
		private static void SetPackageLock(BCRepository r, BCDocument d, string packageLockID, string packageName)
		{
			try
			{
				// Change detection is off while the lock properties are written, and the finally
				// block turns it back on even if a load or save throws.
				r.DetectChangedDocuments = false;

				object value = r.LoadPropertyValue(d, _documentLockPropertyName);

				// Only a string value is examined; a null or non-string value goes straight to the
				// writes.
				if (value is string && value.ToString() is string lockIDStr)
				{
					// An existing non-blank ID that differs from the new one, ignoring case, has
					// its document lock set to LockKind.None first, unless it is "$PKG-PENDING".
					// Example: existing "$PKG\A", new "$PKG\B" gives SetLock(None) and then stores
					// "$PKG\B". Existing "$PKG-PENDING" is simply overwritten.
					if (!string.IsNullOrWhiteSpace(lockIDStr) && !lockIDStr.Equals(packageLockID, StringComparison.OrdinalIgnoreCase))
					{
						// If there is an old/stale package lock, remove it.

						var staleLockID = "$PKG-PENDING";

						if (!lockIDStr.Equals(staleLockID, StringComparison.OrdinalIgnoreCase))
						{
							new BCDocumentUI(d).SetLock(LockKind.None);
						}
					}
				}

				// The lock ID is always overwritten, with "" when clearing.
				r.SavePropertyValue(d, _documentLockPropertyName, packageLockID);

				// An empty or null package name is stored as null.
				r.SavePropertyValue(d, _documentLockingPackageNamePropertyName, string.IsNullOrEmpty(packageName) ? null : packageName);
			}
			finally
			{
				r.DetectChangedDocuments = true;
			}
		}

        /// <summary>
        /// This method returns the change state of documents.
        /// </summary>
        /// <param name="globalIDs"></param>
        /// <returns></returns>
        public List<FSObjectState> GetDocumentChangeState(List<string> globalIDs)
        {
            WriteLog("MPS-56771 GetDocumentChangeState() Start");
            // Filled inside the delegate and returned to the caller after StaInvoke returns.
            List<FSObjectState> objStates = new List<FSObjectState>();
            StaMethod.StaInvoke(new System.Action(() =>
            {
                try
                {
                    WriteLog("MPS-56771 GetDocumentChangeState() Thread Start");
                    using (var r = this.OpenRepository())
                    {
                        WriteLog("MPS-56771 GetDocumentChangeState() Repository object created");
                        // The method only reads and never commits, so dispose rolls back.
                        r.RollbackOnDispose = true;

                        // One state is added per input ID, in input order, so a duplicate ID gives
                        // a duplicate entry.
                        foreach (string globalID in globalIDs)
                        {
                            string documentId = r.GetDocumentIDWithGlobalID(globalID);
                            WriteLog(string.Format("MPS-56771 GetDocumentChangeState() For Global Id : {0} Start", globalID));
                            // Each document object is disposed as soon as its values have been
                            // read.
                            using (var doc = r.GetFSObject(documentId))
                            {
                                WriteLog(string.Format("MPS-56771 GetDocumentChangeState() BCFSObject created For Global Id : {0}", globalID));
                                FSObjectState objState = new FSObjectState();
                                objState.GlobalID = globalID;
                                // The revision comes from AMVersionablePropertySet._VERSIONNUMBER
                                // as text. The _FTUPDATED cast below throws if that attribute is
                                // not a DateTime.
                                objState.RevisionNumber = doc.LoadProperties("AMVersionablePropertySet")["_VERSIONNUMBER"].Value.ToString();
                                WriteLog(string.Format("MPS-56771 GetDocumentChangeState() For Global Id : {0}, Revision Number : {1}", globalID, objState.RevisionNumber));
                                objState.Modified = doc.Modified;
                                WriteLog(string.Format("MPS-56771 GetDocumentChangeState() For Global Id : {0}, Modified : {1}", globalID, objState.Modified));
                                objState.FTUpdated = (DateTime)doc.Extendable.GetAttribute("_FTUPDATED");
                                WriteLog(string.Format("MPS-56771 GetDocumentChangeState() For Global Id : {0}, Updated : {1}", globalID, objState.FTUpdated));
                                objStates.Add(objState);
                                WriteLog(string.Format("MPS-56771 GetDocumentChangeState() Added FSObjectState to List<FSObjectState> list For Global Id : {0}", globalID));
                            }
                            WriteLog(string.Format("MPS-56771 GetDocumentChangeState() For Global Id : {0} End", globalID));
                        }
                    };
                    WriteLog("MPS-56771 GetDocumentChangeState() Thread End");
                }
                catch (Exception ex)
                {
                    // Any failure is logged with its inner exception and rethrown, which ends the
                    // loop.
                    WriteLog(ex.Message);
                    WriteLog(ex.StackTrace);
                    if (ex.InnerException != null)
                    {
                        WriteLog(ex.InnerException.Message);
                        WriteLog(ex.InnerException.StackTrace);
                    }
                    throw ex;
                }
                WriteLog("MPS-56771 GetDocumentChangeState() End");
            }));
            return objStates;
        }

        /// <summary>
        /// Returns true if the given document lock ID denotes a package lock.
        /// </summary>
        /// <param name="lockID"></param>
        /// <returns></returns>
        private bool IsLockedForPackage(string lockID)
		{
			if (string.IsNullOrWhiteSpace(lockID))
			{
				return false;
			}

			// Example: "$PKG\42" splits into two parts with "$PKG" first, which gives true;
			// "$PKG-PENDING" or a bare "$PKG" has one part, which gives false; the prefix match
			// ignores case.
			var parts = lockID.Split('\\');

			if (parts.Length > 1 && parts[0].Equals("$PKG", StringComparison.InvariantCultureIgnoreCase))
			{
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Clears every document's locking if they are locked by the current package.
		/// </summary>
		/// <param name="repositoryName"></param>
		public void UnlockPackageDocuments(string repositoryName)
		{
            List<string> extraFields = new List<string>();
			// The package's document list comes from the collections service, outside the STA
			// call; the empty extraFields list asks for no extra columns.
			List<CydetorCollectionEntry> packageDocuments = ServerUtility.WcfServiceCatalog.Wcf.Catalog.GetService<IBCCollectionsService>().GetCollectionDocuments(repositoryName, _packageID, extraFields);

			// For a null or empty list, no repository is opened.
			if (packageDocuments != null && packageDocuments.Count > 0)
			{
				StaMethod.StaInvoke(new System.Action(() =>
				{
					using (var r = this.OpenRepository())
					{
						r.RollbackOnDispose = true;

						foreach (CydetorCollectionEntry cte in packageDocuments)
						{
							try
							{
								var d = (BCDocument)r.GetFSObject(r.GetDocumentIDWithGlobalID(cte.GlobalID));

								object value = r.LoadPropertyValue(d, _documentLockPropertyName);

								if (value is string && value.ToString() is string lockIDStr)
								{
									// Any lock ID of the "$PKG\..." form is cleared; the ID is not
									// compared any further.
									if (this.IsLockedForPackage(lockIDStr))
									{
										r.SavePropertyValue(d, _documentLockPropertyName, "");
										r.SavePropertyValue(d, _documentLockingPackageNamePropertyName, null);
									}
								}
							}
							catch (Exception)
							{
								// ignore individual cleaning errors.
							}
						}

						r.Commit();
					}
				}));
			}
		}

        /// <summary>
        /// Makes sure that there are project copies for every document in the list. The list can contain global IDs of
        /// master documents or project copies.
        /// </summary>
        /// <param name="globalIDs">List of master or project copy IDs.</param>
        /// <returns>List of project copy IDs.</returns>
        public List<string> CreateProjectCopies(List<string> globalIDs)
		{
			var ret = new List<string>();
            
            StaMethod.StaInvoke(new System.Action(() =>
			{
				using (BCRepository r = this.OpenRepository())
				{
					r.RollbackOnDispose = true;

					using (BCServiceProvider sp = r.CreateServiceProvider((int)BCExtClassID.ExtClassID_Application))
					{
						// Global IDs are first converted to repository document IDs, in input
						// order.
						List<string> idList = globalIDs.Select((string gId) => r.GetDocumentIDWithGlobalID(gId)).ToList();

						// _mc.ProjectID is opened as the folder object that receives the copies.
						using (BCFolder projectFolder = r.GetFSObject(_mc.ProjectID) as BCFolder)
						{
							using (BCFolderUI uiProjectFolder = new BCFolderUI(projectFolder, sp))
							{
								uiProjectFolder.SetOptions(ItemOptionFlags.Opt_ModifyingOnly | ItemOptionFlags.Opt_NonInteractiveCopy);
								uiProjectFolder.CopyDocuments(null, idList);

								// Each row of LastResult is an object[] whose element 0 is an int
								// status and whose element 1 is the ID of the resulting document.
								System.Array result = uiProjectFolder.LastResult;

								// The copy is committed before the result rows are resolved to
								// objects.
								r.Commit();

								foreach (object[] rowData in result)
								{
									// A status of zero or more counts as success. Example: rows
									// [0,"X"] and [-1,"Y"] return only X's global ID.
									if ((int)rowData[0] >= 0)
									{
										var createdDocument = r.GetFSObject(rowData[1].ToString());

										ret.Add(createdDocument.GlobalID);
									}
								}
							}
						}
					}
				}
			}));

			return ret;
		}

        /// <summary>
        /// Invokes the document change scripting events.
        /// </summary>
        public void Invoke_ExportPackageChangeState(CydetorCollection package, string repositoryName, StaticCollectionStatus previousState)
        {
			StaMethod.StaInvoke(new System.Action(() =>
			{
				try
				{
					// Utility scripting was invoked within the UI thread of another application.

					using (var r = this.OpenRepository())
					{
						r.RollbackOnDispose = true;

						using (var sp = r.CreateServiceProvider((int)BCExtClassID.ExtClassID_Application))
						{
							// The project folder supplies the scripting metadata whose event
							// handler is looked up.
							using (var d = r.GetFSObject(this._mc.ProjectID))
							{
								using (var s = new BCSMetadata(sp, d))
								{
									var v = FenveTor.IxvoRa.Meridian.Utils.QueryInterface<IBCExportPackageEvents>(s.UnderlyingObject);

									// QueryInterface gives null when the script has no
									// export-package events. Then nothing is called, but the
									// commit still runs.
									if (v != null)
									{
										// The package is wrapped together with the repository name
										// for the script, and previousState and the user's name
										// are passed along with it.
										object packageScriptInterface = new ExportPackageForScripting(package, repositoryName);
										v.ExportPackage_ChangeState(packageScriptInterface, previousState, _user.Name);
									}
								}
							}
						}

						r.Commit();
					}
				}
				catch (Exception e)
				{
					// Every exception is logged under ImportPackage and swallowed, so the caller
					// never sees a script failure. Uncommitted work rolls back on dispose.
					LogFacade.WriteError(e, LogCategory.ImportPackage);
				}
			}));
        }

        /// <summary>
        /// Opens a new repository to interact with.
        /// </summary>
        /// <returns></returns>
        private BCRepository OpenRepository()
        {
            // Each call creates a new repository, and the caller owns it and must dispose it.
            var r = new BCRepository(_mc.Vault, _mc.Server);

            if (_user != null)
            {
                r.SetUser(_user.DefaultAccountName);
            }

            return r;
        }
        private static void WriteLog(string strMsg)
        {
            #region Variable Declaration
            string strPath;
            #endregion

            // The registry is read only while the cached folder is still empty.
            if (_LogDetails.Equals(""))
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(_ServerKeyHKLM))
                {
                    if (key != null)
                    {
                        var channel = key.GetValue("SendToPortalLog");
                        if (channel != null)
                        {
                            _LogDetails = channel.ToString();
                        }
                        key.Close();
                    }
                }
            }

            // With no configured folder, logging is silently skipped.
            if (_LogDetails.Equals(""))
                return;

            // Example: "C:\Logs\" becomes "C:\Logs", giving the file
            // "C:\Logs\SendToPortalLog.log".
            if (_LogDetails.EndsWith("\\"))
            {
                _LogDetails = _LogDetails.TrimEnd('\\');
            }
            string fileSplit = "\\";

            strPath = _LogDetails + fileSplit + _title + ".log";
            // The directory and file are created outside the try, so an IO failure here reaches
            // the caller.
            if (!Directory.Exists(_LogDetails))
            {
                Directory.CreateDirectory(_LogDetails);
            }
            if (!File.Exists(strPath))
            {
                File.Create(strPath).Dispose();
            }

            try
            {
                // Each line is prefixed with the local time; append failures are ignored.
                File.AppendAllText(strPath, $"{DateTime.Now} : - " + strMsg + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }
    }
}
