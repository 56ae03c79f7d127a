namespace FenveTor.ExplorerServer.Services.Import
{
	using System;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using FenveTor.EnterpriseService.ServerUtility.Persistance;
	using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
	using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Explorer;
	using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

	using FenveTor.Explorer.Common.BusinessObjects;
	using FenveTor.Explorer.Common.BusinessObjects.Collections;
    using FenveTor.Explorer.Common.BusinessObjects.Expressions;
	using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts;
	using Business;
	using Services;
	using FenveTor.ExplorerServer.Services.Core;
	using Services.Administration;
	using FenveTor.ExplorerServer.Security;
    using FenveTor.Explorer.Common.BusinessObjects.Items;
    using FenveTor.EnterpriseService.Data.Publishing;
    using FenveTor.EnterpriseService.TaskManagement.Data;
    using FenveTor.ExplorerServer.Business.Supports.Extensions;
    using FenveTor.Supports;
    using FenveTor.Explorer.Common.BusinessObjects.Exceptions;
    using FenveTor.Logging;

	/// <summary>
	/// 
	/// </summary>
	public class PublishService : ServiceBase, IPublishService
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sf"></param>
		/// <param name="facade"></param>
		/// <param name="bl"></param>
		/// <param name="logger"></param>
		/// <param name="requiresRepository"></param>
		public PublishService(ServiceFacade sf, BusinessFacade facade, BusinessManagers bl, ILogger logger, bool requiresRepository) : base(sf, facade, bl, logger, requiresRepository)
		{ 
		}

		/// <summary>
		/// Register an import source 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="sourceDmsName"></param>
		/// <param name="serverName"></param>
		/// <param name="webAccessRoot"></param>
		/// <param name="webAccessID"></param>
		/// <param name="details"></param>
		/// <returns></returns>
		public virtual string RegisterImportSource(string repositoryName, string sourceDmsName, string serverName, string streamroot, string webAccessRoot, string webAccessID, string details)
		{
            // Only the source DMS name is validated here. serverName is the one required value;
            // the other optional strings are normalised to empty so the manager never gets null.
            SystemManager.ValidateRepositoryName(sourceDmsName);

			if (string.IsNullOrEmpty(serverName)) throw new ArgumentNullException("serverName");
			// Null and empty strings are both stored as an empty string.
			if (string.IsNullOrEmpty(streamroot)) streamroot = string.Empty;
			if (string.IsNullOrEmpty(webAccessRoot)) webAccessRoot = string.Empty;
			if (string.IsNullOrEmpty(webAccessID)) webAccessID = string.Empty;
			if (string.IsNullOrEmpty(details)) details = string.Empty;

			return PublishManager.RegisterImportSource(sourceDmsName, serverName, streamroot, webAccessRoot, webAccessID, details);
		}

		/// <summary>
		/// Updates item modified time in central server, so that items can be updated based on this information
		/// </summary>
		/// <param name="category"></param>
		/// <param name="globalID"></param>
		/// <param name="ftupdated"></param>
		public virtual void SetUpdateTime(string repositoryName, BusinessObjectCategory category, string globalID, DateTime? ftupdated)
		{
			RequireServiceProcess();

			// The call is resolved without the required flag; a result of zero or below is treated
			// as not found and the update is skipped silently.
			Int32 itemID = SystemManager.ResolveGlobalIDEx(category, globalID, false);
			if (itemID > 0)
				SystemManager.SetUpdateTime(category, itemID, ftupdated);
		}

		/// <summary>
		/// Returns null if the item shold not be update because it does not exist centrally
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="globalID"></param>
		/// <returns></returns>
		public virtual DateTime? GetDocTagUpdateTime(string repositoryName, string globalID)
		{
			RequireServiceProcess();
			
			// Documents are tried before object tags, so if the same global ID resolves in both,
			// the document's time is returned.
			Int32 itemID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.Document, globalID, false);
			if (itemID > 0)
				return SystemManager.GetUpdateTime(BusinessObjectCategory.Document, itemID);
			
			// An ID found in neither category returns null, which callers take to mean the item
			// should not be updated.
			itemID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.ObjectTag, globalID, false);
			if (itemID > 0)
				return SystemManager.GetUpdateTime(BusinessObjectCategory.ObjectTag, itemID);

			return null;
		}

		/// <summary>
		/// Returns null if the item shold not be update because it does not exist centrally
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="globalID"></param>
		/// <returns></returns>
		public virtual DateTime? GetProjectUpdateTime(string repositoryName, string globalID)
		{
			RequireServiceProcess();

			Int32 itemID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.Project, globalID, false);
			if (itemID > 0)
				return SystemManager.GetUpdateTime(BusinessObjectCategory.Project, itemID);

			return null;
		}

		/// <summary>
		/// It uses the oldAMObjectID to check the local object has and updates the GlobalID information 
		/// </summary>
		public virtual void UpdateGlobalID(string repositoryName, BusinessObjectCategory mode, string oldAMObjectID, string newGlobalID)
		{
			RequireServiceProcess();

			// An empty new global ID makes the call a no-op, even for an existing item.
			if (string.IsNullOrEmpty(newGlobalID)) return;

			Int32 itemID = SystemManager.ResolveGlobalIDEx(mode, oldAMObjectID, false);
			if (itemID > 0)
				SystemManager.SetGlobalID(mode, itemID.ToString(), newGlobalID);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="importSourceName"></param>
		/// <param name="folderPath"></param>
		/// <param name="globalID"></param>
		/// <param name="projectName"></param>
		/// <param name="projectTypeName"></param>
		/// <param name="parentProjectGlobalID"></param>
		/// <param name="creationDate"></param>
		/// <param name="createdByUser"></param>
		/// <param name="managers"></param>
		/// <param name="toDoAction"></param>
		/// <param name="stateText"></param>
		/// <param name="projectNumber"></param>
		/// <param name="properties"></param>
		/// <param name="autoDelete"></param>
		/// <returns>Project ID</returns>
		public virtual string ImportProject(string repositoryName, string importSourceName, List<FolderWithID> folderPath, string globalID, string projectName, string projectTypeName,
			string parentProjectGlobalID, DateTime creationDate, EnterpriseUser createdByUser, List<string> managers, string toDoAction, string stateText, string workflowLog, string projectNumber, Collection<Property> properties, bool autoDelete)
		{
			RequireServiceProcess();

			int importSourceID = SystemManager.ResolveImportSourceName(importSourceName);
			
			int createdByUserID = SystemManager.RegisterEnterpriseUser(createdByUser);
			// The creation date is validated and converted to UTC before use; the import below
			// only gets the UTC value.
			DateTime creationDateUtc = SystemManager.ValidateCreationDate(creationDate);
			SystemManager.ValidateName(BusinessObjectCategory.Project, projectName);

			//
			// some data cleaning
			#region Initialize
			if (properties == null) properties = new Collection<Property>();
			#endregion

			//
			// validate type
			int projectTypeID = SystemManager.ValidateTypeName(BusinessObjectCategory.Project, projectTypeName);

			//
			// globalid
			SystemManager.ValidateGlobalIDInput(globalID);

			//
			// Resolve the parent project, if any, otherwise find the Area that contains the list of folders 
			int parentProjectID = -1;
			// Without a parent project global ID, the parent is the security area found from the
			// folder path; the resolved folder list is not used further.
			if (string.IsNullOrEmpty(parentProjectGlobalID))
			{
				List<FolderWithID> realFolders;
				parentProjectID = SystemManager.GetSecurityAreaIDFromPath(folderPath, out realFolders);
			}
			else
			{
				parentProjectID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.Project, parentProjectGlobalID, true);
			}
			// Both branches must produce a positive ID; anything else is reported as a missing
			// area.
			if (parentProjectID <= 0)
				throw new Exception("Area not found"); 

			//
			// Create the project
			int projectID = PublishManager.ImportProject(importSourceID, globalID, projectName, projectTypeID, parentProjectID, creationDateUtc,
				createdByUserID, managers, toDoAction, stateText, workflowLog, properties, projectNumber, autoDelete);

			return projectID.ToString();
		}

		/// <summary>
		/// Creates a folder under the specific fully folder path. The first folder part refers to a folder, a project or a saved search and it will 
		/// override the operation context. The whole folder path is returned and the target folder is the last one.
		/// 
		/// Example:
		/// In an area named "Projects/Project1", the full path is "Projects/Project1/folder1/folder2". 
		/// In an saved search (root) named "TopQueTenSWEquipments" the full path is "TopQueTenSWEquipments/folder1/folder2".
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="importSourceName"></param>
		/// <param name="fullPath">There must be at least one element returned</param>
		/// <returns></returns>
		public virtual Folder CreateFolder(string repositoryName, string importSourceName, string projectGlobalID, List<FolderWithID> fullPath)
		{
			RequireServiceProcess();
			if (fullPath == null) { throw new ArgumentNullException("fullPath"); }

			int projectID = -1;
			int importSourceID = SystemManager.ResolveImportSourceName(importSourceName);

			//
			// Get the area Id
			List<FolderWithID> realFolders = null;
			// Without a project global ID, the area and the folder list to create both come from
			// path resolution. With a project global ID, fullPath is passed through unchanged.
			if (string.IsNullOrEmpty(projectGlobalID))
			{
				projectID = SystemManager.GetSecurityAreaIDFromPath(fullPath, out realFolders);
			}
			else
			{
				projectID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.Project, projectGlobalID, true);
				realFolders = fullPath;
			}

			// The calling user is registered before the area check, so this happens even when the
			// call then throws.
			int userID = SystemManager.RegisterEnterpriseUser(Context.User);
			if (projectID <= 0) throw new Exception("Target area required");

			//
			// Create and return folder
			int mainFolderID = PublishManager.CreateFolder(projectID, importSourceID, realFolders, userID);
			// Returns the last created folder, which is the target of the path.
			return DocumentManager.GetFolder(mainFolderID.ToString());
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <returns></returns>
		public virtual List<DocumentType> GetAllDocumentTypes(string repositoryName)
		{
			return ConfigurationManager.GetAllDocumentTypes();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <returns></returns>
		public virtual List<ObjectTagType> GetAllObjectTagTypes(string repositoryName)
		{
			return ConfigurationManager.GetAllObjectTagTypes();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <returns></returns>
		public virtual List<AreaType> GetAllProjectTypes(string repositoryName)
		{
			return ConfigurationManager.GetAllProjectTypes();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <returns></returns>
		public virtual List<DocumentReferenceType> GetAllDocumentReferenceTypes(string repositoryName)
		{
			return ConfigurationManager.GetAllDocumentReferenceTypes();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <returns></returns>
		public virtual List<ObjectTagReferenceType> GetAllObjectTagReferenceTypes(string repositoryName)
		{
			return ConfigurationManager.GetAllObjectTagReferenceTypes();
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <returns></returns>
		public virtual List<PropertyDefinition> GetPropertyDefinitions(string repositoryName, BusinessObjectCategory category, bool includeHiddenProperties)
		{
			switch (category)
			{
				// The flag is inverted: including hidden properties means asking the configuration
				// for a list that is not limited to visible ones.
				case BusinessObjectCategory.Document: return ConfigurationManager.GetDocumentPropertyDefinitions(!includeHiddenProperties);
				case BusinessObjectCategory.ObjectTag: return ConfigurationManager.GetObjectTagPropertyDefinitions(!includeHiddenProperties);
				case BusinessObjectCategory.Project: return ConfigurationManager.GetAreaPropertyDefinitions(!includeHiddenProperties);
			}

			// Categories other than Document, ObjectTag and Project throw, with the category name
			// as the message.
			throw new NotSupportedException(category.ToString());
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="propertyName"></param>
		/// <param name="newDisplayName"></param>
		public virtual void UpdatePropertyDefinitions(string repositoryName, BusinessObjectCategory category, List<string> propertyName, List<string> newDisplayName)
		{
			RequireServiceProcess();

			switch (category)
			{
				case BusinessObjectCategory.Document:
					ConfigurationManager.UpdateDocumentPropertyDisplayName(propertyName, newDisplayName);
					return;
				case BusinessObjectCategory.ObjectTag:
					ConfigurationManager.UpdateObjectTagPropertyDisplayName(propertyName, newDisplayName);
					return;
				case BusinessObjectCategory.Project:
					ConfigurationManager.UpdateAreaPropertyDisplayName(propertyName, newDisplayName);
					return;
			}

			// Same set of categories as GetPropertyDefinitions; any other value throws.
			throw new NotSupportedException(category.ToString());
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="typeName"></param>
		/// <param name="newDisplayName"></param>
		public virtual void UpdateTypeDisplayName(string repositoryName, BusinessObjectCategory category, string typeName, string newDisplayName)
		{
			RequireServiceProcess();

			switch (category)
			{
				case BusinessObjectCategory.Document:
					ConfigurationManager.UpdateDocumentTypeDisplayName(typeName, newDisplayName);
					return;
				case BusinessObjectCategory.ObjectTag:
					ConfigurationManager.UpdateObjectTagTypeDisplayName(typeName, newDisplayName);
					return;
				case BusinessObjectCategory.Project:
					ConfigurationManager.UpdateAreaTypeDisplayName(typeName, newDisplayName);
					return;
			}

			throw new NotSupportedException(category.ToString());
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="typeName"></param>
		/// <param name="newDisplayName"></param>
		/// <param name="isPart"></param>
		public virtual void UpdateDocumentReferenceType(string repositoryName, string typeName, string newDisplayName, bool isPart)
		{
			RequireServiceProcess();

			ConfigurationManager.UpdateDocumentReferenceTypeDisplayName(typeName, newDisplayName, isPart);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="typeName"></param>
		/// <param name="newDisplayName"></param>
		public virtual void UpdateObjectTagReferenceType(string repositoryName, string typeName, string newDisplayName)
		{
			RequireServiceProcess();

			ConfigurationManager.UpdateObjectTagReferenceTypeDisplayName(typeName, newDisplayName);
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="propertyDefinition"></param>
		public virtual void CreateCustomDocumentProperty(string repositoryName, PropertyDefinition propertyDefinition)
		{
			RequireServiceProcess();

			// A null definition throws here. The name is validated with the document category's
			// rules.
			SystemManager.ValidateName(BusinessObjectCategory.Document, propertyDefinition.Name);

			// The caller's definition is changed in place: an empty display name is replaced by
			// the internal name before it is stored.
			if (string.IsNullOrEmpty(propertyDefinition.DisplayName))
				propertyDefinition.DisplayName = propertyDefinition.Name;

			ConfigurationManager.CreateCustomDocumentProperty(propertyDefinition);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="propertyDefinition"></param>
		public virtual void CreateCustomObjectTagProperty(string repositoryName, PropertyDefinition propertyDefinition)
		{
			RequireServiceProcess();

			SystemManager.ValidateName(BusinessObjectCategory.ObjectTag, propertyDefinition.Name);

			// Same defaulting as for documents: an empty display name becomes the name, on the
			// caller's object.
			if (string.IsNullOrEmpty(propertyDefinition.DisplayName))
				propertyDefinition.DisplayName = propertyDefinition.Name;

			ConfigurationManager.CreateCustomObjectTagProperty(propertyDefinition);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="propertyDefinition"></param>
		public virtual void CreateCustomProjectProperty(string repositoryName, PropertyDefinition propertyDefinition)
		{
			RequireServiceProcess();

			SystemManager.ValidateName(BusinessObjectCategory.Project, propertyDefinition.Name);

			// Same defaulting of display name to name; project properties are stored as area
			// properties.
			if (string.IsNullOrEmpty(propertyDefinition.DisplayName))
				propertyDefinition.DisplayName = propertyDefinition.Name;

			ConfigurationManager.CreateCustomAreaProperty(propertyDefinition);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="name"></param>
		/// <param name="displayName"></param>
		/// <returns></returns>
		public virtual bool CreateProjectType(string repositoryName, string name, string displayName)
		{
			RequireServiceProcess();

			// An empty type name throws ArgumentException without a parameter name; an empty
			// display name falls back to the name.
			if (string.IsNullOrEmpty(name))
				throw new ArgumentException(); 

			if (string.IsNullOrEmpty(displayName))
				displayName = name;

			// The project type is stored as an AreaType; the boolean result comes straight from
			// the manager.
			AreaType info = new AreaType() { Name = name, DisplayName = displayName };
			return PublishManager.CreateProjectType(info);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="name"></param>
		/// <param name="displayName"></param>
		/// <returns></returns>
		public virtual bool CreateDocumentType(string repositoryName, string name, string displayName)
		{
			RequireServiceProcess();
			if (string.IsNullOrEmpty(name)) throw new ArgumentException();
			if (string.IsNullOrEmpty(displayName))
				displayName = name;

			DocumentType info = new DocumentType() { Name = name, DisplayName = displayName };
			return PublishManager.CreateDocumentType(info);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="name"></param>
		/// <param name="displayName"></param>
		/// <param name="isPart"></param>
		/// <returns></returns>
		public virtual bool CreateDocumentReferenceType(string repositoryName, string name, string displayName, bool isPart)
		{
			RequireServiceProcess();
			if (string.IsNullOrEmpty(name)) throw new ArgumentException();
			if (string.IsNullOrEmpty(displayName))
				displayName = name;

			DocumentReferenceType info = new DocumentReferenceType() { Name = name, DisplayName = displayName, IsPart = isPart };
			return PublishManager.CreateDocumentReferenceType(info);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="name"></param>
		/// <param name="displayName"></param>
		/// <returns></returns>
		public virtual bool CreateObjectTagType(string repositoryName, string name, string displayName)
		{
			RequireServiceProcess();
			if (string.IsNullOrEmpty(name)) throw new ArgumentException();
			if (string.IsNullOrEmpty(displayName))
				displayName = name;

			ObjectTagType info = new ObjectTagType() { Name = name, DisplayName = displayName };
			return PublishManager.CreateObjectTagType(info);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="name"></param>
		/// <param name="displayName"></param>
		/// <returns></returns>
		public virtual bool CreateObjectTagReferenceType(string repositoryName, string name, string displayName)
		{
			RequireServiceProcess();
			if (string.IsNullOrEmpty(name)) throw new ArgumentException();
			if (string.IsNullOrEmpty(displayName))
				displayName = name;

			ObjectTagReferenceType info = new ObjectTagReferenceType() { Name = name, DisplayName = displayName };
			return PublishManager.CreateObjectTagReferenceType(info);
		}


		/// <summary>
		/// Registers a new document in the Explorer database
		/// </summary>
		/// <returns></returns>
		public virtual string ImportDocument(string repositoryName, string sourceDmsName, string globalID, Folder folder, bool autoDelete, string stateText, List<string> toDoPersons, string toDoAction,
			string workflowState, string lockedInProjectGlobalID, string workflowLog, DateTime? expirationDate, bool? removeLocalCopy, DateTime? restrictedAccessDate, DateTime? retentionModified, string retentionModifiedBy,
			string pageLayout, string pageSize, string pageOrientation, string renderColor, string penSettingsFile, 
			bool hasRevisionUnderChange, string documentNumber)
		{
			RequireServiceProcess();

			//
			// Parse numeric IDs
			int sourceRepositoryId = SystemManager.ResolveImportSourceName(sourceDmsName);
			SystemManager.ValidateGlobalIDInput(globalID);

			// The project ID comes from the folder's AreaID. A null folder or a non-numeric AreaID
			// throws here.
			int projectID = int.Parse(folder.AreaID);
			
			// Resolved without the required flag, so an empty or unknown locked-in project global
			// ID is passed on as the resolver's not-found value.
			int lockedInProjectID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.Project, lockedInProjectGlobalID, false);
			// The import source ID is passed as a string, as in ImportObjectTag.
			int docID = PublishManager.ImportDocument(sourceRepositoryId.ToString(), globalID, projectID, folder.ID, autoDelete, stateText, toDoPersons,
				toDoAction, workflowState, lockedInProjectID, workflowLog, expirationDate, removeLocalCopy, restrictedAccessDate, retentionModified, retentionModifiedBy,
				pageLayout, pageSize, pageOrientation, renderColor, penSettingsFile, 
				hasRevisionUnderChange, documentNumber);

			return docID.ToString();
		}

		/// <summary>
		/// Importers allowed to update properties
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="documentID"></param>
		/// <param name="revisionGlobalID"></param>
		/// <param name="documentTypeName"></param>
		/// <param name="creationDate"></param>
		/// <param name="createdByUser"></param>
		/// <param name="modifiedDate"></param>
		/// <param name="modifiedByUser"></param>
		/// <param name="state"></param>
		/// <param name="fileName"></param>
		/// <param name="revisionNumber"></param>
		/// <param name="properties"></param>
		/// <param name="importedReferences"></param>
		/// <param name="relatedObjectTagGlobalIds"></param>
		/// <returns></returns>
		public virtual string ImportDocumentRevision(string repositoryName, string documentID, string revisionGlobalID, string documentTypeName, DateTime? creationDate, EnterpriseUser createdByUser,
			DateTime modifiedDate, EnterpriseUser modifiedByUser, DocumentWorkflowState state, string fileName, string revisionNumber, Collection<Property> properties, List<ExternalReference> importedReferences, List<string> relatedObjectTagGlobalIds,
			bool removePreviousRevisions)
		{
			RequireServiceProcess();

			// documentID is only checked for being non-empty; it is not checked to be numeric
			// here.
			if (string.IsNullOrEmpty(documentID)) { BusinessExtensions.ThrowInvalidArgumentException("documentID", documentID); }

			SystemManager.ValidateGlobalIDInput(revisionGlobalID);

			// Register users
			int createdByUserId = SystemManager.RegisterEnterpriseUser(createdByUser);
			// Both users are registered before the date, name and type checks run, so a later
			// validation failure still leaves the registrations made.
			int modifiedByUserId = SystemManager.RegisterEnterpriseUser(modifiedByUser);

			// Check creation valid range
			DateTime creationDateUtc = SystemManager.ValidateCreationDate(creationDate);

			SystemManager.ValidateName(BusinessObjectCategory.Document, fileName);

			//
			// some data cleaning
			if (properties == null) properties = new Collection<Property>();

			// The type name must resolve to an existing document type; the ID is what gets stored.
			int typeID = SystemManager.ValidateTypeName(BusinessObjectCategory.Document, documentTypeName);

			//
			// Create revision
			string revisionID = PublishManager.ImportDocumentRevision(documentID, revisionGlobalID, typeID, creationDateUtc, createdByUserId, modifiedDate, modifiedByUserId, state,
				fileName, revisionNumber, properties, importedReferences, relatedObjectTagGlobalIds, removePreviousRevisions);

			return revisionID;
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="itemID"></param>
		/// <param name="category"></param>
		/// <param name="masterGlobalID"></param>
		/// <param name="projectCopyStatus"></param>
		/// <returns></returns>
		public virtual bool ImportProjectCopyStatus(string repositoryName, string itemID, BusinessObjectCategory category, string masterGlobalID, ProjectCopyStatus projectCopyStatus)
		{
			RequireServiceProcess();

			if (string.IsNullOrEmpty(itemID)) { BusinessExtensions.ThrowInvalidArgumentException("itemID", itemID); }

			// If the master global ID does not resolve, nothing is written and false is returned.
			int masterItemId = SystemManager.ResolveGlobalIDEx(category, masterGlobalID, false);
			if (masterItemId > 0)
			{
				// Register a master item
				PublishManager.ImportProjectCopyStatus(itemID, category, masterItemId, projectCopyStatus);
				return true;
			}

			return false;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="importSourceName"></param>
		/// <param name="areaGlobalID"></param>
		/// <param name="masterItemID"></param>
		/// <param name="masterRevisionID"></param>
		/// <param name="projectCopyGlobalID"></param>
		/// <param name="projectIsActive">Defines if the relation object is considered active</param>
		/// <returns></returns>
		public virtual string ImportStartProjectCopy(string repositoryName, BusinessObjectCategory category, string importSourceName, string areaGlobalID,
			string masterItemID, string masterRevisionID, string projectCopyGlobalID, bool projectIsActive)
		{
			RequireServiceProcess();

			int areaID = -1;
			if (string.IsNullOrEmpty(areaGlobalID))
			{
				// Get the first area directly accessible
				areaID = int.Parse(SecurityManager.GetAllSecurityAreas(null).Items[0].ID);
			}
			else
			{
				areaID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.Project, areaGlobalID, true);
			}

			// The area is resolved before this check, so a bad area global ID fails before an
			// unsupported category is reported. Only ObjectTag and Document are accepted.
			if (category != BusinessObjectCategory.ObjectTag && category != BusinessObjectCategory.Document) { BusinessExtensions.ThrowInvalidArgumentException("category", category); }
			int importSourceID = SystemManager.ResolveImportSourceName(importSourceName);
			SystemManager.ValidateGlobalIDInput(projectCopyGlobalID);
			if (string.IsNullOrEmpty(masterItemID)) { BusinessExtensions.ThrowInvalidArgumentException("masterItemID", masterItemID); }
			// The master revision is optional and is normalised to an empty string, never null.
			if (string.IsNullOrEmpty(masterRevisionID)) { masterRevisionID = string.Empty; }

			// Register a project copy
			int projectCopyItemID = PublishManager.ImportRegisterProjectCopy(category, importSourceID.ToString(), areaID, projectCopyGlobalID);
			PublishManager.ImportProjectCopyRelation(masterItemID, masterRevisionID, category, projectCopyItemID.ToString(), projectIsActive);

			return projectCopyItemID.ToString();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="documentID"></param>
		/// <param name="revisionID"></param>
		/// <param name="contentLocation"></param>
		/// <param name="filePath"></param>
		/// <param name="fileExt"></param>
		/// <param name="redlinesFilePath"></param>
		/// <param name="thumbnailFilePath"></param>
		/// <param name="hotspotsFilePath"></param>
		/// <param name="contentTextUtf8"></param>
		public virtual void ImportDocumentRevisionContent(string repositoryName, string documentID, string revisionID, ContentLocationType contentLocation, string filePath, string fileExt, string redlinesFilePath,
			string thumbnailFilePath, string hotspotsFilePath, char[] contentTextUtf8)
		{
			RequireServiceProcess();

			if (string.IsNullOrEmpty(documentID)) { BusinessExtensions.ThrowInvalidArgumentException("documentID", documentID); }
			if (string.IsNullOrEmpty(revisionID)) { BusinessExtensions.ThrowInvalidArgumentException("revisionID", revisionID); }

			PublishManager.ImportDocumentRevisionContent(documentID, revisionID, contentLocation, filePath, fileExt, redlinesFilePath,
				thumbnailFilePath, hotspotsFilePath, contentTextUtf8);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="documentID"></param>
		/// <param name="revisionID"></param>
		/// <param name="contentLocation"></param>
		/// <param name="renditionfilePath"></param>
		/// <param name="renditionName"></param>
		/// <param name="renditionRedlinesFilePath"></param>
        /// <param name="renditionUpdated"></param>
		/// <param name="thumbnailFilePath"></param>
		/// <param name="hotspotsFilePath"></param>
		/// <param name="contentTextUtf8"></param>
		public virtual void ImportDocumentRevisionRendition(string repositoryName, string documentID, string revisionID, ContentLocationType contentLocation, string renditionfilePath,
			string renditionName, string renditionRedlinesFilePath, DateTime? renditionUpdated, string thumbnailFilePath, string hotspotsFilePath, char[] contentTextUtf8, string strPDFTronXOD)
		{
			RequireServiceProcess();

			if (string.IsNullOrEmpty(documentID)) { BusinessExtensions.ThrowInvalidArgumentException("documentID", documentID); }
			if (string.IsNullOrEmpty(revisionID)) { BusinessExtensions.ThrowInvalidArgumentException("revisionID", revisionID); }

			PublishManager.ImportDocumentRendition(documentID, revisionID, contentLocation, renditionfilePath,
                renditionName, renditionRedlinesFilePath, renditionUpdated, thumbnailFilePath, hotspotsFilePath, contentTextUtf8, strPDFTronXOD);
		}

		/// <summary>
		/// Imports the updated files of hybrid (xhtml) parts of a document revision.
		/// It is okay to import just any number of parts, but it does not make sense to import not hybrid parts.
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="documentID"></param>
		/// <param name="revisionID"></param>
		/// <param name="contentLocation"></param>
		/// <param name="filePaths"></param>
		/// <param name="partNames"></param>
		public virtual void ImportDocumentRevisionHybridParts(string repositoryName, string documentID, string revisionID, ContentLocationType contentLocation, List<string> filePaths, List<string> partNames)
		{
			RequireServiceProcess();

			if (string.IsNullOrEmpty(documentID)) { BusinessExtensions.ThrowInvalidArgumentException("documentID", documentID); }
			if (string.IsNullOrEmpty(revisionID)) { BusinessExtensions.ThrowInvalidArgumentException("revisionID", revisionID); }

			// Validate count of parts
			if (contentLocation == ContentLocationType.Unc)
			{
				// Counts and part names are checked only for UNC locations; for other locations
				// both lists go through unchecked. For UNC, a null list throws
				// NullReferenceException.
				if (filePaths.Count != partNames.Count)
					throw new ArgumentException();
				// Every part name must be non-blank, because paths and names are paired by index.
				if (partNames.Any(p => string.IsNullOrWhiteSpace(p)))
					throw new ArgumentException("partNames");
			}

			PublishManager.ImportDocumentHybridParts(documentID, revisionID, contentLocation, filePaths, partNames);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="documentID"></param>
		/// <param name="revisionID"></param>
		/// <returns></returns>
		public virtual List<ContentItem> GetDocumentContentItems(string repositoryName, string documentID, string revisionID)
		{
			RequireServiceProcess();

			if (string.IsNullOrEmpty(documentID)) { BusinessExtensions.ThrowInvalidArgumentException("documentID", documentID); }
			if (string.IsNullOrEmpty(revisionID)) { BusinessExtensions.ThrowInvalidArgumentException("revisionID", revisionID); }

			using (WithGlobalPermission.AccessContent)
				return PublishManager.GetDocumentContentItems(documentID, revisionID);
		}


		/// <summary>
		/// Registers a new object tag in the Explorer database
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="sourceDmsName"></param>
		/// <param name="globalID"></param>
		/// <param name="area"></param>
		/// <param name="autoDelete"></param>
		/// <param name="stateText"></param>
		/// <param name="toDoPersons"></param>
		/// <param name="toDoAction"></param>
		/// <param name="lockedInProjectGlobalID"></param>
		/// <param name="workflowLog"></param>
		/// <param name="expirationDate"></param>
		/// <param name="removeLocalCopy"></param>
		/// <param name="restrictedAccessDate"></param>
		/// <param name="retentionModified"></param>
		/// <param name="retentionModifiedBy"></param>
		/// <returns></returns>
		public virtual string ImportObjectTag(string repositoryName, string sourceDmsName, string globalID, Area area, bool autoDelete, string stateText, List<string> toDoPersons, string toDoAction, 
			string lockedInProjectGlobalID, string workflowLog, DateTime? expirationDate, bool? removeLocalCopy, DateTime? restrictedAccessDate, DateTime? retentionModified, string retentionModifiedBy,
			bool hasRevisionUnderChange, string tagNumber)
		{
			RequireServiceProcess();

			//
			// Parse numeric IDs
			int sourceRepositoryId = SystemManager.ResolveImportSourceName(sourceDmsName);
			SystemManager.ValidateGlobalIDInput(globalID);

			// The area is checked before its ID is parsed; a non-numeric ID throws
			// FormatException.
			if (area == null) throw new ArgumentException("area");
			int areaID = int.Parse(area.ID);

			// As with documents, an unresolved locked-in project is passed on as the resolver's
			// not-found value.
			int lockedInProjectID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.Project, lockedInProjectGlobalID, false);
			int tagID = PublishManager.ImportObjectTag(sourceRepositoryId.ToString(), globalID, areaID, autoDelete, stateText, toDoPersons, toDoAction, lockedInProjectID, workflowLog,
				expirationDate, removeLocalCopy, restrictedAccessDate, retentionModified, retentionModifiedBy, hasRevisionUnderChange, tagNumber);

			return tagID.ToString();
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		public virtual Area GetAreaFromPath(string repositoryName, List<FolderWithID> path, string projectGlobalID)
		{
			RequireServiceProcess();

			int areaID = -1;

			// Get area from project
			if (string.IsNullOrEmpty(projectGlobalID) == false)
			{
				// Get from project
				areaID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.Project, projectGlobalID, true);
				// With a project global ID, a non-positive result throws, and the project is
				// returned instead of a security area.
				if (areaID <= 0) 
					throw new Exception(string.Format("Project with global id '{0}' was not found. ", projectGlobalID));

				return AreaManager.GetProject(null, areaID, null);
			}
			else
			{
				// get from the folder path
				List<FolderWithID> realFullpath = null;
				// The ID from the path is passed straight to the security area lookup below.
				areaID = SystemManager.GetSecurityAreaIDFromPath(path, out realFullpath);
			}

			return SecurityManager.GetSecurityAreaByID(areaID.ToString());
		}

		/// <summary>
		/// Importers allowed to update properties and related document global ids
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="tagID"></param>
		/// <param name="revisionGlobalID"></param>
		/// <param name="typeName"></param>
		/// <param name="creationDate"></param>
		/// <param name="createdByUser"></param>
		/// <param name="modifiedDate"></param>
		/// <param name="modifiedByUser"></param>
		/// <param name="state"></param>
		/// <param name="tagName"></param>
		/// <param name="revisionNumber"></param>
		/// <param name="properties"></param>
		/// <param name="importedReferences"></param>
		/// <param name="relatedDocumentGlobalIds"></param>
		/// <returns></returns>
		public virtual string ImportObjectTagRevision(string repositoryName, string tagID, string revisionGlobalID, string typeName, DateTime? creationDate, EnterpriseUser createdByUser,
			DateTime modifiedDate, EnterpriseUser modifiedByUser, DocumentWorkflowState state, string tagName, string revisionNumber, Collection<Property> properties, List<ExternalReference> importedReferences, List<string> relatedDocumentGlobalIds,
			bool removePreviousRevisions)
		{
			RequireServiceProcess();

			// Only emptiness of tagID is checked here.
			if (string.IsNullOrEmpty(tagID)) { BusinessExtensions.ThrowInvalidArgumentException("tagID", tagID); }

			SystemManager.ValidateGlobalIDInput(revisionGlobalID);

			// Register users
			int createdByUserId = SystemManager.RegisterEnterpriseUser(createdByUser);
			int modifiedByUserId = SystemManager.RegisterEnterpriseUser(modifiedByUser);

			// Check creation valid range
			DateTime creationDateUtc = SystemManager.ValidateCreationDate(creationDate);

			SystemManager.ValidateName(BusinessObjectCategory.ObjectTag, tagName);

			//
			// some data cleaning
			if (properties == null) properties = new Collection<Property>();

			// The type name must resolve to an existing object tag type.
			int typeID = SystemManager.ValidateTypeName(BusinessObjectCategory.ObjectTag, typeName);

			//
			// Create revision
			string revisionID = PublishManager.ImportObjectTagRevision(tagID, revisionGlobalID, typeID, creationDateUtc, createdByUserId, modifiedDate, modifiedByUserId, state,
				tagName, revisionNumber, properties, importedReferences, relatedDocumentGlobalIds, removePreviousRevisions);

			return revisionID;
		}

		/// <summary>
		/// Export a particular document
		/// A document bean with all it's actual revisioneed item bases (revision, references and security project access) and all its properties values
		/// If propertyNames is null, no property is returned
		/// If propertyNames is empty all properties are returned
		/// If propertyNames is not empty, only these ones are returned
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="globalID"></param>
		/// <param name="propertyNames"></param>
		public virtual Document GetDocumentForExportByGlobalID(string repositoryName, string globalID, List<string> propertyNames)
		{
			RequireServiceProcess();

			int documentID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.Document, globalID, true);
			return PublishManager.GetDocumentForExport(documentID, propertyNames);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="globalID"></param>
		/// <returns></returns>
		public virtual Document GetLatestReleasedDocumentForExportByGlobalID(string repositoryName, string globalID, List<string> propertyNames)
		{
			RequireServiceProcess();

			int documentID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.Document, globalID, true);

			// Expression: DocId = 1234 AND WorkflowState = 0
			Expression filter = Utils.AppendItemIDFilter(null, documentID.ToString());
			filter = Utils.AppendFilter(filter, Expression.Equal(Expression.Parameter(SystemProperty.State), Expression.Constant(DocumentWorkflowState.Released)));

			Document document = null;
			// One page of int.MaxValue rows, starting at page 0, so no result is cut off by
			// paging.
			DocumentCollection documents = PublishManager.GetDocumentsForExport(filter, propertyNames, 0, int.MaxValue, false);
			if (documents != null)
			{
				Debug.Assert(documents.ActualRowCount <= 1);

				// Returns null when the document has no released revision or the export returns
				// null.
				if (documents.ActualRowCount > 0)
					document = documents.Items[0];
			}

			return document;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="globalID"></param>
		/// <param name="revisionID"></param>
		/// <param name="propertyNames"></param>
		public virtual Document GetDocumentRevision(string repositoryName, string globalID, string revisionID, List<string> propertyNames)
		{
			RequireServiceProcess();

			// Resolved without the required flag, so an unknown global ID reaches GetDocument as
			// the resolver's not-found value.
			int documentID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.Document, globalID, false);
			return DocumentManager.GetDocument(null, documentID, revisionID, propertyNames);
		}

		/// <summary>
		/// Document bean with its actual revisioneed item bases (revision, references and security project access) and all its properties values
		/// If propertyNames is null, no property is returned
		/// If propertyNames is empty all properties are returned
		/// If propertyNames is not empty, only these ones are returned 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="docID"></param>
		/// <param name="propertyNames"></param>
		/// <returns></returns>
		public virtual Document GetDocumentForExportByItemID(string repositoryName, string docID, List<string> propertyNames)
		{
			RequireServiceProcess();

			// docID must be numeric; anything else throws FormatException.
			int documentID = int.Parse(docID);
			return PublishManager.GetDocumentForExport(documentID, propertyNames);
		}


		/// <summary>
		/// Returns the path "/area1/area2/" for a particular document. If the document is not in
		/// an area, the string will be empty.
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="itemID"></param>
		/// <returns></returns>
		public virtual string GetDocumentPathByItemID(string repositoryName, string itemID)
		{
			RequireServiceProcess();

			// ValidateID both checks the string and returns the numeric ID.
			int docId = SystemManager.ValidateID(itemID);
			Document document = PublishManager.GetDocumentForExport(docId, null);

			return DocumentManager.GetFullDocumentPath(document);
		}

		/// <summary>
		/// Returns the path "/area1/area2/" for a particular document. If the document is not in
		/// an area, the string will be empty.
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="globalID"></param>
		/// <returns></returns>
		public virtual string GetDocumentPathByGlobalID(string repositoryName, string globalID)
		{
			RequireServiceProcess();

			int itemID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.Document, globalID, false);
			// An unresolved global ID throws here instead of returning an empty path.
			if (itemID <= 0) throw new Exception(string.Format("Document not found. {0}", globalID));

			return GetDocumentPathByItemID(repositoryName, itemID.ToString());
		}

        /// <summary>
        /// Export documents in pages.
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="queryName"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public virtual DocumentCollection GetDocumentsForSiteCache(string repositoryName, string queryName, int pageIndex, int pageSize)
        {
            // Only the service account gets past this point; any other caller gets
            // UnauthorizedAccessException before the service process check runs.
            if (ExplorerContext.CallerIsServiceAccount) RequireServiceProcess(); else throw new UnauthorizedAccessException(Error_CallerIsNotServiceAccount);
            using (WithGlobalPermission.ListAny)
            {
                // Template queries are excluded and the name compare ignores case; if several
                // queries share a name, the first one is used.
                DocumentQueryDefinition q = ConfigurationManager.GetAllDocumentQueries()
                    .Where(p => !p.IsTemplateQuery)
                    .FirstOrDefault(p => p.Name.Equals(queryName, StringComparison.OrdinalIgnoreCase));

                if (q == null) throw new ArgumentException("queryName");

                // An empty property list is passed here, not null, so the export is not asked for
                // the no-properties case.
                return PublishManager.GetDocumentsForExport(q.Expression, new List<string>(), pageIndex, pageSize, true);
            }
        }

        /// <summary>
        /// Gets a content item for the specified contentID.
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="contentItemId"></param>
        public virtual ContentItem GetContentItemForSiteCacheById(string repositoryName, int contentItemId)
        {
            // No RequireServiceProcess check is made here; content access comes from the
            // AccessContent scope around the call.
            using (WithGlobalPermission.AccessContent)
                return PublishManager.GetContentItem(contentItemId, -1, ContentType.Native, null);
        }

        /// <summary>
        /// Gets a content item for the specified revisionid and contentitemType
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="RevisionId"></param>
        /// <param name="contentType"></param>
        /// <param name="partName"></param>
        /// <param name="latestRevision"></param>
        /// <returns></returns>
        public virtual ContentItem GetContentItemForSiteCache(string repositoryName, int RevisionId, ContentType contentType, string partName, bool latestRevision = false)
        {
            using (WithGlobalPermission.AccessContent)
            {
                // When latestRevision is set, the given revision ID is first mapped to the latest
                // revision before the content lookup.
                int revisionId = latestRevision ? PublishManager.GetLatestRevisionFromCurrent(RevisionId) : RevisionId;
                // -1 for the content item ID makes the lookup go by revision, content type and
                // part name.
                return PublishManager.GetContentItem(-1, revisionId, contentType, partName);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="globalID"></param>
        /// <param name="propertyNames"></param>
        public virtual ObjectTag GetObjectTagForExportByGlobalID(string repositoryName, string globalID, List<string> propertyNames)
		{
			RequireServiceProcess();

			int tagID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.ObjectTag, globalID, true);
			return PublishManager.GetObjectTagForExport(tagID, propertyNames);
		}

		/// <summary>
		/// ObjectTag bean with its actual revisioneed item bases (revision, references and security project access) and all its properties values
		/// If propertyNames is null, no property is returned
		/// If propertyNames is empty all properties are returned
		/// If propertyNames is not empty, only these ones are returned 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="tagID"></param>
		/// <param name="propertyNames"></param>
		/// <returns></returns>
		public virtual ObjectTag GetObjectTagForExportByItemID(string repositoryName, string tagID, List<string> propertyNames)
		{
			RequireServiceProcess();

			// tagID must be numeric; anything else throws FormatException.
			int objectTagID = int.Parse(tagID);
			return PublishManager.GetObjectTagForExport(objectTagID, propertyNames);
		}

		/// <summary>
		/// Export ObjectTags matched by a filter.
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="filter"></param>
		/// <param name="propertyNames"></param>
		/// <param name="pageIndex"></param>
		/// <param name="pageSize"></param>
		/// <returns></returns>
		public virtual ObjectTagCollection GetObjectTagsForExportEx(string repositoryName, Expression filter, List<string> propertyNames, int pageIndex, int pageSize)
		{
			RequireServiceProcess();

			return PublishManager.GetObjectTagsForExport(filter, propertyNames, pageIndex, pageSize);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="id"></param>
		/// <param name="propertyNames"></param>
		/// <returns></returns>
		public virtual Collection<Property> ExportPropertyValues(string repositoryName, BusinessObjectCategory category, string id, string revisionID, List<string> propertyNames)
		{
			RequireServiceProcess();

			return PublishManager.ExportPropertyValues(category, id, revisionID, propertyNames);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="globalID"></param>
		/// <returns></returns>
		public virtual string GetGlobalRevisionIDForFirstRevisionThatCanBeUpdated(string repositoryName, BusinessObjectCategory category, string globalID)
		{
			RequireServiceProcess();

			int itemID = SystemManager.ResolveGlobalIDEx(category, globalID, false);
			if (itemID > 0)
			{
				if (category == BusinessObjectCategory.Document)
				{
					// Only these two properties are loaded. A value comes back only when the
					// revision number is above 1; a first revision, a null document or an
					// unresolved global ID all yield an empty string.
					Document doc = PublishManager.GetDocumentForExport(itemID, new List<string>() { SystemProperty.IsLatestRevision.ToString(), SystemProperty.RevisionNumber.ToString() });
					if (doc != null)
					{
						//if the current revision is the lastest we need to back to previous revision since we are going to update current one
						if (doc.GetPropertyValueInt32(SystemProperty.RevisionNumber) > 1) return doc.GetPropertyValueString(SystemProperty.IsLatestRevision);
						else return string.Empty;
					}
				}

				if (category == BusinessObjectCategory.ObjectTag)
				{
					// Same rule as for documents: a revision number of 1 or less, or a null tag,
					// gives an empty string.
					ObjectTag tag = PublishManager.GetObjectTagForExport(itemID, new List<string>() { SystemProperty.IsLatestRevision.ToString(), SystemProperty.RevisionNumber.ToString() });
					if (tag != null)
					{
						//if the current revision is the lastest we need to back to previous revision since we are going to update current one
						if (tag.GetPropertyValueInt32(SystemProperty.RevisionNumber) > 1) return tag.GetPropertyValueString(SystemProperty.IsLatestRevision);
						else return string.Empty;
					}
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <returns></returns>
		public virtual DateTime GetServerTime(string repositoryName)
		{
			// Always UTC, so callers compare it against UTC timestamps.
			return DateTime.UtcNow;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="itemID"></param>
		/// <returns></returns>
		public virtual List<DmsEntityReference> ExportReferences(string repositoryName, BusinessObjectCategory category, string itemID, bool cadOnly, int pageIndex, int pageSize)
		{
			RequireServiceProcess();

			List<DmsEntityReference> results = new List<DmsEntityReference>();
			// The order matters: tag references read their related global ID by position, so
			// GlobalID must stay first in this list.
			List<string> pnames = new List<string>() { SystemProperty.GlobalID.ToString(), SystemProperty.DocumentNumber.ToString(), SystemProperty.RevisionNumber.ToString() };

			// if the category is a document, we need to return the directed and reverse references
			if (category == BusinessObjectCategory.Document)
			{
				DocumentReferenceCollection references = null;
				if (cadOnly)
				{
					// CAD-only mode returns drawing references and parts through DocumentManager;
					// otherwise every reference is exported through PublishManager.
					references = DocumentManager.GetDocumentDrawingReferencesAndParts(null, itemID, string.Empty, pnames, false);
				}
				else
				{
					references = PublishManager.GetAllDocumentReferences(itemID, pnames, 0, -1);
				}

				foreach (DocumentReference r in references.Items)
				{
					DmsEntityReference d = new DmsEntityReference();
					d.RelatedGlobalID = r.Document.GetPropertyValueString(SystemProperty.GlobalID);
					d.RelatedDocumentNumber = r.Document.GetPropertyValueString(SystemProperty.DocumentNumber);
					d.RelatedRevisionNumber = r.Document.GetPropertyValueString(SystemProperty.RevisionNumber);
					// Any direction other than Directed is exported as Reverse.
					d.Direction = r.Direction == ReferenceDirection.Directed ? DmsEntityReferenceDirection.Directed : DmsEntityReferenceDirection.Reverse;
					d.TypeName = r.ReferenceType.Name;
					d.TypeDisplayName = r.ReferenceType.DisplayName;
					d.Name = r.Name;
					d.IsPart = r.ReferenceType.IsPart;

					results.Add(d);
				}
			}

			//if the category is an tag, we need to return the directed and reverse references
			if (category == BusinessObjectCategory.ObjectTag)
			{
				ObjectTagReferenceCollection references = PublishManager.GetAllObjectTagReferences(itemID, pnames, 0, -1);
				foreach (ObjectTagReference r in references.Items)
				{
					DmsEntityReference d = new DmsEntityReference();
					// Properties[0] is read as the global ID, which holds only while GlobalID
					// stays the first entry in pnames; a null value becomes an empty string.
					d.RelatedGlobalID = (r.ObjectTag.Properties[0].Value ?? string.Empty).ToString();
					d.Direction = r.Direction == ReferenceDirection.Directed ? DmsEntityReferenceDirection.Directed : DmsEntityReferenceDirection.Reverse;
					d.TypeName = r.ReferenceType.Name;
					d.TypeDisplayName = r.ReferenceType.DisplayName;
					d.Name = r.Name;

					results.Add(d);
				}
			}

			return results;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="tagID"></param>
		/// <returns></returns>
		public virtual List<DmsTagDocRelation> ExportTagDocRelationsGlobalIDs(string repositoryName, BusinessObjectCategory category, string tagID)
		{
			RequireServiceProcess();

			// A single-element list, so Properties[0] on each exported item is always the global
			// ID.
			List<string> propertyNames = new List<string>() { SystemProperty.GlobalID.ToString() };
			List<string> globalIDs = new List<string>();

			// tagID is parsed as a number and used as a document ID or a tag ID depending on
			// category. A non-numeric value throws FormatException. Other categories return an
			// empty list.
			int itemID = int.Parse(tagID);

			if (category == BusinessObjectCategory.Document)
			{
				Document document = PublishManager.GetDocumentForExport(itemID, null);
				if (document != null)
				{
					BinaryExpression criteria = Expression.Equal(Expression.Parameter(SystemProperty.DocumentRevisionID), Expression.Constant(document.RevisionID));
					// Tags are matched on the document's current revision ID, not on the document
					// ID.
					globalIDs = PublishManager.GetObjectTagsForExport(criteria, propertyNames, 0, -1).Items.Select(p => (p.Properties[0].Value ?? string.Empty).ToString()).ToList();
				}
			}

			if (category == BusinessObjectCategory.ObjectTag)
			{
				ObjectTag tag = PublishManager.GetObjectTagForExport(itemID, null);
				if (tag != null)
				{
					BinaryExpression criteria = Expression.Equal(Expression.Parameter(SystemProperty.ObjectTagRevisionID), Expression.Constant(tag.RevisionID));
					// Documents are matched on the tag's current revision ID.
					globalIDs = PublishManager.GetDocumentsForExport(criteria, propertyNames, 0, int.MaxValue, false).Items.Select(p => (p.Properties[0].Value ?? string.Empty).ToString()).ToList();
				}
			}

			// Null global IDs were turned into empty strings above and are dropped here together
			// with whitespace ones; input order is kept.
			return globalIDs.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => new DmsTagDocRelation() { RelatedGlobalID = p }).ToList();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="documentID"></param>
		/// <param name="revisionID"></param>
		/// <param name="type"></param>
		/// <param name="contentDataType"></param>
		/// <param name="stream"></param>
		public virtual bool WriteDocumentRevisionToStream(string repositoryName, string documentID, string revisionID, ContentType type, ContentDataType contentDataType, IContentStreamCallback stream)
		{
			RequireServiceProcess();

			BusinessObjectCategory category = BusinessObjectCategory.Document;
			// The returned ID is discarded; only the check's side effect is needed.
			SystemManager.ResolveItemID(category, documentID, revisionID); // Validate IDs

			return PublishManager.WriteDocumentRevisionToStream(documentID, revisionID, type, contentDataType, stream, 0, -1);
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="documentID"></param>
		/// <param name="contentItemID"></param>
		/// <param name="contentDataType"></param>
		/// <param name="stream"></param>
		public virtual bool WriteDocumentRevisionContentItemToStream(string repositoryName, string documentID, string contentItemID, ContentDataType contentDataType, IContentStreamCallback stream)
		{
			RequireServiceProcess();

			using (WithGlobalPermission.AccessContent)
			{
				return PublishManager.WriteDocumentContentItemToStream(documentID, contentItemID, contentDataType, stream, 0, -1);
			}
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="contentItemID"></param>
		/// <param name="stream"></param>
		public virtual bool WriteContentItemToStream(string repositoryName, int contentItemID, IContentStreamCallback stream)
		{
			// Like the site cache readers, this runs without RequireServiceProcess and relies on
			// the AccessContent scope.
			using (WithGlobalPermission.AccessContent)
			{
				return PublishManager.WriteContentItemToStream(contentItemID, stream);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="documentID"></param>
		/// <param name="cType"></param>
		/// <param name="fileName"></param>
		public virtual void UpdateContentThumbnailFromFile(string repositoryName, string documentID, ContentType cType, string fileName)
		{
			RequireServiceProcess();

			SystemManager.ValidateID(documentID);
			// The ID was validated above, so this parse sees a checked value. The empty revision
			// argument decides which revision's ID is used for the thumbnail.
			Document doc = DocumentManager.GetDocument(null, Int32.Parse(documentID), string.Empty, null);
			// A missing document throws, with its ID in the message.
			if (doc == null)
			{
				throw new Exception("Document not found " + documentID);
			}
			string revisionID = doc.RevisionID;
			PublishManager.UpdateRevisionThumbsnailFromFile(revisionID, fileName, cType);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="documentID"></param>
		/// <param name="contentItemID"></param>
		/// <param name="contentUTF8"></param>
		public virtual void UpdateContentIndex(string repositoryName, string documentID, string contentItemID, char[] contentUTF8)
		{
            // Runs without RequireServiceProcess; access comes from the ListAny scope.
            using (WithGlobalPermission.ListAny)
            {
			    PublishManager.UpdateContentIndex(documentID, contentItemID, contentUTF8);
			}
		}

		public virtual IEnumerable<string> GetUnindexedDocuments(string repositoryName)
		{
			using (WithGlobalPermission.ListAny)
			{
				// The enumerable is returned from inside the ListAny scope, and the scope ends
				// when the method returns.
				return PublishManager.GetUnindexedDocuments(repositoryName);
			}
		}

		public virtual IEnumerable<string> GetDocumentsWithoutThumbnail(string repositoryName)
		{
			using (WithGlobalPermission.ListAny)
			{
				return PublishManager.GetDocumentsWithoutThumbnail(repositoryName);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		public virtual void ClearEmptyThumbnails(string repositoryName)
		{
			using (WithGlobalPermission.ListAny)
			{
				PublishManager.ClearEmptyThumbnails();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		public virtual void ClearEmptyFullTextIndex(string repositoryName)
		{
			using (WithGlobalPermission.ListAny)
			{
				PublishManager.ClearEmptyFullTextIndex();
			}
		}

		/// <summary>
		/// To call after a mass data import. It mainly refreshes BC category structs, user access info and some statistical data.
		/// </summary>
		public virtual void ImportCompleted(string repositoryName, bool rebuildPropertyIndexes, bool runDashboardSP)
		{
			//
			// Clean up cache
			RepositoryManager.DeleteEmptyFolders();
			// The cleanup steps run in a fixed order: empty folders first, then unused keywords,
			// then unused document and object tag root records.
			RepositoryManager.DeleteUnusedKeywords();
			RepositoryManager.DeleteUnusedDocumentRootRecords();
			RepositoryManager.DeleteUnusedObjectTagRootRecords();

			//
			// Rebuild the MIDB property indexes
			RepositoryLayoutConfiguration production = ServerAdministrationService.LoadProductionLayoutCore(repositoryName);
			// Indexes are rebuilt only when a production layout exists and the caller asked for
			// it; a missing layout skips the rebuild without error.
			if (production != null)
			{
				if (rebuildPropertyIndexes)
				{
					//
					// Ensure property indexes are added
					ConfigurationManager.RebuildDocumentPropertyIndexes(production);
					ConfigurationManager.RebuildObjectTagPropertyIndexes(production);
					ConfigurationManager.RebuildAreaPropertyIndexes(production);
				}
			}

			// update dashboard data
			if (runDashboardSP)
				ConfigurationManager.TriggerStatisticsCollection();
		}

		/// <summary>
		/// Gets the first 101 (or less) external references of a revision
		/// NOTE: Reverse directions are supported only for parts right now
		/// The purpose of this method is to give a fast mechanism to identify if docs have references or not
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="revisionID"></param>
		/// <param name="partsOnly"></param>
		/// <param name="direction"></param>
		/// <returns></returns>
		public virtual DocumentReferenceCollection GetDocumentReferences(string repositoryName, string revisionID, bool partsOnly, ReferenceDirection direction)
		{
			RequireServiceProcess();

			// Only these four properties are loaded for each referenced document.
			List<string> selectProperties = new List<string>();
			selectProperties.Add(SystemProperty.GlobalID.ToString());
			selectProperties.Add(SystemProperty.DocumentNumber.ToString());
			selectProperties.Add(SystemProperty.FileName.ToString());
			selectProperties.Add(SystemProperty.RevisionNumber.ToString());
			return DocumentManager.GetDocumentReferences(null, string.Empty, revisionID, null, partsOnly, direction, selectProperties, null, 0, -1);
		}

        /// <summary>
        /// Gets the first 101 (or less) document references of a tag
        /// NOTE: Reverse directions are supported only for parts right now
        /// The purpose of this method is to give a fast mechanism to identify if object tags have refereces or not
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="revisionID"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        public virtual ObjectTagReferenceCollection GetObjectTagReferences(string repositoryName, string revisionID, ReferenceDirection direction)
        {
            RequireServiceProcess();

            return ObjectTagManager.GetObjectTagReferences(null, string.Empty, revisionID, null, direction, null, null, 0, -1);
        }

		/// <summary>
		/// Get all documents in MIDB that are related to a Tag
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="tagRevisionID"></param>
		/// <returns></returns>
		public virtual DocumentCollection GetRelatedDocuments(string repositoryName, string tagRevisionID)
		{
			RequireServiceProcess();

			BinaryExpression criteria = Expression.Equal(Expression.Parameter(SystemProperty.ObjectTagRevisionID), Expression.Constant(tagRevisionID));
			// Selects documents by the tag revision ID, with no paging limit beyond the 0, -1
			// arguments.
			return DocumentManager.GetDocuments(criteria, false, string.Empty, null, null, 0, -1, false);
		}


		/// <summary>
		/// Get all object tags in MIDB that are related to a document
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="docRevisionID"></param>
		/// <returns></returns>
		public virtual ObjectTagCollection GetRelatedObjectTags(string repositoryName, string docRevisionID)
		{
			RequireServiceProcess();

			BinaryExpression criteria = Expression.Equal(Expression.Parameter(SystemProperty.DocumentRevisionID), Expression.Constant(docRevisionID));
			// Mirrors GetRelatedDocuments, matching on the document revision ID.
			return ObjectTagManager.GetObjectTags(criteria, false, string.Empty, null, null, 0, -1, false);
		}


		/// <summary>
		/// Returns a list of globalIDs for emtpy areas
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <returns></returns>
		public virtual List<string> GetEmptyFolders(string repositoryName)
		{
			RequireServiceProcess();

			return PublishManager.GetEmptyFolders();
		}

		/// <summary>
		/// Delete all empty folders in the passed list
		/// Returns the number of folders affected
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="emptyFolderGlobalIds"></param>
		/// <returns></returns>
		public virtual int DeleteEmptyFoldersByGlobalId(string repositoryName, List<string> emptyFolderGlobalIds)
		{
			RequireServiceProcess();

			return PublishManager.DeleteEmptyFoldersByGlobalId(emptyFolderGlobalIds);
		}

		/// <summary>
		/// Returns the owner for a document; always empty
		/// </summary>
		/// <param name="documentGlobalID"></param>
		/// <returns></returns>
		public virtual string GetOwnerForDocument(string repositoryName, string documentGlobalID)
		{
			RequireServiceProcess();
			// Always returns an empty string once the service process check passes.
			return string.Empty;
		}

		/// <summary>
		/// Document owner release. 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="documentGlobalID"></param>
		/// <param name="currentOwner"></param>
		/// <returns></returns>
		public virtual bool ReleaseOwnershipForDocument(string repositoryName, string documentGlobalID, string currentOwner)
		{
			RequireServiceProcess();

			int docID = SystemManager.ResolveGlobalIDEx(BusinessObjectCategory.Document, documentGlobalID, true);
			// The current owner is resolved as an import source name, not as a user.
			int ownerID = SystemManager.ResolveImportSourceName(currentOwner);
			return MasterMgmtManager.ReleaseOwnershipForDocument(docID, ownerID);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="globalIDs"></param>
		/// <param name="sourceName"></param>
		public virtual void MarkItemsAsDeletedFromSource(string repositoryName, BusinessObjectCategory category, List<string> globalIDs, string sourceName)
		{
			RequireServiceProcess();

			int importSourceId = SystemManager.ResolveImportSourceName(sourceName);
			PublishManager.MarkItemsAsDeletedFromSource(category, globalIDs, importSourceId);
		}

		/// <summary>
		/// This command removes definitively the delete flag projects and its childs
		/// </summary>
		/// <param name="repositoryName"></param>
		public virtual void PurgeDeletedItems(string repositoryName)
		{
			RequireServiceProcess();

			// Avoid the deletion of deleted master documents when importing from MDM.
			bool isMasterMDMRepository = false;
			// The purge is skipped completely when this repository's name matches a master
			// repository name, compared case-insensitively. A null list from the DAO means the
			// purge runs.
			var importSources = PersistanceHelper.GetDao<DbPublishDao>().GetMasterRepositoryNames();
			if (importSources != null)
			{
				isMasterMDMRepository = importSources.Exists(p => p.Equals(repositoryName, StringComparison.OrdinalIgnoreCase));
			}
			if (isMasterMDMRepository)
			{
				return;
			}

			PublishManager.PurgeDeletedItems();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="obsoleteRevisions"></param>
		public virtual void RemoveObsoleteDocumentRevisions(string repositoryName, List<int> obsoleteRevisions)
		{
			RequireServiceProcess();

			PublishManager.RemoveObsoleteDocumentRevisions(obsoleteRevisions);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="obsoleteRevisions"></param>
		public virtual void RemoveObsoleteObjectTagRevisions(string repositoryName, List<int> obsoleteRevisions)
		{
			RequireServiceProcess();

			PublishManager.RemoveObsoleteObjectTagRevisions(obsoleteRevisions);
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="repositoryName"></param>
        /// <param name="documentID"></param>
        /// <param name="revisionID"></param>
        public virtual void DeleteAllNativeContent(string repositoryName, string documentID, string revisionID)
        {
            RequireServiceProcess();

            // The resolved ID, not documentID, is passed to the document lookup.
            int iRevID = SystemManager.ResolveItemID(BusinessObjectCategory.Document, documentID, revisionID);

            Document document = DocumentManager.GetDocument(null, iRevID, revisionID, null);
            // If the lookup returns null, no content is deleted and no error is raised.
            if (document != null)
            {
                PublishManager.DeleteAllNativeContent(document);
            }
        }


		/// <summary>
		/// Returns the list of globalids of each document for a particular import source
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="sourceName"></param>
		/// <returns></returns>
		public virtual List<string> GetAllDocumentGlobalIDs(string repositoryName, string sourceName, bool onlyAutoDelete)
		{
			RequireServiceProcess();

			int sourceNameID = SystemManager.ResolveImportSourceName(sourceName);
			// onlyAutoDelete is passed through to limit the list to auto-delete items; the Project
			// and ObjectTag variants use the same call.
			return PublishManager.GetAllGlobalIDsForImportSource(BusinessObjectCategory.Document, sourceNameID, onlyAutoDelete);
		}

		/// <summary>
		/// Returns the list of globalids of each tags for a particular import source
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="sourceName"></param>
		/// <returns></returns>
		public virtual List<string> GetAllObjectTagGlobalIDs(string repositoryName, string sourceName, bool onlyAutoDelete)
		{
			RequireServiceProcess();

			int sourceNameID = SystemManager.ResolveImportSourceName(sourceName);
			return PublishManager.GetAllGlobalIDsForImportSource(BusinessObjectCategory.ObjectTag, sourceNameID, onlyAutoDelete);
		}

		/// <summary>
		/// Returns the list of globalids of each project for a particular import source
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="sourceName"></param>
		/// <returns></returns>
		public virtual List<string> GetAllProjectGlobalIDs(string repositoryName, string sourceName, bool onlyAutoDelete)
		{
			RequireServiceProcess();

			int sourceNameID = SystemManager.ResolveImportSourceName(sourceName);
			return PublishManager.GetAllGlobalIDsForImportSource(BusinessObjectCategory.Project, sourceNameID, onlyAutoDelete);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="sourceName"></param>
		/// <param name="items"></param>
		/// <returns></returns>
		public virtual List<string> CheckUpdateRequiredForItem(string repositoryName, string sourceName, List<FSObjectState> items, ITaskProgress taskProgress = null, int minPercentProgress = 0, int maxPercentProgress = 100, string messageReport = null)
		{
			RequireServiceProcess();

			int sourceNameID = SystemManager.ResolveImportSourceName(sourceName);
			return PublishManager.CheckUpdateRequiredForItem(sourceNameID, items, taskProgress, minPercentProgress, maxPercentProgress, messageReport);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="items"></param>
		/// <returns></returns>
		public virtual List<string> CheckUpdateRequiredForProjects(string repositoryName, string sourceName, List<FSObjectState> items)
		{
			RequireServiceProcess();

			int sourceNameID = SystemManager.ResolveImportSourceName(sourceName);
			return PublishManager.CheckUpdateRequiredForProjects(sourceNameID,items);
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="globalID"></param>
		/// <returns></returns>
		public virtual RevisionedItemBase TryGetItemByGlobalID(string repositoryName, BusinessObjectCategory category, string globalID)
		{
			RequireServiceProcess();

			int itemID = SystemManager.ResolveGlobalIDEx(category, globalID, false);
			// An unresolved global ID and a null revision lookup both yield null.
			if (itemID > 0)
			{
				RevisionedItemBase item = SystemManager.ResolveRevision(category, itemID, -1, null);
				if (item != null)
					return item;
			}

			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="category"></param>
		/// <param name="uniqueNumber"></param>
		/// <returns></returns>
		public virtual ImportSource ResolveImportSourceFromUniqueNumber(string repositoryName, BusinessObjectCategory category, string uniqueNumber, out string globalID)
		{
			globalID = null;

			List<ImportSource> sources = PublishManager.GetAllImportSources();
			// With no import sources, this returns null before the category is checked, so an
			// unsupported category only throws when at least one source exists.
			if (sources.Count == 0) return null;

			ItemBase itemBase;

			if (category == BusinessObjectCategory.Project)
			{
				// Get the projects that match a number
				itemBase = PublishManager.GetProjectAreaByProjectNumber(uniqueNumber, new List<string>() { SystemProperty.ImportSource.ToString(), SystemProperty.GlobalID.ToString() });
			}
			else
			{
				// Only projects can be found by unique number; every other category throws.
				throw new NotSupportedException();
			}
				
			if (itemBase == null)
			{
				// A missing project is logged as information and returns null, with globalID left
				// null.
				LogFacade.WriteInformation("Could not find project with number '" + uniqueNumber + "' in repository '" + repositoryName + "'", LogCategory.BusinessLogic);
				return null;
			}

			// Match the project server name with an registered import-source that is visible to the current user
			string masterRepositoryName = itemBase.GetPropertyValueID(SystemProperty.ImportSource);
			// The project's ImportSource value is matched case-insensitively against the
			// registered source names; the first match wins.
			ImportSource result = sources.FirstOrDefault(s => masterRepositoryName.Equals(s.Name, StringComparison.OrdinalIgnoreCase));

			if (result == null)
			{
				LogFacade.WriteWarning("Could not find the source Meridian vault for repository '" + repositoryName + "' that contains project with number '" + uniqueNumber + "'", LogCategory.BusinessLogic);
			}
			else
			{
				// Set object's new global id
				globalID = itemBase.GetPropertyValueString(SystemProperty.GlobalID);
			}

			return result;
		}

		/// <summary>
		/// Returns the list of all import sources, with the names, for the current repository
		/// </summary>
		/// <returns></returns>
		public virtual List<ImportSource> GetAllImportSources(string repositoryName)
		{
			RequireServiceProcess();

			return PublishManager.GetAllImportSources();
		}

		/// <summary>
		/// Retrieves the content from the Meridian MID stream and updates the database content item so it will use the content from the database
		/// Before:  <th n='DB_RAW_CONTENT'></th>
		///          <th n='MID_FILEPATH'>file</th>
		/// After :  <th n='DB_RAW_CONTENT'>content</th>
		///          <th n='MID_FILEPATH'></th>
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="contentItemId"></param>
		public virtual Dictionary<ContentDataType, string> UpdateExistingContentItem_SetDocumentContentItemToUseMeridianStream(string repositoryName, int contentItemId)
		{
			RequireServiceProcess();

			// true switches the item to the stream source; the companion method passes false for
			// database content.
			return DocumentManager.UpdateExistingContentItem_ChangeContentItemSource(contentItemId, true);
		}

		/// <summary>
		/// Gets all the the document content items that use the meridian MID or X steam
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <returns></returns>
		public virtual List<int> GetDocumentContentItemsWithStreamPath(string repositoryName, bool excludeItemsUsingDatabaseContent, bool excludeItemsUsingTheMeridianStream)
		{
			RequireServiceProcess();

			return DocumentManager.GetDocumentContentItemsWithStreamPath(excludeItemsUsingDatabaseContent, excludeItemsUsingTheMeridianStream);
		}

		/// <summary>
		/// Retrieves the content from the stream and updates content item so it will use the content from the database
		/// Before:  <th n='DB_RAW_CONTENT'></th>
		///          <th n='MID_FILEPATH'>file</th>
		/// After :  <th n='DB_RAW_CONTENT'>content</th>
		///          <th n='MID_FILEPATH'></th>
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="contentItemId"></param>
		public virtual Dictionary<ContentDataType, string> UpdateExistingContentItem_SetContentItemToUseContentFromDatabase(string repositoryName, int contentItemId)
		{
			RequireServiceProcess();

			// false is the reverse of the stream variant above and moves the item to database
			// content.
			return DocumentManager.UpdateExistingContentItem_ChangeContentItemSource(contentItemId, false);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="repositoryName"></param>
		public virtual void SetMissingSecurityProfileIds(string repositoryName)
		{
			RequireServiceProcess();

			SecurityManager.SetMissingSecurityProfileIds();
		}

		/// <summary>
		/// The message used when a caller that is not the service account asks for site cache
		/// documents.
		/// </summary>
		private static string Error_CallerIsNotServiceAccount = "Calling user must be the same as the logon account of the Enterprise server.";
	}
}
