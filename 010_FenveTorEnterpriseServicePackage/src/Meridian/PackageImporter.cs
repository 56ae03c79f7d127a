/*
 * Imports documents from a package into a vault. It does this through a repository opened on first
 * use and a scripting import helper built on that repository. The caller builds the importer from
 * the vault, package, profile, user and content root. For each package row it then uses the lookup
 * helpers (project search, document-number search, target-folder calculation, property conversion
 * and name checks) and calls ImportRevision. ImportRevision creates or updates one document, then
 * sets its properties, references, hybrid parts, thumbnail and workflow state, and fills an audit
 * record. The repository, the import helper and the two type caches are shared state.
 * CommitChanges and RollbackChanges drop the helper and the caches so they are rebuilt on next
 * use, and Dispose commits a repository that is still open before releasing it. Most failures are
 * rethrown as PackageImporterException carrying an ImportSkipped reason.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Dms.Meridian.Publishing;
using FenveTor.EnterpriseService.Packages.Properties;
using FenveTor.EnterpriseService.TaskManagement;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.Logging;
using FenveTor.MeridianProxy.Publishing.ScriptSupport.Extended;
using FenveTor.MeridianProxy.Supports;

namespace FenveTor.EnterpriseService.Packages.Meridian
{
	/// <summary>
	/// Owns the repository, the import helper and the two cached type lists, so an instance should
	/// be disposed after the import to commit and release them.
	/// </summary>
	public class PackageImporter:IDisposable
	{
		#region private members

		/// <summary>
		/// Full property name of the package locking name; ImportRevision clears it when it removes
		/// a package lock from an existing document.
		/// </summary>
		private const string _documentLockingPackageNamePropertyName = "AMDocumentPropertySet._LOCKPACKNAME";

		/// <summary>
		/// Created on first access through Repository; cleared by Dispose, and by ImportRevision
		/// after it commits an unlock for derive or replace actions.
		/// </summary>
		private BCRepository _repository = null;
		/// <summary>
		/// Its default account name becomes the acting user of every repository this importer
		/// creates.
		/// </summary>
		private EnterpriseUser _requestedByUser;
		/// <summary>
		/// Created on first access through Import; CommitChanges, RollbackChanges and Dispose
		/// dispose it and set it back to null.
		/// </summary>
		private QualeRex _import;
		/// <summary>
		/// Maps a requested action to the audit action that ImportRevision records. ReplaceVersion,
		/// DeriveNewVersion and ConvertToVersion all audit as a new version. Actions not listed
		/// here, such as ReturnOnly, fall back to InternalAction.
		/// </summary>
		private static Dictionary<DocumentImportAction, AuditActionType> _ImportAction2Audit = new Dictionary<DocumentImportAction, AuditActionType>() {
			{ DocumentImportAction.ImportAsNew, AuditActionType.Packaged_imported_as_is},
			{ DocumentImportAction.ConvertToRevision, AuditActionType.Packaged_imported_as_new_Revision},
			{ DocumentImportAction.ConvertToVersion, AuditActionType.Packaged_imported_as_new_Version},
			{ DocumentImportAction.ConvertToRelease, AuditActionType.Packaged_imported_as_new_Release},
			{ DocumentImportAction.ReplaceVersion, AuditActionType.Packaged_imported_as_new_Version},
			{ DocumentImportAction.DeriveNewVersion, AuditActionType.Packaged_imported_as_new_Version},
			{ DocumentImportAction.PlaceIntoProject, AuditActionType.Packaged_imported_as_is},
		};
		#endregion

		#region main functions
		/// <summary>
		/// Stores the inputs and leaves both type caches empty. Because it may read the repository,
		/// constructing an importer can already open the repository as the given user.
		/// </summary>
		public PackageImporter(MeridianSpecification vault, ImportPackage package, ImportProfile profile, EnterpriseUser user, string contentRootPath)
		{
			this.Vault = vault;
			this.Package = package;
			this.Profile = profile;
			this.ContentRootPath = contentRootPath;
			_AllDocumentTypes = null;
			_AllDocRefTypes = null;
			this._requestedByUser = user;

			//can import be limited inside a project?
			if (!string.IsNullOrWhiteSpace(this.Package.ProjectID))
			{
				try
				{
					// Overwrites TargetRootFolder on the profile object the caller passed in, not
					// on a copy. If the ID does not resolve to a folder, the cast yields null and
					// reading Path throws; that failure is only logged and the profile keeps its
					// previous root folder.
					profile.TargetRootFolder = (this.Repository.GetFSObject(this.Package.ProjectID) as BCFolder).Path;
				}
				catch (Exception ex)
				{
					// ok
					LogFacade.WriteInformation(ex);
				}
			}

		}
		/// <summary>
		/// Releases the state in this order: document type cache, reference type cache, import
		/// helper, repository. Each step catches and logs its own failure and clears its field in
		/// finally, so one failing step does not stop the later ones and a second Dispose call
		/// finds nothing left to do.
		/// </summary>
		public void Dispose()
		{
			if (_AllDocumentTypes != null)
			{
				//try to dispose...
				try
				{
					// Item3 holds the type object; null entries are skipped.
					_AllDocumentTypes.ForEach(p => { if (p.Item3 != null) p.Item3.Dispose(); });
				}
				catch (Exception ex)
				{
					LogFacade.WriteInformation(ex);
				}
				finally
				{
					_AllDocumentTypes = null;
				}
			}

			if (_AllDocRefTypes != null)
			{
				//try to dispose...
				try
				{
					_AllDocRefTypes.ForEach(p => { if (p.Item3 != null) p.Item3.Dispose(); });
				}
				catch (Exception ex)
				{
					// ok
					LogFacade.WriteInformation(ex);
				}
				finally
				{
					_AllDocRefTypes = null;
				}
			}

			if (_import != null)
			{
				try
				{
					_import.Dispose();
				}
				catch (Exception ex)
				{
					// ok
					LogFacade.WriteInformation(ex);
				}
				finally
				{
					_import = null;
				}
			}

			if (_repository != null)
			{
				try
				{
					// Pending changes that were not rolled back are committed here before
					// disposal. A failed commit is only logged, and the repository is still
					// disposed afterwards.
					if (!_repository.IsDisposed)
					{
						try
						{
							_repository.Commit();
						}
						catch(Exception ex)
						{
							LogFacade.WriteInformation(ex);
						}

					}
					
					_repository.Dispose();
				}
				catch (Exception ex)
				{
					// ok
					LogFacade.WriteInformation(ex);
				}
				finally
				{
					_repository = null;
				}
			}
		}
		#endregion

		#region public properties
		/// <summary>
		/// Parent vault for which are currently updating the document.
		/// </summary>
		public MeridianSpecification Vault { get; private set; }

		public ImportPackage Package { get; private set; }

		public ImportProfile Profile { get; private set; }

		public string ContentRootPath { get; private set; }

		/// <summary>
		/// Creates the repository on first access against the vault's data store and server, acting
		/// as the requested user. Later calls return the same instance until Dispose or
		/// ImportRevision clears the field.
		/// </summary>
		public BCRepository Repository
		{
			get
			{
				if (this._repository == null)
				{
					this._repository = new BCRepository(this.Vault.DataStore, this.Vault.Server);
										
					// A null requesting user makes this line throw, so the user must be set before
					// any repository access, including the access in the constructor.
					this._repository.SetUser(this._requestedByUser.DefaultAccountName);
				}

				return this._repository;
			}
		}

		/// <summary>
		/// Creates the import helper on first access. It wraps Repository together with a scripting
		/// facade built from the package, profile and vault, so reading this property also opens
		/// the repository if needed.
		/// </summary>
		public QualeRex Import
		{
			get
			{
				if (this._import == null)
				{
					object undoPackageFacade = new MeridianProxy.Supports.ImportPackageForScripting(this.Package, this.Profile, this.Vault);
					this._import = new QualeRex(this.Repository, undoPackageFacade);

				}

				return this._import;
			}
		}
		#endregion

		#region other functions
		/// <summary>
		/// These caches belong to this importer and hold types of its repository. They are rebuilt
		/// after commit, rollback or dispose.
		/// </summary>
		private List<Tuple<string, string, BCDocumentType>> _AllDocumentTypes = null;
		/// <summary>
		/// Maintain only valid document types
		/// </summary>
		/// <returns></returns>
		public List<Tuple<string, string, BCDocumentType>> GetAllDocumentTypes()
		{
			if (_AllDocumentTypes != null)
				return _AllDocumentTypes;

			var rv = new List<Tuple<string, string, BCDocumentType>>();
			foreach (BCDocumentType dt in this.Repository.Environment.DocumentTypes)
			{
				rv.Add(new Tuple<string, string, BCDocumentType>(dt.Name, dt.DisplayName, dt));
			}

			_AllDocumentTypes = rv;
			return rv;
		}
		/// <summary>
		/// Read directly from the environment on every call, without caching.
		/// </summary>
		public BCDocumentType GetDefaultDocumentType()
		{
			return this.Repository.Environment.DefaultDocumentType;
		}

		/// <summary>
		/// Matches the internal type name (Item1) ignoring case, not the display name; an unknown
		/// name gives false.
		/// </summary>
		public bool IsHybridDocument(string documentTypeName)
		{
			var dt = GetAllDocumentTypes().FirstOrDefault(p => p.Item1.Equals(documentTypeName, StringComparison.OrdinalIgnoreCase));

			return (dt != null && dt.Item3.IsHybrid);
		}

		private List<Tuple<string, string, BCDocRefType>> _AllDocRefTypes = null;
		/// <summary>
		/// Maintain only valid docrefs
		/// </summary>
		/// <returns></returns>
		public List<Tuple<string, string, BCDocRefType>> GetAllDocRefTypes()
		{
			if (_AllDocRefTypes != null)
				return _AllDocRefTypes;

			var rv = new List<Tuple<string, string, BCDocRefType>>();
			foreach (BCDocRefType dt in this.Repository.Environment.DocRefTypes)
			{
				rv.Add(new Tuple<string, string, BCDocRefType>(dt.Name, dt.DisplayName, dt));
			}

			_AllDocRefTypes = rv;
			return rv;
		}

		/// <summary>
		/// Disposes the helper before the commit and swallows any error from that disposal. If
		/// Commit itself throws, the exception propagates and the caches are not reset.
		/// </summary>
		public void CommitChanges()
		{
			if(this._import != null)
			{
				try
				{
					this._import.Dispose();
				}
				catch
				{
				}
				this._import = null;
			}

			this.Repository.Commit();

			//reset cache
			_AllDocumentTypes = null;
			_AllDocRefTypes = null;
		}

		/// <summary>
		/// Mirrors CommitChanges, with a rollback in place of the commit: the helper is dropped
		/// first, then the caches are reset after the rollback succeeds.
		/// </summary>
		public void RollbackChanges()
		{
			if (this._import != null)
			{
				try
				{
					this._import.Dispose();
				}
				catch
				{
				}
				this._import = null;
			}

			this.Repository.Rollback();

			//reset cache
			_AllDocumentTypes = null;
			_AllDocRefTypes = null;
		}

		#endregion

		#region helper functions

		/// <summary>
		/// Returns the text after the first occurrence of prefix. For example, test "A::03" with
		/// prefix "::" finds index 1 and returns "03". When either argument is blank or the prefix
		/// is absent, test is returned unchanged.
		/// </summary>
		private static string SkipPrefix(string test, string prefix)
		{
			if (!String.IsNullOrWhiteSpace(test) && !String.IsNullOrWhiteSpace(prefix))
			{
				var index = test.IndexOf(prefix);
				if (index >= 0)
				{
					test = test.Substring(index + prefix.Length);
				}
			}

			return test;
		}
		/// <summary>
		/// Read from the custom configuration; an empty or null setting falls back to "::".
		/// </summary>
		private string _RevisionSeparator = String.IsNullOrEmpty(Common.Supports.Nebula.Custom.ImportRevisionSeparator) ? "::" : Common.Supports.Nebula.Custom.ImportRevisionSeparator;

		/// <summary>
		/// Cuts the revision number down to the part after the first separator, then passes the
		/// properties as parallel name/value arrays; any failure in the helper becomes
		/// CannotUpdateProperties.
		/// </summary>
		private void UpdateRevision(BCDocument bcDoc, string documentTypeName, string documentName, string revisionNumber, List<PropertyValue> properties, string pathSourceContent, string pathRenditionContent, bool importTitleBlocks)
		{
			//skip first part
			revisionNumber = SkipPrefix(revisionNumber, this._RevisionSeparator);

			//update document
			try
			{
				this.Import.UpdateDocument(bcDoc, documentTypeName, documentName, revisionNumber, PropertyValuesToArray(properties), pathSourceContent, pathRenditionContent, importTitleBlocks);
			}
			catch (Exception ex)
			{
				throw new PackageImporterException(ImportSkipped.CannotUpdateProperties, ex.Message, ex);
			}
		}

		/// <summary>
		/// Any failure reading the title block becomes InvalidDocument, with the original exception
		/// kept as the inner exception.
		/// </summary>
		private void ReadTitleblock(BCDocument bcDoc)
		{
			//update document
			try
			{
				this.Import.ReadTitleblock(bcDoc);
			}
			catch (Exception ex)
			{
				throw new PackageImporterException(ImportSkipped.InvalidDocument, ex.Message, ex);
			}

		}

		/// <summary>
		/// Each call gets a temp directory from CommonUtilities and passes it to the thumbnail
		/// refresh together with the log callback.
		/// </summary>
		private void UpdateThumbnail(BCDocument bcDoc, Action<string> log)
		{
			var tempFolder = CommonUtilities.GetTempDirectory();

			Dms.Meridian.Publishing.DocumentContent.RefreshThumbnail(bcDoc, 60, tempFolder, log);
		}

		/// <summary>
		/// Packs the list into object[2]: index 0 holds all names and index 1 all values, in the
		/// same order. For example, [{A,1},{B,2}] becomes [["A","B"],[1,2]]. A null list throws.
		/// </summary>
		private static object PropertyValuesToArray(List<PropertyValue> properties)
		{
			var names = properties.Select(p => p.Name).ToArray();
			var values = properties.Select(p => p.Value).ToArray();
			return new object[2] { names, values };
		}

		/// <summary>
		/// Rejects a document that is not a hybrid main document before calling the helper; both
		/// this check and helper failures report CannotUpdateProperties.
		/// </summary>
		private void AddHybridPart(BCDocument bcDoc, string partName, string filePath)
		{
			if (!(bcDoc is BCHybridMainDocument))
			{
				// ops, document type is not hybrid
				throw new PackageImporterException(ImportSkipped.CannotUpdateProperties, 
					string.Format(Properties.ImportPackageResources.ERR_IMPORT_DOCUMENTTYPENOTHYBRID, 
					bcDoc.DisplayName, bcDoc.DocumentTypeDisplayName));
			}

			try
			{
				this.Import.AddHybridPart(bcDoc, partName, filePath);
			}
			catch (Exception ex)
			{
				throw new PackageImporterException(ImportSkipped.CannotUpdateProperties, ex.Message, ex);
			}
		}

		/// <summary>
		/// Reads the document's existing reference rows once, then handles each (target document
		/// ID, reference row) pair in turn. An unknown reference type name throws before anything
		/// is created for that pair. Because the snapshot is taken once, each pair is checked only
		/// against references that existed before this call.
		/// </summary>
		private void CreateReferences(BCDocument bcDoc, List<Tuple<string, ImportPackageReferenceRow>> referencedParts, AuditInfo auditInfo)
		{
			// get all references
			var objs = (object[])bcDoc.GetDocReferences().GetMultipleRowColumns(0, -1);

			//loop through mapped references
			foreach (var tuple in referencedParts)
			{
				string destDocumentID = tuple.Item1;
				string destReferenceName = tuple.Item2.ReferenceName;
				string docRefTypeName = tuple.Item2.ReferenceType;

				BCDocRefType docRefType = null;
				var dt = GetAllDocRefTypes().FirstOrDefault(p => p.Item1.Equals(docRefTypeName, StringComparison.OrdinalIgnoreCase));
				if (dt != null)
					docRefType = dt.Item3;
				if (docRefType == null)
				{
					// ops, document type is not valid
					throw new PackageImporterException(ImportSkipped.CannotUpdateProperties,
						string.Format(Properties.ImportPackageResources.ERR_IMPORT_INVALIDDOCREFTYPE,
						docRefTypeName));
				}

				try
				{
					string docRefTypeID = docRefType.ID;
					// A reference already exists when a row's column 5 equals the target ID and
					// its column 4 equals the type ID, both compared ignoring case. In that case
					// nothing is created, but the audit record below is still added.
					if (objs.FirstOrDefault(o =>
						{
							object[] rowColumns = (object[])o;
							return rowColumns[5].ToString().Equals(destDocumentID, StringComparison.OrdinalIgnoreCase) &&
								rowColumns[4].ToString().Equals(docRefTypeID, StringComparison.OrdinalIgnoreCase);
						}) == null)
					{
						var newDocRef = bcDoc.NewDocRef(destDocumentID, docRefType);
						if (!string.IsNullOrWhiteSpace(destReferenceName))
							newDocRef.DisplayName = destReferenceName;
					}

					auditInfo.Records.Add(new AuditInfo.RecordInfo { ActionType = AuditActionType.ExportRelatedPartsAdded, Arg1 = destDocumentID, Arg2 = destReferenceName });
				}
				catch (Exception ex)
				{
					// ops!
					throw new PackageImporterException(ImportSkipped.CannotUpdateProperties,
						string.Format(Properties.ImportPackageResources.ERR_IMPORT_CREATEREFERENCE,
						bcDoc.DisplayName,
						ex.Message));
				}
			}
		}

		/// <summary>
		/// Resolves a package-relative path under ContentRootPath. Leading slashes and backslashes
		/// are trimmed so Path.Combine does not treat the path as rooted, and the root is made to
		/// end in exactly one separator. This makes the prefix check reject a sibling folder such
		/// as C:\pkg2 for root C:\pkg. Example: "\docs\a.dwg" resolves to C:\pkg\docs\a.dwg, while
		/// "..\x.dwg" resolves to C:\x.dwg and fails the check.
		/// </summary>
		private string GetContentPath(string relativePath)
		{
			if (!string.IsNullOrWhiteSpace(this.ContentRootPath) && !string.IsNullOrWhiteSpace(relativePath))
			{
				var rootPath = Path.GetFullPath(this.ContentRootPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
				var path = Path.GetFullPath(Path.Combine(rootPath, relativePath.TrimStart("\\/".ToCharArray())));
				if (path.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase) && File.Exists(path))
					return path;

				//no content.. skip?
				if (this.Profile.NoContentOption == NoContentOption.StopImport)
				{
					throw new PackageImporterException(ImportSkipped.CannotReadContentFile, ImportPackageResources.ERR_ImportRequiresContent);
				}

				return string.Empty;
			}
			else
				return string.Empty;
		}

		/// <summary>
		/// When there is nothing to validate the call returns at once, even if mapped properties
		/// were given. Helper failures become InvalidMeridianData carrying only the message.
		/// </summary>
		public void ValidatePropertyValidationRules(List<PropertyValue> propertiesMapped, List<PropertyValue> propertiesToBeValidated)
		{
			if (propertiesToBeValidated.Count == 0)
				return;

			try
			{
				this.Import.ValidatePropertyValidationRules(PropertyValuesToArray(propertiesMapped), PropertyValuesToArray(propertiesToBeValidated));
			}
			catch (Exception ex)
			{
				throw new PackageImporterException(ImportSkipped.InvalidMeridianData, ex.Message);
			}
		}


		#endregion
		#region altafx integration
		/// <summary>
		/// The value must not be null, since it is trimmed before the emptiness check. When the
		/// property name or the trimmed value is empty, the result is "" and no search runs.
		/// Otherwise the search looks for folders whose property equals the value: exactly one
		/// match returns its ID, and zero or several matches throw TargetProjectNotFound.
		/// </summary>
		public string FindTargetProject(string projectNumberProperty, string projectNumberValue)
		{
			var rv = "";
			projectNumberValue = projectNumberValue.Trim();
			
			if (!string.IsNullOrEmpty(projectNumberProperty) && 
				!string.IsNullOrEmpty(projectNumberValue))
			{
				using (BCFolderSearchQuery folderQuery = this.Repository.NewFolderSearchQuery())
				{
					using (BCPropertyFilter filter = folderQuery.NewPropertyFilter())
					{
						filter.Property = MeridianProxy.Supports.AML.AMLHelper.GetPropertyDefByFullName(this.Repository, projectNumberProperty);
						filter.Operator = FenveTor.IxvoRa.Meridian.Server.OperatorKind.opEqualTo;
						filter.Value = projectNumberValue;
						using (var folders = this.Repository.ExecuteFolderQuery(folderQuery))
						{
							if (folders.RowCount > 0)
							{
								if (folders.RowCount == 1)
									rv = folders[0].ID;
								else
								{
									// too many 
									throw new PackageImporterException(ImportSkipped.TargetProjectNotFound, string.Format("{0} target projects found with project number '{1}'", folders.RowCount, projectNumberValue));
								}

							}
							else
							{
								// target project not found
								throw new PackageImporterException(ImportSkipped.TargetProjectNotFound, "Cannot find target project with project number '"+ projectNumberValue +"'");
							}
						}
					}
				}
			}

			return rv;
		}

		

		/// <summary>
		/// Picks a lookup mode from the property name. "AMDocumentPropertySet._GLOBALID" or
		/// "GLOBALID" (any case) looks up by global ID, and "Path" treats documentNumber as a path;
		/// in both modes failures are swallowed and count as no match. Any other name runs a
		/// property search. The result is the document ID and its path in filePath, or empty
		/// strings when nothing is found.
		/// </summary>
		public string FindDocumentByDocumentNumber(string documentNumber, string docNumberPropertyDefName, string targetFolderPath, string targetProjectId, string documentTypeName, out string filePath)
		{
			filePath = string.Empty;
			BCDocument bcDoc = null;

			BCReadOnlyCollection<BCDocument> previousDocuments = null;

			//if mapped property is GLOBALID
			if (string.Compare(docNumberPropertyDefName, "AMDocumentPropertySet._GLOBALID", StringComparison.OrdinalIgnoreCase) == 0
				|| string.Compare(docNumberPropertyDefName, $"GLOBALID", StringComparison.OrdinalIgnoreCase) == 0
				
				)
			{
				try
				{
					bcDoc = this.Repository.GetFSObject(this.Repository.GetDocumentIDWithGlobalID(documentNumber)) as BCDocument;
				}
				catch
				{
				}
			}
			else if (string.Compare(docNumberPropertyDefName, "Path", StringComparison.OrdinalIgnoreCase) == 0)
			{
				try
				{
					bcDoc = this.Repository.GetFSObject(documentNumber) as BCDocument;
				}
				catch
				{ }
			}
			else
			{
				//we need previous documents... to find them
				using (BCSearchQuery previousDocumentsQuery = this.Repository.NewSearchQuery())
				{
					// A blank document number searches for documents whose property is empty;
					// otherwise the trimmed number must match exactly.
					BCPropertyDef propertyDef = MeridianProxy.Supports.AML.AMLHelper.GetPropertyDefByFullName(this.Repository, docNumberPropertyDefName);

					using (BCPropertyFilter filter = previousDocumentsQuery.NewPropertyFilter())
					{
						filter.Property = propertyDef;
						if (string.IsNullOrWhiteSpace(documentNumber))
						{
							filter.Operator = FenveTor.IxvoRa.Meridian.Server.OperatorKind.opIsEmpty;
						}
						else
						{
							filter.Operator = FenveTor.IxvoRa.Meridian.Server.OperatorKind.opEqualTo;
							filter.Value = documentNumber.Trim();
						}

						if (!string.IsNullOrWhiteSpace(targetFolderPath))
						{
							previousDocumentsQuery.LimitSearchArea(SearchAreaKind.saLimitToThisFolderIncludeSubfolders, targetFolderPath);
						}

						//add document type filter
						if (!string.IsNullOrWhiteSpace(documentTypeName))
						{
							var docType = this.GetAllDocumentTypes().FirstOrDefault(p => p.Item1.Equals(documentTypeName, StringComparison.OrdinalIgnoreCase));
							if (docType != null)
								previousDocumentsQuery.DocumentTypeFilters.Add(docType.Item3);
						}

						using (previousDocuments = this.Repository.ExecuteQuery(previousDocumentsQuery))
						{
							bool isUniqueDoc = true;

							//correct previous Document
							switch (previousDocuments.RowCount)
							{
								case 0:
									//there is no "previous" document
									break;
								case 1:
									bcDoc = previousDocuments[0];
									break;
								default:
									//there is multiple previous documents, need to filter out the ones found into another project
									if (!string.IsNullOrEmpty(targetProjectId))
									{
										var docsMatchingProject = previousDocuments.Where((doc) =>
										{
											var docProjectID = doc.ProjectScopeID;
											return !string.IsNullOrEmpty(docProjectID) && docProjectID.Equals(targetProjectId, StringComparison.OrdinalIgnoreCase);
										}).ToList();

										var rowCount = docsMatchingProject.Count;
										switch (rowCount)
										{
											case 0:
												// if target project id is set and there is no previous document, allow insert new doc
												break;
											case 1:
												bcDoc = docsMatchingProject[0];
												break;

											default:
												//too many docs matching criteria
												isUniqueDoc = false;
												break;
										}
									}
									else
									{
										//too many docs matching criteria
										isUniqueDoc = false;
									}

									break;
							}

							if (!isUniqueDoc)
								throw new PackageImporterException(ImportSkipped.TargetProjectNotFound, String.Format(ImportPackageResources.ERR_DocumentNumberNotUnique, documentNumber));
						}
					}
				}
			}

			if (bcDoc == null)
				return string.Empty;

			// not to fear, if the lockid is set, and there is a BCDocument with the same ID, the AM should have prevented the updating process.
            var projectLockID = ParseProjectLock(bcDoc.LockID);
			// A lock ID of the form "$PRJ\<id>" points to another document. If that document is
			// locked by a package, the result switches to it and the original object is disposed;
			// otherwise the found document is kept and the loaded one is disposed.
			if (!string.IsNullOrWhiteSpace(projectLockID))
			{
				var tmp = this.Repository.GetFSObject (projectLockID) as BCDocument;
				if (tmp != null && IsLockedForPackage(tmp.LockID))
				{
					bcDoc.Dispose();
					bcDoc = tmp;
				}
				else
				{
					tmp?.Dispose();
				}
			}

			// Path and ID are read before the document is disposed, so the caller receives only
			// strings and holds no repository object.
			filePath = bcDoc.Path;
			var rv = bcDoc.ID;

			bcDoc.Dispose();

			return rv;
		}


		/// <summary>
		/// Splits on backslash and returns the second segment when the first is "$PRJ", ignoring
		/// case. For example, "$PRJ\abc" gives "abc", while "$PRJ" alone or any other first segment
		/// gives null.
		/// </summary>
		private string ParseProjectLock(string lockID)
		{
			if (string.IsNullOrWhiteSpace(lockID))
				return null;

			//extract term from string
			var partes = lockID.Split('\\');
			if (partes.Length >= 2 && partes[0].Equals("$PRJ", StringComparison.InvariantCultureIgnoreCase))
				return partes[1];

			return null;
		}

		/// <summary>
		/// True when the first backslash-separated segment is "$PKG" (ignoring case) and at least
		/// one more segment follows. "$PKG\" counts, because it splits into "$PKG" and an empty
		/// segment.
		/// </summary>
		private bool IsLockedForPackage(string lockID)
		{
			if (string.IsNullOrWhiteSpace(lockID))
				return false;

			//extract term from string
			var partes = lockID.Split('\\');
			if (partes.Length > 1 && partes[0].Equals("$PKG", StringComparison.InvariantCultureIgnoreCase))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Calculates target folder based on properties
		/// </summary>
		/// <param name="propertyValues"></param>
		/// <returns></returns>
		private List<String> FPR_PathFromValues(List<PropertyValue> propertyValues)
		{
			var rv = new List<string>();
			using (var fp = Repository.Environment.FieldPathDefinition.RootFolder)
			{
				rv.AddRange(fp.Path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries));

				//read field path definition...
				var level = Repository.Environment.FieldPathDefinition.Levels[0];

				while (level != null)
				{
					var propName = level.Property.FullName;
					var p = propertyValues.FirstOrDefault(p1 => p1.Name.Equals(propName, StringComparison.OrdinalIgnoreCase));

					string strValue = null;
					if (p == null)
						rv.Add(null);
					else
					{
						// add folder placeholder
						strValue = p.Value != null ? p.Value.ToString() : String.Empty;
						rv.Add(string.IsNullOrWhiteSpace(strValue) ? null : strValue);
					}

					// A branch point ends the walk when its property has no value, when no branch
					// matches the value (the indexer's exception is swallowed) or when the
					// matching branch has no levels. Otherwise the walk continues with the first
					// level of that branch.
					if (level is BCFieldPathBranchPoint)
					{
						var branchPoint = level as BCFieldPathBranchPoint;

						//need to produce a new set of levels, looking 
						if (p == null)
						{
							//there is not branch point mapping... just return current path
							return rv;
						}

						//read it...s
						BCFieldPathBranch branch = null;

						if (!string.IsNullOrEmpty(strValue))
						{
							try
							{
								branch = branchPoint.Branches[p.Value.ToString()];
							}
							catch
							{
								//ok, nothing to do here..
							}
						}

						if (branch != null && branch.Levels.Count > 0)
						{
							level = branch.Levels[0];
						}
						else
							return rv;
					}
					else
						level = level.NextLevel;
				}

			}
			return rv;
		}

		/// <summary>
		/// Climbs from the folder at path through its parents and records (level property full
		/// name, folder display name) for each folder tied to a field path level, deepest first. If
		/// the path cannot be read, whatever was collected so far is returned, which may be an
		/// empty list.
		/// </summary>
		private List<PropertyValue> FPR_ValuesFromPath(string path)
		{
			List<PropertyValue> rv = new List<PropertyValue>();

			try
			{
				var folder = this.Repository.GetFSObject(path) as BCFolder;
				while (folder != null)
				{
					if (folder.FieldPathLevel != null)
					{
						rv.Add(new PropertyValue(folder.FieldPathLevel.Property.FullName, folder.DisplayName));
					}

					folder = folder.ParentFolder;
				}
			}
			catch (Exception)
			{
				// ok?
			}

			return rv;
		}

		/// <summary>
		/// Calculates target folder based on properties
		/// </summary>
		/// <param name="importRootPath"></param>
		/// <param name="propertyValues"></param>
		/// <returns></returns>
		public String CalculateTargetFolder(string importRootPath, List<PropertyValue> propertyValues)
		{
			if (this.Repository.Environment.FieldPathDefinition == null ||
				this.Repository.Environment.FieldPathDefinition.Levels.Count == 0)
				return importRootPath;
			else
			{
				List<PropertyValue> currentFolderValues = new List<PropertyValue>();

				// get the path from the 
				currentFolderValues.AddRange(FPR_ValuesFromPath(importRootPath));

				// Incoming values override values taken from the root path when the names match
				// ignoring case; a replaced entry is removed and re-added at the end rather than
				// kept in place.
				foreach (var item in propertyValues)
				{
					var old = currentFolderValues.FirstOrDefault(l => l.Name.Equals(item.Name, StringComparison.OrdinalIgnoreCase));
					if (old == null)
						currentFolderValues.Add(item);
					else
					{
						currentFolderValues.Remove(old);
						currentFolderValues.Add(item);

					}
				}
				

					//first skip empty entries
					var resultingPath = FPR_PathFromValues(currentFolderValues);

					// and return to root...
					resultingPath.Reverse();

					//go back till we find valid entry
					resultingPath = resultingPath.SkipWhile(p => string.IsNullOrEmpty(p)).Select(p => (string.IsNullOrEmpty(p) ? "_" : p)).ToList();

					// restore original odrder
					resultingPath.Reverse();

					// Trailing empty segments are dropped and inner ones become "_". For example,
					// ["Projects","P1",null,"Area",null] reversed is
					// [null,"Area",null,"P1","Projects"]; skipping leading empties and replacing
					// the rest gives ["Area","_","P1","Projects"], and reversing back yields
					// "\Projects\P1\_\Area". If every segment is empty, importRootPath is
					// returned, or "\" when it is empty too.
					if(resultingPath.Count > 0)
						return @"\" + String.Join(@"\", resultingPath.ToArray());
				if(!string.IsNullOrEmpty(importRootPath))
					return importRootPath;

				return @"\";
				

			}
		}

		/// <summary>
		/// Convert input argument value to be valid for the property data type
		/// </summary>
		/// <param name="propertyFullName"></param>
		/// <param name="propertyValue"></param>
		/// <returns>Correct property name, but the full name is used</returns>
		public PropertyValue ValidatePropertyDataType(string propertyFullName, object propertyValue)
		{
			using (var meridianProperty = MeridianProxy.Supports.AML.AMLHelper.GetPropertyDefByFullName(this.Repository, propertyFullName))
			{
				if (meridianProperty == null)
					throw new ArgumentException(string.Format(ImportPackageResources.ERR_UnknownMeridianProperty, propertyFullName, this.Repository.Name));

				if (propertyValue != null)
				{
					switch (meridianProperty.Type)
					{
						case PropertyValueKind.pvkString:
						case PropertyValueKind.pvkListOfValues:
						case PropertyValueKind.pvkExtendedListOfValues:
							// always convert to string
							propertyValue = propertyValue.ToString();
							break;
						// A string is upper-cased: empty becomes null, "TRUE", "YES" or "1"
						// becomes true, and any other text becomes false. Values that are not
						// strings go through Convert.ToBoolean.
						case PropertyValueKind.pvkBoolean:
							// xml cannot handle the datatype boolean... (not in our case, but on the FE it is)
							if (propertyValue is string)
							{
								var upperValue = propertyValue.ToString().ToUpper();
								if (string.IsNullOrEmpty(upperValue))
									propertyValue = null;
								else
									propertyValue = (upperValue.Equals(bool.TrueString.ToUpper()) || upperValue.Equals("TRUE") || upperValue.Equals("YES") || upperValue.Equals("1"));
							}
							else
								propertyValue = Convert.ToBoolean(propertyValue);
							break;
						case PropertyValueKind.pvkByte:
							propertyValue = Convert.ToByte(propertyValue);
							break;
						case PropertyValueKind.pvkInt16:
							propertyValue = Convert.ToInt16(propertyValue);
							break;
						case PropertyValueKind.pvkInt32:
							propertyValue = Convert.ToInt32(propertyValue);
							break;
						case PropertyValueKind.pvkDateTime:
							DateTime resDate = new DateTime();
							// An 8-character string is read as year (4 digits), month (2) and day
							// (2) at midnight UTC; any other value goes through
							// Convert.ToDateTime. Non-digit characters in the 8-character form
							// make Int32.Parse throw.
							if (propertyValue is string && propertyValue.ToString().Length == 8)
								resDate = new DateTime(Int32.Parse(propertyValue.ToString().Substring(0, 4)), Int32.Parse(propertyValue.ToString().Substring(4, 2)), Int32.Parse(propertyValue.ToString().Substring(6, 2)), 0, 0, 0, DateTimeKind.Utc);
							else
								resDate = Convert.ToDateTime(propertyValue);

							propertyValue = resDate;
							break;
						case PropertyValueKind.pvkDecimal:
							propertyValue = Convert.ToDecimal(propertyValue);
							break;
						case PropertyValueKind.pvkDouble:
							propertyValue = Convert.ToDouble(propertyValue);
							break;
						case PropertyValueKind.pvkSingle:
							propertyValue = Convert.ToSingle(propertyValue);
							break;
						case PropertyValueKind.pvkVarBinary:
							throw new NotSupportedException(meridianProperty.Type.ToString());
						default:
							throw new NotSupportedException(meridianProperty.Type.ToString());
					}
				}

				return new PropertyValue(propertyFullName, propertyValue);
			}
		}

		/// <summary>
		/// A null list throws ArgumentNullException and an empty list passes. Each name is checked,
		/// ignoring case, against every full property name in every property set, and the first
		/// unknown name throws a plain Exception that names the vault.
		/// </summary>
		public void VerifyPropertyNames(List<string> propertyNames)
		{
			if (propertyNames == null)
				throw new ArgumentNullException("propertyNames");


			var names = Repository.Environment.PropertySets.SelectMany(ps => (ps.PropertyDefs.Select(pd => pd.FullName))).ToList();

			foreach (string propertyName in propertyNames)
			{
				if (!names.Any(p => p.Equals(propertyName, StringComparison.OrdinalIgnoreCase)))
					throw new Exception(String.Format(ImportPackageResources.ERR_UnknownMeridianProperty, propertyName, this.Vault.Name));
			}
		}

		#region new import functions

		/// <summary>
		/// Carries out one package row. It locates content, then creates a new document or derives
		/// a revision or version from the document amObjectID. It sets properties, references,
		/// hybrid parts, thumbnail and workflow state, and reports the result through the out
		/// parameters. On success amObjectID holds the ID of the resulting document.
		/// performedAction is always set equal to requestedAction.
		/// </summary>
		public void ImportRevision(DocumentImportAction requestedAction, ref string amObjectID, List<Tuple<string, ImportPackageReferenceRow>> referencedParts, List<ImportPackageDocumentRow> hybridParts, ImportPackageDocumentRow revision, string targetFolder, out AuditInfo auditInfo, out DocumentImportAction performedAction, out ImportSkipped importSkippedReason, out string actionFeedback)
		{
			auditInfo = new AuditInfo();

			performedAction = requestedAction;
			importSkippedReason = ImportSkipped.NothingToDo;

			actionFeedback = string.Empty;
			BCDocument bcDoc = null;

			// Returns before any content lookup or repository access; auditInfo stays empty and
			// the skip reason stays NothingToDo.
			if (requestedAction == DocumentImportAction.SkipUnchanged)
			{
				// nothing to do?
				performedAction = DocumentImportAction.SkipUnchanged;
				return;
			}
			// Under StopImport a missing file throws here, before the repository is touched.
			string documentPath = GetContentPath(revision.ValueSourceContentPath);
			string renditionPath = GetContentPath(revision.ValueRenditionContentPath);

			// sync last write times, if both paths are available and files exist
			if(!string.IsNullOrEmpty(documentPath) && !string.IsNullOrEmpty(renditionPath))
            {
				var srcLastWriteTime = System.IO.File.GetLastWriteTime(documentPath);
				var pdfLastWriteTime = System.IO.File.GetLastWriteTime(renditionPath);
				if ( pdfLastWriteTime <= srcLastWriteTime)
                {
					pdfLastWriteTime = srcLastWriteTime.AddMinutes(5);
					System.IO.File.SetLastWriteTime(renditionPath, pdfLastWriteTime);
				}
			}

			
			
			if (requestedAction == DocumentImportAction.ImportAsNew ||
				 requestedAction == DocumentImportAction.PlaceIntoProject)
			{
				//possible import to another destination folder?
				string importPath = requestedAction == DocumentImportAction.PlaceIntoProject ? Profile.AlternativeFolder : targetFolder;		
				bcDoc = NewDocument(importPath, revision.ValueDocumentType, revision.ValueDocumentName);
				if (!string.IsNullOrEmpty(revision.ValueGlobalID))
				{
					var oldGID = "";
					try
					{
						oldGID = MeridianProxy.Supports.Utils.FormatMeridianGUID(revision.ValueGlobalID, true);
						bcDoc.GlobalID = oldGID;
					}
					catch (Exception)
					{
					}
					
				}
			}
			else
			{
				// Every action other than ImportAsNew and PlaceIntoProject needs an existing
				// document ID; without one the import fails with InvalidDocument.
				if (!string.IsNullOrWhiteSpace(amObjectID))
				{
					bool unLockIfLocked = false;
	
					// The ID must resolve to a document, because LockID is read without a null
					// check.
					using (var tmp = this.Repository.GetFSObject(amObjectID) as BCDocument)
					{
				
						//if its lock by package, we need to unlock it
						if (this.IsLockedForPackage(tmp.LockID))
						{
							tmp.LockID = null;
							this.Repository.SavePropertyValue(tmp, _documentLockingPackageNamePropertyName, null);
							unLockIfLocked = true;
						}
					}

					// For actions other than derive and replace, the cleared lock stays among the
					// pending repository changes until a later commit.
					if (unLockIfLocked)
					{ 
						// need to commit so it works with pessimistic locking
						if (requestedAction == DocumentImportAction.DeriveNewVersion ||
							 requestedAction == DocumentImportAction.ReplaceVersion)
						{
							// Only the derive and replace actions commit the unlock right away,
							// which also drops the import helper and the type caches. The
							// repository is then disposed and cleared, so the next use of
							// Repository or Import builds a fresh one for the new version.
							CommitChanges();

							// dispose old repository
							_repository.Dispose();
							_repository = null;
						}

					}

					// ConvertToRelease and ConvertToRevision both create a revision, but only
					// ConvertToRelease forces a new one. ReturnOnly just loads the existing
					// document. Unsupported actions throw NotSupportedException, not
					// PackageImporterException.
					switch (requestedAction)
					{
						case DocumentImportAction.ConvertToRevision:
							bcDoc = NewRevision(amObjectID, revision.ValueDocumentType, revision.ValueDocumentName, false);
							break;
						case DocumentImportAction.ConvertToRelease:
							bcDoc = NewRevision(amObjectID, revision.ValueDocumentType, revision.ValueDocumentName, true);
							break;
						case DocumentImportAction.ConvertToVersion:
							bcDoc = NewVersion(amObjectID, revision.ValueDocumentType, revision.ValueDocumentName);
							break;
						case DocumentImportAction.DeriveNewVersion:
							bcDoc = NewDerivedVersion(amObjectID, revision.ValueDocumentType, revision.ValueDocumentName);
							break;
						case DocumentImportAction.ReplaceVersion:
							bcDoc = NewReplacedVersion(amObjectID, revision.ValueDocumentType, revision.ValueDocumentName);
							break;
						case DocumentImportAction.ReturnOnly:
							bcDoc = this.Repository.GetFSObject(amObjectID) as BCDocument;
							break;
						case DocumentImportAction.PlaceIntoProject_Copy:
							throw new NotSupportedException("Import as project copy");
						default:
							throw new NotSupportedException(requestedAction.ToString());
					}
				}
				else
				{
					// ops
					throw new PackageImporterException(ImportSkipped.InvalidDocument, "Invalid import action. " + requestedAction.ToString());
				}
			}

			if (bcDoc == null)
			{
				throw new PackageImporterException(ImportSkipped.InvalidDocument, string.Format(Properties.ImportPackageResources.ERR_FailedToImportDocument, revision.ValueDocumentName));
			}

			// amObjectID
			amObjectID = bcDoc.ID;

			var displayName = bcDoc.DisplayName;

			//ID, Name, Path, Revision
			auditInfo.ID = amObjectID;
			auditInfo.Name = displayName;
			auditInfo.Path = bcDoc.Path;
			auditInfo.Revision = bcDoc.Versionable.VersionNr;

			// and register new doc
			AuditActionType actionType;
			if (!_ImportAction2Audit.TryGetValue(requestedAction, out actionType))
				actionType = AuditActionType.InternalAction;

			auditInfo.Records.Add(new AuditInfo.RecordInfo
			{
				ActionType = actionType,
				Arg1 = requestedAction.ToString(),
			});

			// ReturnOnly skips property updates, file type, rendition format, the portal flag, the
			// thumbnail and the workflow, but references and hybrid parts below are still
			// processed.
			if (requestedAction != DocumentImportAction.ReturnOnly)
			{ 
				// update properties
				UpdateRevision(bcDoc, revision.ValueDocumentType, displayName, revision.ValueRevisionNumber, revision.ValueCustom, documentPath, renditionPath, Profile.ImportTitleBlocks);

				// save the _ISCHANGEDBYPORTAL property
				bool valueChangedByPortal = false;
				Boolean.TryParse(revision.ValueChangedByPortal, out valueChangedByPortal);
				// Without an explicit file type, the text after the first dot of the document name
				// is upper-cased and " File" appended. For example, "plan.v2.dwg" gives "V2.DWG
				// File". A name without a dot gives IndexOf -1 + 1 = 0, so "readme" gives "README
				// File".
				String valueFileType = ((revision.ValueFileType != "") ? revision.ValueFileType : (revision.ValueDocumentName.Substring(revision.ValueDocumentName.IndexOf(".") + 1).ToUpper() + " File"));
				// Without an explicit rendition format, the text after the last dot of the
				// rendition path is upper-cased, so "out\a.pdf" gives "PDF"; an empty path gives
				// "".
				String valueRenditionFormat = ((revision.ValueRenditionFormat != "") ? revision.ValueRenditionFormat : revision.ValueRenditionContentPath.Substring(revision.ValueRenditionContentPath.LastIndexOf(".") + 1).ToUpper());

				// update document properties for the main file
				Repository.SavePropertyValue(bcDoc, "AMFSObjectPropertySet._FILETYPE", valueFileType);

				// if we have a pdf, make sure we set the right rendition type
				if (revision.ValueRenditionContentPath != "" && revision.ValueRenditionFormat != "")
				{
					Repository.SavePropertyValue(bcDoc, "BCRenditionPropertySet._FORMAT", valueRenditionFormat);
				}
				// if we have a pdf without a defined rendition format, use the filetype-specific default
				if (revision.ValueRenditionContentPath != "" && revision.ValueRenditionFormat == "")
				{
					Repository.SavePropertyValue(bcDoc, "BCRenditionPropertySet._FORMAT", valueRenditionFormat);
				}

				// The portal flag comes from bool.TryParse, so anything but "true" or "false" (any
				// case) saves false. A failure to save it is only logged as a warning.
				try
				{
					Repository.SavePropertyValue(bcDoc, MeridianProxy.Supports.AML.AMLHelper.FullPropertyName("AMDocumentPropertySet", "_ISCHANGEDBYPORTAL"), valueChangedByPortal);
				}
				catch (Exception)
				{
					LogFacade.WriteWarning("Cannot save property AMDocumentPropertySet._ISCHANGEDBYPORTAL value (" + valueChangedByPortal + ")");
				}
			}

			// create referenced parts
			if (referencedParts != null && referencedParts.Count > 0)
			{
				CreateReferences(bcDoc, referencedParts, auditInfo);
			}

			// handle hybridpart imports for hybrid documents
			foreach (var hp in hybridParts)
			{
				var hpAction = hp.GetActionToPerform();

				switch (hpAction)
				{
					case DocumentImportAction.SkipUnchanged:
						hp.ActionPerformed = DocumentImportAction.SkipUnchanged;
						hp.ActionFeedback = string.Empty;
						break;
					case DocumentImportAction.ReturnOnly:
						hp.ActionPerformed = DocumentImportAction.ReturnOnly;
						hp.ActionFeedback = string.Empty;
						break;
					default:
						// hybridpart import
						var hpDocFileName = GetContentPath(hp.ValueSourceContentPath);
						var hpDocDisplayName = string.IsNullOrWhiteSpace(hp.ValueDocumentName) ? Path.GetFileName(hp.ValueSourceContentPath) : hp.ValueDocumentName;
						AddHybridPart(bcDoc, hpDocDisplayName, hpDocFileName);
						hp.ActionPerformed = DocumentImportAction.AddSupplementalContent;
						hp.ImportSkippedReason = string.IsNullOrEmpty(hpDocFileName) ? ImportSkipped.CannotReadContentFile : ImportSkipped.NothingToDo;
						hp.ActionFeedback = string.Empty;

						auditInfo.Records.Add(new AuditInfo.RecordInfo { ActionType = AuditActionType.ExportHybridpartsAdded, Arg1 = hpDocDisplayName, Arg2 = hpDocFileName });
						break;
				}
			};

			// see if we need to refresh thumbnail
			if (requestedAction != DocumentImportAction.ReturnOnly)
			{
				if (Profile.UpdateThumbnail)
				{
					UpdateThumbnail(bcDoc, message => { });
					auditInfo.Records.Add(new AuditInfo.RecordInfo { ActionType = AuditActionType.ThumbnailUpdated });
				}

				try
				{
					// Portal means the profile has a Meridian360Name. The starting release
					// decision is false for a portal ConvertToRevision, true for any other portal
					// import, false for a non-portal row with no workflow state, and true
					// otherwise.
					var isComingFromPortal = !string.IsNullOrEmpty(Profile.Meridian360Name);
					var destroyOlderVersions = isComingFromPortal && requestedAction == DocumentImportAction.ConvertToRevision;
					var noWorkflow = string.IsNullOrEmpty(revision.ValueWorkflowState);

					//release if Meridian360
					var release = !(destroyOlderVersions || (!isComingFromPortal && noWorkflow));
					bool mustRestoreNewState = false;

					// "CWF:<workflow>.<state>" migrates the document into that workflow definition
					// and state without releasing it. "SDWF:<flag>" parses a workflow flag
					// ignoring case; an unknown flag makes Enum.Parse throw, and the catch below
					// logs it. A state without a colon, with another prefix, or naming an unknown
					// workflow or state falls back to releasing.
					if (!string.IsNullOrEmpty(revision.ValueWorkflowState))
					{
						bool continueWithDefaultAction = true;	

						var splits = revision.ValueWorkflowState.Split(':');
						if (splits.Length > 1)
						{
							if (splits[0].Equals("CWF", StringComparison.OrdinalIgnoreCase))
							{
								var wfsa = splits[1].Split('.');
								if (wfsa.Length >= 2)
								{
									var workflow = Repository.Environment.WorkflowDefinitions.FirstOrDefault(wfd => wfd.Name.Equals(wfsa[0], StringComparison.OrdinalIgnoreCase));
									if (workflow != null)
									{
										var state = workflow.WorkflowStates.FirstOrDefault(wfs => wfs.Name.Equals(wfsa[1], StringComparison.OrdinalIgnoreCase));
										if (state != null)
										{
											bcDoc.Workflow.Migrate(workflow, state);
											release = false;
											continueWithDefaultAction = false;
										}
									}
								}
							}
							else if (splits[0].Equals("SDWF", StringComparison.OrdinalIgnoreCase))
							{
								var state = (DocumentWorkflowFlags)Enum.Parse(typeof(DocumentWorkflowFlags), splits[1], true);
								switch (state)
								{
									// Released and Draft release the document. InSignature writes
									// the status property and changes state without release.
									// InProgress releases and then restores InProgress. Every
									// other flag leaves the document unreleased.
									case DocumentWorkflowFlags.Released:
									case DocumentWorkflowFlags.Draft:
										release = true;
										break;
									case DocumentWorkflowFlags.InSignature:
										Repository.SavePropertyValue(bcDoc, MeridianProxy.Supports.AML.AMLHelper.FullPropertyName("AMDocumentWorkFlowPropertySet", "_STATUS"), state);
										bcDoc.Workflow.ChangeState(DocumentWorkflowFlags.InSignature, "", bcDoc.Repository.User);
										release = false;
										break;
									case DocumentWorkflowFlags.InProgress:
										release = true;
										mustRestoreNewState = true;
										break;
									default:
										release = false;
										break;
								}
								continueWithDefaultAction = false;
							}
						}

						// the passed state not applied?
						if(continueWithDefaultAction)
						{
							release = true;
						}
					}
					else
					{
						// no destination status, but configured to place doc in released (when documents are placed into folders)
						if (Profile.ReleaseDocByDefault)
							release = true;
					}


					if (release)
					{
						ReleaseRevision(bcDoc.ID);

						if (mustRestoreNewState) // restore state
						{
							bcDoc.Workflow.ChangeState(DocumentWorkflowFlags.InProgress, string.Empty, string.Empty);
						}
					}

					// Portal imports raise the "ImportPackage_AfterImportedFromPortal" script
					// event with no parameters, and its log messages are discarded.
					if (isComingFromPortal)
					{
						object[] parameters = new object[] { };
						Action<string> log = message =>
						{
						};
						Dms.Meridian.Publishing.Utils.RaiseVbEvent(bcDoc.Repository, bcDoc.ID, "ImportPackage_AfterImportedFromPortal", parameters, log);
					}
				}
				catch(Exception ex)
				{
					LogFacade.WriteError(ex);
				}
			}

			// Only when both source and rendition are missing is the reason CannotReadContentFile;
			// the document has still been created or updated.
			if (string.IsNullOrEmpty(documentPath) && string.IsNullOrEmpty(renditionPath))
			{
				// meridian cannot import documents without source and rendition content
				importSkippedReason = ImportSkipped.CannotReadContentFile;
			}

			// The document is disposed here, so the caller keeps only its path in actionFeedback
			// and its ID in amObjectID.
			actionFeedback = bcDoc.Path;

			bcDoc.Dispose();
		}

		/// <summary>
		/// A path that is not a folder makes the null cast fail on the call below; that failure,
		/// like any other, is logged and gives false.
		/// </summary>
		public bool DocumentExists(string folderPath, string documentName)
		{
			try
			{
				using (var folder = Repository.GetFSObject(folderPath) as BCFolder)
				{
					return folder.HasChildWithDisplayName(documentName);
				}
			}
			catch(Exception ex)
			{
				LogFacade.WriteWarning(ex);
			}

			return false;
		}


		/// <summary>
		/// True only when the object at the path is a folder, so a document path gives false;
		/// exceptions are logged and also give false.
		/// </summary>
		public bool FolderExists(string folderPath)
		{
			try
			{
				using (var folder = Repository.GetFSObject(folderPath) as BCFolder)
				{
					return (folder != null);
				}
			}
			catch (Exception ex)
			{
				LogFacade.WriteWarning(ex);
			}

			return false;
		}



		/// <summary>
		/// A PackageImporterException from the helper keeps its own skip reason; other failures
		/// become CannotUpdateProperties carrying only the message.
		/// </summary>
		private BCDocument NewDocument(string importPath, string documentTypeName, string documentName)
		{
			try
			{
				return this.Import.CreateNewDocument(importPath, documentTypeName, documentName);
			}
			catch (PackageImporterException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new PackageImporterException(ImportSkipped.CannotUpdateProperties, ex.Message);
			}

		}

		/// <summary>
		/// forceNewRevision is true only for ConvertToRelease; any failure becomes
		/// CannotUpdateProperties with the original exception kept as inner.
		/// </summary>
		private BCDocument NewRevision(string amObjectID, string documentTypeName, string documentName, bool forceNewRevision)
		{
			try
			{
				return this.Import.CreateRevision(amObjectID, documentTypeName, documentName, forceNewRevision);
			}
			catch (Exception ex)
			{
				throw new PackageImporterException(ImportSkipped.CannotUpdateProperties, ex.Message, ex);
			}

		}

		/// <summary>
		/// Helper failures become CannotUpdateProperties with the original exception kept as inner.
		/// </summary>
		private BCDocument NewVersion(string amObjectID, string documentTypeName, string documentName)
		{
			try
			{
				return this.Import.CreateVersion(amObjectID, documentTypeName, documentName);
			}
			catch (Exception ex)
			{
				throw new PackageImporterException(ImportSkipped.CannotUpdateProperties, ex.Message, ex);
			}


		}

		/// <summary>
		/// Public so the document can be released outside ImportRevision. Failures become
		/// CannotUpdateProperties with only the message; inside ImportRevision that exception is
		/// caught and logged.
		/// </summary>
		public void ReleaseRevision(string amObjectID)
		{
			try
			{
				this.Import.ReleaseRevision(amObjectID);
			}
			catch (Exception ex)
			{
				throw new PackageImporterException(ImportSkipped.CannotUpdateProperties, ex.Message);
			}
		}

		/// <summary>
		/// Used for DeriveNewVersion after an unlock commit may have replaced the repository, so
		/// Import builds a fresh helper on the new repository.
		/// </summary>
		private BCDocument NewDerivedVersion(string amObjectID, string documentTypeName, string documentName)
		{
			try
			{
				return this.Import.CreateDerivedVersion(amObjectID, documentTypeName, documentName);
			}
			catch (Exception ex)
			{
				throw new PackageImporterException(ImportSkipped.CannotUpdateProperties, ex.Message, ex);
			}


		}

		/// <summary>
		/// Used for ReplaceVersion; failures are wrapped as CannotUpdateProperties the same way as
		/// for a derived version.
		/// </summary>
		private BCDocument NewReplacedVersion(string amObjectID, string documentTypeName, string documentName)
		{
			try
			{
				return this.Import.CreateReplacedVersion(amObjectID, documentTypeName, documentName);
			}
			catch (Exception ex)
			{
				throw new PackageImporterException(ImportSkipped.CannotUpdateProperties, ex.Message, ex);
			}


		}
		#endregion
		#endregion

		#region audit information
		/// <summary>
		/// ImportRevision fills this with the resulting document's ID, name, path and version
		/// number. It then adds records in order: the import action, each reference, each added
		/// hybrid part and, when refreshed, the thumbnail.
		/// </summary>
		public class AuditInfo
		{
			public string ID;
			public string Name;
			public string Path;
			public string Revision;
			public List<RecordInfo> Records;

			/// <summary>
			/// Records starts as an empty list, so ImportRevision can append to it without a null
			/// check.
			/// </summary>
			public AuditInfo()
			{
				Records = new List<RecordInfo>();
			}

			/// <summary>
			/// Argument meaning depends on ActionType. For the import action, Arg1 is the requested
			/// action's name. For references, Arg1 is the target document ID and Arg2 the reference
			/// name. For hybrid parts, Arg1 is the display name and Arg2 the resolved file path.
			/// </summary>
			public class RecordInfo
			{
				public AuditActionType ActionType;
				public string Arg1;
				public string Arg2;
				public string Arg3;
			}
		}
		#endregion

	}
}
