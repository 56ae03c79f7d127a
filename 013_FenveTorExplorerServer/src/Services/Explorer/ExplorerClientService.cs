using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Schema;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.Explorer.Common;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.ExplorerServer.Business;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Security;
using FenveTor.ExplorerServer.Services.Core;
using FenveTor.Logging;
using FenveTor.Supports;

namespace FenveTor.ExplorerServer.Services.Explorer
{
	/// <summary>
	/// Inherits the managers and Context used throughout from ServiceBase. It keeps no state of its
	/// own, so each call depends only on its arguments and the current ExplorerContext.
	/// </summary>
	public class ExplorerClientService : ServiceBase, IExplorerClientService
	{
		/// <summary>
		/// All dependencies and the requiresRepository flag go straight to ServiceBase. The
		/// constructor does nothing else.
		/// </summary>
		public ExplorerClientService(ServiceFacade sf, BusinessFacade facade, BusinessManagers bl, ILogger logger,
			bool requiresRepository)
			: base(sf, facade, bl, logger, requiresRepository)
		{
		}

		public virtual AreaCollection GetAllSecurityAreas(string repositoryName)
		{
			// This passes an empty SortDefinition instead of null. GetRootFolderID calls the same
			// SecurityManager method with null.
			var sortDef = new SortDefinition();
			return SecurityManager.GetAllSecurityAreas(sortDef);
		}

		public virtual AreaCollection FindProjects(
			string repositoryName,
			string preconditionID,
			Expression rawFilter,
			string fullTextSearchKey,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize,
			bool calculateRowCount)
		{
			// Binds the search to the calling user from Context.User. Impersonation and all
			// validation happen in FindProjectsForUser.
			return FindProjectsForUser(
				repositoryName,
				Context.User,
				preconditionID,
				rawFilter,
				fullTextSearchKey,
				propertyNames,
				sortDefinition,
				pageIndex,
				pageSize,
				calculateRowCount);
		}

		/// <summary>
		/// Looks up one project by name, by number or by both, and throws ArgumentNullException
		/// when both are blank. When both are given, the store filter is an OR of the two, and the
		/// in-memory pass below prefers a name match. Example: name "Alpha" and number "P-7": a
		/// project named "ALPHA" is returned even if its number differs, and only if none is named
		/// so is the first project numbered "P-7" returned.
		/// </summary>
		public virtual Area FindProjectByNameOrNumber(string repositoryName, string projectName, string projectNumber)
		{
			Area result = null;

			var user = Context.User;
			using (ExplorerContext.Current.Impersonate(user))
			{
				Expression filter = null;
				if (string.IsNullOrWhiteSpace(projectName))
				{
					// Only projectNumber has content here, so the filter matches on the
					// ProjectNumber system property alone.
					if (string.IsNullOrWhiteSpace(projectNumber)) throw new ArgumentNullException("projectName");

					filter = Expression.Equal(SystemProperty.ProjectNumber, projectNumber);
				}
				else if (string.IsNullOrWhiteSpace(projectNumber))
				{
					// This branch is reached only when projectName has content, so the filter
					// matches on the primary value (the name) alone.
					if (string.IsNullOrWhiteSpace(projectName)) throw new ArgumentNullException("projectName");

					filter = Expression.Equal(DtoProperty.PrimaryValue, projectName);
				}
				else
				{
					filter = Expression.Or(Expression.Equal(DtoProperty.PrimaryValue, projectName), Expression.Equal(SystemProperty.ProjectNumber, projectNumber));
				}
				// Asks for the ProjectNumber property so that the number comparison below can read
				// it from each returned item. It uses default sorting, page 0, page size -1 and no
				// row count.
				var projectCollection = AreaManager.GetProjects(filter, null, new List<string> { SystemProperty.ProjectNumber.ToString() }, SortDefinition.Default, 0, -1, false);

				if (!string.IsNullOrWhiteSpace(projectName))
				{
					// The store may return several candidates, for example from the OR filter.
					// This picks the first whose Name equals projectName ignoring case.
					result = projectCollection.Items.FirstOrDefault(p => p.Name.Equals(projectName, StringComparison.OrdinalIgnoreCase));
					if (result != null) return result;
				}

				if (!string.IsNullOrWhiteSpace(projectNumber))
				{
					// Only reached when no name match was found. It compares the requested number
					// with each item's ProjectNumber property, ignoring case.
					result = projectCollection.Items.FirstOrDefault(p => projectNumber.Equals(p.GetPropertyValueString(SystemProperty.ProjectNumber), StringComparison.OrdinalIgnoreCase));
					if (result != null) return result;
				}
			}
			// Null when neither pass found a project.
			return result;
		}

		/// <summary>
		/// Returns the ProjectNumber of the first project whose name equals projectName ignoring
		/// case, or an empty string when there is no such project.
		/// </summary>
		public virtual string GetProjectNumberByName(string repositoryName, string projectName)
		{
			string result = string.Empty;

			var user = Context.User;
			using (ExplorerContext.Current.Impersonate(user))
			{
				var filter = Expression.Equal(DtoProperty.PrimaryValue, projectName);
				// Asks for ProjectNumber as an extra property so it can be read from the matched
				// item below.
				var projectCollection = AreaManager.GetProjects(filter, null, new List<string> { SystemProperty.ProjectNumber.ToString() }, SortDefinition.Default, 0, -1, false);

				var item = projectCollection.Items.FirstOrDefault(p => p.Name.Equals(projectName, StringComparison.OrdinalIgnoreCase));
				if (item != null)
				{
					result = item.GetPropertyValueString(SystemProperty.ProjectNumber);
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the ProjectNumber of the project with the given integer ID, or an empty string
		/// when no project with that ID comes back for the impersonated user.
		/// </summary>
		public virtual string GetProjectNumberByProjectID(string repositoryName, int projectID)
		{
			string result = string.Empty;

			var user = Context.User;
			using (ExplorerContext.Current.Impersonate(user))
			{
				var filter = Expression.Equal(DtoProperty.ID, projectID);
				var projectCollection = AreaManager.GetProjects(filter, null, new List<string> { SystemProperty.ProjectNumber.ToString() }, SortDefinition.Default, 0, -1, false);

				// Item IDs are strings here, so the integer is turned into text before comparing.
				// For example, projectID 42 matches an item whose ID is "42".
				var item = projectCollection.Items.FirstOrDefault(p => p.ID.Equals(projectID.ToString(), StringComparison.OrdinalIgnoreCase));
				if (item != null)
				{
					result = item.GetPropertyValueString(SystemProperty.ProjectNumber);
				}
			}
			return result;
		}

		/// <summary>
		/// Binds the document search to Context.User. The work is done in FindDocumentsForUser.
		/// </summary>
		public virtual DocumentCollection FindDocuments(
			string repositoryName,
			string preconditionID,
			Expression rawFilter,
			string fullTextSearchKey,
			string collectionID,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize,
			bool calculateRowCount)
		{
			return FindDocumentsForUser(
				repositoryName,
				Context.User,
				preconditionID,
				rawFilter,
				fullTextSearchKey,
				collectionID,
				propertyNames,
				sortDefinition,
				pageIndex,
				pageSize,
				calculateRowCount);
		}

		/// <summary>
		/// Binds the object-tag search to Context.User. The work is done in FindObjectTagsForUser.
		/// </summary>
		public virtual ObjectTagCollection FindObjectTags(
			string repositoryName,
			string preconditionID,
			Expression rawFilter,
			string fullTextSearchKey,
			string collectionID,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize,
			bool calculateRowCount)
		{
			return FindObjectTagsForUser(
				repositoryName,
				Context.User,
				preconditionID,
				rawFilter,
				fullTextSearchKey,
				collectionID,
				propertyNames,
				sortDefinition,
				pageIndex,
				pageSize,
				calculateRowCount);
		}

		/// <summary>
		/// Project search under the given user. Every caller input is validated before any filter
		/// is appended. The precondition filter is added before OptimizeFilter runs, so the
		/// optimizer sees the full expression. Project searches take no collection filter.
		/// </summary>
		public virtual AreaCollection FindProjectsForUser(
			string repositoryName,
			EnterpriseUser user,
			string preconditionID,
			Expression rawFilter,
			string fullTextSearchKey,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize,
			bool calculateRowCount)
		{
			var category = BusinessObjectCategory.Project;
			using (ExplorerContext.Current.Impersonate(user))
			{
				SystemManager.ValidateFilter(rawFilter);
				SystemManager.ValidateSearchKey(fullTextSearchKey);
				var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
				SystemManager.ValidateSortDefinition(sortDefinition);
				SystemManager.ValidatePaging(pageIndex, pageSize);

				// The validated definitions' names replace the caller's list, so the manager
				// receives the names as SystemManager resolved them.
				propertyNames = propertyDefinitions.Select(p => p.Name).ToList();
				rawFilter = SystemManager.AppendPreConditionFilter(category, preconditionID, rawFilter, false);
				rawFilter = SystemManager.OptimizeFilter(category, repositoryName, rawFilter, sortDefinition);

				return AreaManager.GetProjects(
					rawFilter,
					fullTextSearchKey,
					propertyNames,
					sortDefinition,
					pageIndex,
					pageSize,
					calculateRowCount);
			}
		}

		/// <summary>
		/// Document search under the given user. It uses the same pipeline as FindProjectsForUser
		/// and adds a collection filter after the precondition filter.
		/// </summary>
		public virtual DocumentCollection FindDocumentsForUser(
			string repositoryName,
			EnterpriseUser user,
			string preconditionID,
			Expression rawFilter,
			string fullTextSearchKey,
			string collectionID,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize,
			bool calculateRowCount)
		{
			var category = BusinessObjectCategory.Document;
			using (ExplorerContext.Current.Impersonate(user))
			{
				SystemManager.ValidateFilter(rawFilter);
				SystemManager.ValidateSearchKey(fullTextSearchKey);
				var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
				SystemManager.ValidateSortDefinition(sortDefinition);
				SystemManager.ValidatePaging(pageIndex, pageSize);

				propertyNames = propertyDefinitions.Select(p => p.Name).ToList();
				rawFilter = SystemManager.AppendPreConditionFilter(category, preconditionID, rawFilter, false);
				rawFilter = SystemManager.AppendCollectionFilter(collectionID, rawFilter);
				rawFilter = SystemManager.OptimizeFilter(category, repositoryName, rawFilter, sortDefinition);

				// The second argument is false here. The single-revision and revision-history
				// reads in this class pass true.
				return DocumentManager.GetDocuments(
					rawFilter,
					false,
					fullTextSearchKey,
					propertyNames,
					sortDefinition,
					pageIndex,
					pageSize,
					calculateRowCount);
			}
		}

		/// <summary>
		/// Object-tag search under the given user. It follows the same steps as
		/// FindDocumentsForUser but sends the query to ObjectTagManager.
		/// </summary>
		public virtual ObjectTagCollection FindObjectTagsForUser(
			string repositoryName,
			EnterpriseUser user,
			string preconditionID,
			Expression rawFilter,
			string fullTextSearchKey,
			string collectionID,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize,
			bool calculateRowCount)
		{
			var category = BusinessObjectCategory.ObjectTag;
			using (ExplorerContext.Current.Impersonate(user))
			{
				SystemManager.ValidateFilter(rawFilter);
				SystemManager.ValidateSearchKey(fullTextSearchKey);
				var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
				SystemManager.ValidateSortDefinition(sortDefinition);
				SystemManager.ValidatePaging(pageIndex, pageSize);

				propertyNames = propertyDefinitions.Select(p => p.Name).ToList();
				rawFilter = SystemManager.AppendPreConditionFilter(category, preconditionID, rawFilter, false);
				rawFilter = SystemManager.AppendCollectionFilter(collectionID, rawFilter);
				rawFilter = SystemManager.OptimizeFilter(category, repositoryName, rawFilter, sortDefinition);

				return ObjectTagManager.GetObjectTags(
					rawFilter,
					false,
					fullTextSearchKey,
					propertyNames,
					sortDefinition,
					pageIndex,
					pageSize,
					calculateRowCount);
			}
		}

		/// <summary>
		/// Binds the single-revision document read to Context.User.
		/// </summary>
		public virtual Document GetDocumentRevision(string repositoryName, string preconditionID,
			string documentID, string revisionID, List<string> propertyNames)
		{
			return GetDocumentRevisionForUser(repositoryName, preconditionID, documentID, revisionID, propertyNames, Context.User);
		}

		/// <summary>
		/// Reads one document revision as the given user. It returns null, instead of throwing,
		/// when the user lacks list permission on the resolved item. A precondition filter is built
		/// only when preconditionID has content; otherwise the manager gets a null filter.
		/// </summary>
		public virtual Document GetDocumentRevisionForUser(string repositoryName, string preconditionID,
			string documentID, string revisionID, List<string> propertyNames, EnterpriseUser user)
		{
			var category = BusinessObjectCategory.Document;
			using (ExplorerContext.Current.Impersonate(user))
			{
				// Turns the document ID plus revision into the integer item ID that the permission
				// check and DocumentManager.GetDocument both need.
				int itemID = SystemManager.ResolveItemID(category, documentID, revisionID);
				if (!RequireListPermissionForItem(category, itemID, throwIfError: false)) return null;

				var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
				propertyNames = propertyDefinitions.Select(p => p.Name).ToList();

				Expression filter = null;
				if (!string.IsNullOrEmpty(preconditionID))
				{
					filter = SystemManager.AppendPreConditionFilter(category, preconditionID, null, true);
				}

				return DocumentManager.GetDocument(filter, itemID, revisionID, propertyNames);
			}
		}

		/// <summary>
		/// Reads one object-tag revision with the same steps as the document variant. There is no
		/// Impersonate block here, so it runs under the current ExplorerContext as it stands. A
		/// missing list permission yields null.
		/// </summary>
		public virtual ObjectTag GetObjectTagRevision(string repositoryName, string preconditionID,
			string tagID, string revisionID, List<string> propertyNames)
		{
			var category = BusinessObjectCategory.ObjectTag;
			int itemID = SystemManager.ResolveItemID(category, tagID, revisionID);
			if (!RequireListPermissionForItem(category, itemID, throwIfError: false)) return null;

			var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
			propertyNames = propertyDefinitions.Select(p => p.Name).ToList();

			Expression filter = null;
			if (!string.IsNullOrEmpty(preconditionID))
			{
				filter = SystemManager.AppendPreConditionFilter(category, preconditionID, null, true);
			}

			return ObjectTagManager.GetObjectTag(filter, itemID.ToString(), revisionID, propertyNames);
		}

		/// <summary>
		/// Reads one project by its numeric ID. ValidateID checks the text and produces the
		/// integer. Unlike the revision getters, this call does not pass throwIfError: false and
		/// does not test the result of RequireListPermissionForItem.
		/// </summary>
		public virtual Area GetProject(string repositoryName, string preconditionID, string areaID, List<string> propertyNames)
		{
			var category = BusinessObjectCategory.Project;
			int id = SystemManager.ValidateID(areaID);
			var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
			RequireListPermissionForItem(category, id);

			propertyNames = propertyDefinitions.Select(p => p.Name).ToList();

			Expression filter = null;
			if (!string.IsNullOrEmpty(preconditionID))
			{
				filter = SystemManager.AppendPreConditionFilter(category, preconditionID, null, true);
			}

			return AreaManager.GetProject(filter, id, propertyNames);
		}

		/// <summary>
		/// Reports whether a project with this ID exists. The lookup runs inside a
		/// WithGlobalPermission.ListProject scope that ends with the using block. It asks for no
		/// properties and only tests the result for null.
		/// </summary>
		public virtual bool IsProject(string repositoryName, string id)
		{
			int areaID = SystemManager.ValidateID(id);
			using (WithGlobalPermission.ListProject)
			{
				return (AreaManager.GetProject(null, areaID, null) != null);
			}
		}

		/// <summary>
		/// Existence test only: ResolveItemID returns -1 when the document and revision cannot be
		/// resolved. No permission check is made here.
		/// </summary>
		public virtual bool DocumentRevisionExists(string repositoryName, string preconditionID,
			string documentID, string revisionID)
		{
			var user = Context.User;
			var category = BusinessObjectCategory.Document;
			using (ExplorerContext.Current.Impersonate(user))
			{
				var itemID = SystemManager.ResolveItemID(category, documentID, revisionID);
				return (itemID != -1);
			}
		}

		/// <summary>
		/// True only when the revision resolves, the user has list permission, a PDF rendition
		/// main-content item exists, and that item's file name has a .pdf extension ignoring case.
		/// For example, "plan.PDF" gives true and "plan.tif" gives false.
		/// </summary>
		public virtual bool DocumentRevisionHasPdfRendition(string repositoryName, string preconditionID,
			string documentID, string revisionID)
		{
			var user = Context.User;
			var category = BusinessObjectCategory.Document;
			using (ExplorerContext.Current.Impersonate(user))
			{
				var itemID = SystemManager.ResolveItemID(category, documentID, revisionID);
				if (itemID == -1) return false;

				// Runs only after the -1 case has returned false, so the check always receives a
				// resolved item ID.
				RequireListPermissionForItem(category, itemID);
				var ci = DocumentManager.GetDocumentRevisionContentItem(documentID, revisionID, ContentType.RenditionPDF, ContentDataType.MainContent);
				if (ci == null) return false;

				var extension = System.IO.Path.GetExtension(ci.Name);
				return string.Equals(".pdf", extension, StringComparison.OrdinalIgnoreCase);
			}
		}

		/// <summary>
		/// Reads a document revision by filter instead of by ID. It returns the single match only
		/// when exactly one item comes back, and null for zero matches or several.
		/// </summary>
		public virtual Document GetDocumentRevision(
			string repositoryName,
			string preconditionID,
			Expression filter,
			List<string> propertyNames)
		{
			var category = BusinessObjectCategory.Document;
			var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
			propertyNames = propertyDefinitions.Select(p => p.Name).ToList();

			// The precondition filter is appended with true even when preconditionID is empty;
			// AppendPreConditionFilter decides what that adds.
			filter = SystemManager.AppendPreConditionFilter(category, preconditionID, filter, true);
			var result = DocumentManager.GetDocuments(filter, true, string.Empty, propertyNames, SortDefinition.Default, 0, -1, false);
			if (result != null && result.Items.Count == 1)
			{
				return result.Items[0];
			}
			return null;
		}

		/// <summary>
		/// Pages through all revisions of one document. The permission check runs before ValidateID
		/// on the same itemID. With no sort items given, it sorts by Version descending, so the
		/// newest revision comes first.
		/// </summary>
		public virtual DocumentCollection GetDocumentRevisionHistory(
			string repositoryName,
			string preconditionID,
			string itemID,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize)
		{
			var category = BusinessObjectCategory.Document;
			RequireListPermissionForItem(category, itemID);
			SystemManager.ValidateID(itemID);

			var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
			SystemManager.ValidateSortDefinition(sortDefinition);
			SystemManager.ValidatePaging(pageIndex, pageSize);

			propertyNames = propertyDefinitions.Select(p => p.Name).ToList();

			// A null sort becomes a new SortDefinition. A non-null one with no items is changed in
			// place, so the caller's object gains the Version sort item.
			if (sortDefinition == null) sortDefinition = new SortDefinition();
			if (sortDefinition.SortItems.Count == 0)
			{
				sortDefinition.SortItems.Add(new SortItem
				                             {
					                             PropertyName = SystemProperty.Version.ToString(),
					                             Order = SortOrder.Descending
				                             });
			}

			// Restricts the query to revisions of this one item before the precondition filter is
			// added.
			var filter = FenveTor.Supports.Utils.AppendItemIDFilter(null, itemID);
			filter = SystemManager.AppendPreConditionFilter(category, preconditionID, filter, true);

			// The last argument is true, so the row count is always requested for history pages.
			return DocumentManager.GetDocuments(filter, true, string.Empty, propertyNames, sortDefinition, pageIndex, pageSize, true);
		}

		/// <summary>
		/// Tag revision history. Unlike the document version, a denied list permission returns an
		/// empty collection with ActualRowCount 0 instead of throwing.
		/// </summary>
		public virtual ObjectTagCollection GetObjectTagRevisionHistory(
			string repositoryName,
			string preconditionID,
			string itemID,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize)
		{
			var category = BusinessObjectCategory.ObjectTag;
			if (!RequireListPermissionForItem(category, itemID, throwIfError: false))
			{
				var emptyRS = new ObjectTagCollection();
				emptyRS.ActualRowCount = 0;
				return emptyRS;
			}
			SystemManager.ValidateID(itemID);

			var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
			SystemManager.ValidateSortDefinition(sortDefinition);
			SystemManager.ValidatePaging(pageIndex, pageSize);

			propertyNames = propertyDefinitions.Select(p => p.Name).ToList();

			// A null sort is replaced, and an empty one is given Version descending, as in
			// GetDocumentRevisionHistory.
			if (sortDefinition == null) sortDefinition = new SortDefinition();
			if (sortDefinition.SortItems.Count == 0)
			{
				sortDefinition.SortItems.Add(new SortItem
				{
					PropertyName = SystemProperty.Version.ToString(),
					Order = SortOrder.Descending
				});
			}

			var filter = FenveTor.Supports.Utils.AppendItemIDFilter(null, itemID);
			filter = SystemManager.AppendPreConditionFilter(category, preconditionID, filter, true);

			return ObjectTagManager.GetObjectTags(filter, true, string.Empty, propertyNames, sortDefinition, pageIndex, pageSize, true);
		}

		/// <summary>
		/// Resolves the item from the revision ID alone (the document ID is empty) to check list
		/// permission. It returns null when denied, then asks DocumentManager for the master copy
		/// of that revision.
		/// </summary>
		public virtual Document GetDocumentMasterCopy(string repositoryName, string revisionID, List<string> propertyNames)
		{
			var category = BusinessObjectCategory.Document;
			var itemID = SystemManager.ResolveItemID(category, String.Empty, revisionID);
			if (!RequireListPermissionForItem(category, itemID, throwIfError: false)) return null;
			SystemManager.ValidateID(revisionID);

			var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
			propertyNames = propertyDefinitions.Select(p => p.Name).ToList();

			// No precondition applies to master-copy reads, so the filter passed on is always
			// null.
			Expression filter = null;
			return DocumentManager.GetDocumentMasterCopy(filter, revisionID, propertyNames);
		}

		/// <summary>
		/// Object-tag counterpart of GetDocumentMasterCopy, with the same null-on-denial rule and
		/// the same null filter.
		/// </summary>
		public virtual ObjectTag GetObjectTagMasterCopy(string repositoryName, string revisionID, List<string> propertyNames)
		{
			var category = BusinessObjectCategory.ObjectTag;
			var itemID = SystemManager.ResolveItemID(category, String.Empty, revisionID);
			if (!RequireListPermissionForItem(category, itemID, throwIfError: false)) return null;
			SystemManager.ValidateID(revisionID);

			var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
			propertyNames = propertyDefinitions.Select(p => p.Name).ToList();

			Expression filter = null;
			return ObjectTagManager.GetObjectTagMasterCopy(filter, revisionID, propertyNames);
		}

		/// <summary>
		/// Lists the project copies of a document revision. A denied list permission gives an empty
		/// collection with ActualRowCount 0. Otherwise the request is validated and the filter
		/// passed on is null.
		/// </summary>
		public virtual DocumentCollection GetDocumentProjectCopies(
			string repositoryName,
			string revisionID,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex, int pageSize, bool calculateRowCount)
		{
			var category = BusinessObjectCategory.Document;
			var itemID = SystemManager.ResolveItemID(category, String.Empty, revisionID);
			if (!RequireListPermissionForItem(category, itemID, throwIfError: false))
			{
				var emptyRS = new DocumentCollection();
				emptyRS.ActualRowCount = 0;
				return emptyRS;
			}
			SystemManager.ValidateID(revisionID);

			var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
			SystemManager.ValidateSortDefinition(sortDefinition);
			SystemManager.ValidatePaging(pageIndex, pageSize);

			propertyNames = propertyDefinitions.Select(p => p.Name).ToList();

			Expression filter = null;
			return DocumentManager.GetDocumentProjectCopies(filter, revisionID, propertyNames,
					sortDefinition, pageIndex, pageSize, calculateRowCount);
		}

		/// <summary>
		/// Returns every configured document reference type from ConfigurationManager.
		/// </summary>
		public virtual List<DocumentReferenceType> GetReferenceTypes(string repositoryName)
		{
			return ConfigurationManager.GetAllDocumentReferenceTypes();
		}

		/// <summary>
		/// Object-tag counterpart of GetDocumentProjectCopies, with the same empty-collection
		/// result on denial.
		/// </summary>
		public virtual ObjectTagCollection GetObjectTagProjectCopies(
			string repositoryName,
			string revisionID,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex, int pageSize, bool calculateRowCount)
		{
			var category = BusinessObjectCategory.ObjectTag;
			var itemID = SystemManager.ResolveItemID(category, String.Empty, revisionID);
			if (!RequireListPermissionForItem(category, itemID, throwIfError: false))
			{
				var emptyRS = new ObjectTagCollection();
				emptyRS.ActualRowCount = 0;
				return emptyRS;
			}
			SystemManager.ValidateID(revisionID);

			var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
			SystemManager.ValidateSortDefinition(sortDefinition);
			SystemManager.ValidatePaging(pageIndex, pageSize);

			propertyNames = propertyDefinitions.Select(p => p.Name).ToList();

			Expression filter = null;
			return ObjectTagManager.GetObjectTagProjectCopies(filter, revisionID, propertyNames,
					sortDefinition, pageIndex, pageSize, calculateRowCount);
		}

		/// <summary>
		/// Binds the document reference query to Context.User.
		/// </summary>
		public virtual DocumentReferenceCollection GetDocumentReferences(
			string repositoryName,
			string preconditionID,
			string documentID,
			string revisionID,
			List<DocumentReferenceType> referenceTypes,
			bool partsOnly,
			ReferenceDirection direction,
			Expression rawFilter,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize)
		{
			return GetDocumentReferencesForUser(repositoryName, preconditionID, documentID, revisionID,
				referenceTypes, partsOnly, direction, rawFilter, propertyNames, sortDefinition, pageIndex, pageSize, Context.User);
		}

		/// <summary>
		/// Lists references from or to one document revision as the given user. The revision ID is
		/// validated before it is resolved. The permission check runs after all input validation,
		/// so bad input fails validation before permission is considered.
		/// </summary>
		public virtual DocumentReferenceCollection GetDocumentReferencesForUser(
			string repositoryName,
			string preconditionID,
			string documentID,
			string revisionID,
			List<DocumentReferenceType> referenceTypes,
			bool partsOnly,
			ReferenceDirection direction,
			Expression rawFilter,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize,
			EnterpriseUser user)
		{
			var category = BusinessObjectCategory.Document;
			using (ExplorerContext.Current.Impersonate(user))
			{
				SystemManager.ValidateID(revisionID);
				int itemID = SystemManager.ResolveItemID(category, documentID, revisionID);

				SystemManager.ValidateFilter(rawFilter);
				var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
				SystemManager.ValidateSortDefinition(sortDefinition);
				SystemManager.ValidatePaging(pageIndex, pageSize);

				RequireListPermissionForItem(category, itemID);

				propertyNames = propertyDefinitions.Select(p => p.Name).ToList();
				rawFilter = SystemManager.AppendPreConditionFilter(category, preconditionID, rawFilter, false);
				rawFilter = SystemManager.OptimizeFilter(category, repositoryName, rawFilter, sortDefinition);

				// The resolved integer item ID is passed as text alongside the original revision
				// ID.
				return DocumentManager.GetDocumentReferences(
					rawFilter,
					itemID.ToString(),
					revisionID,
					referenceTypes,
					partsOnly,
					direction,
					propertyNames,
					sortDefinition,
					pageIndex,
					pageSize);
			}
		}

        /// <summary>
        /// Object-tag references, using the same steps as GetDocumentReferencesForUser but without
        /// an Impersonate block. It has no partsOnly argument.
        /// </summary>
        public virtual ObjectTagReferenceCollection GetObjectTagReferences(
			string repositoryName,
			string preconditionID,
			string objectTagID,
			string revisionID,
			List<ObjectTagReferenceType> referenceTypes,
			ReferenceDirection direction,
			Expression rawFilter,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize)
		{
			var category = BusinessObjectCategory.ObjectTag;
			SystemManager.ValidateID(revisionID);
			int itemID = SystemManager.ResolveItemID(category, objectTagID, revisionID);

			SystemManager.ValidateFilter(rawFilter);
			var propertyDefinitions = SystemManager.ValidatePropertyNames(category, propertyNames);
			SystemManager.ValidateSortDefinition(sortDefinition);
			SystemManager.ValidatePaging(pageIndex, pageSize);
			RequireListPermissionForItem(category, itemID);

			propertyNames = propertyDefinitions.Select(p => p.Name).ToList();
			rawFilter = SystemManager.AppendPreConditionFilter(category, preconditionID, rawFilter, false);
			rawFilter = SystemManager.OptimizeFilter(category, repositoryName, rawFilter, sortDefinition);

			return ObjectTagManager.GetObjectTagReferences(
				rawFilter,
				itemID.ToString(),
				revisionID,
				referenceTypes,
				direction,
				propertyNames,
				sortDefinition,
				pageIndex,
				pageSize);
		}

		/// <summary>
		/// Finds documents that refer to a given object-tag revision. It resolves and
		/// permission-checks the tag, then searches documents whose RefersTo property equals the
		/// revision ID, combined with the caller's filter. FindDocuments then adds impersonation of
		/// Context.User and its own validation, and always asks for a row count.
		/// </summary>
		public virtual DocumentCollection GetRelatedDocuments(
			string repositoryName,
			string preconditionID,
			Expression rawFilter,
			string revisionID,
			string fullTextSearchKey,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize,
			bool calculateRowCount)
		{
			// The revision ID belongs to an object tag, so it is resolved in the ObjectTag
			// category, while the property names are validated against the Document category that
			// is searched.
			int itemID = SystemManager.ResolveItemID(BusinessObjectCategory.ObjectTag, String.Empty, revisionID);
			SystemManager.ValidateID(revisionID);
			var propertyDefinitions = SystemManager.ValidatePropertyNames(BusinessObjectCategory.Document, propertyNames);
			RequireListPermissionForItem(BusinessObjectCategory.ObjectTag, itemID);
			propertyNames = propertyDefinitions.Select(p => p.Name).ToList();

			Expression filter = Expression.Equal(SystemProperty.RefersTo, revisionID);
			filter = FenveTor.Supports.Utils.AppendFilter(rawFilter, filter);

			return FindDocuments(repositoryName, preconditionID, filter, fullTextSearchKey, string.Empty, propertyNames, sortDefinition, pageIndex, pageSize, true);
		}

		/// <summary>
		/// Mirror of GetRelatedDocuments: it checks the document revision, then searches object
		/// tags whose ReferredBy property equals that revision ID, through FindObjectTags.
		/// </summary>
		public virtual ObjectTagCollection GetRelatedObjectTags(
			string repositoryName,
			string preconditionID,
			Expression rawFilter,
			string revisionID,
			string fullTextSearchKey,
			List<string> propertyNames,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize,
			bool calculateRowCount)
		{
			int itemID = SystemManager.ResolveItemID(BusinessObjectCategory.Document, String.Empty, revisionID);
			SystemManager.ValidateID(revisionID);
			var propertyDefinitions = SystemManager.ValidatePropertyNames(BusinessObjectCategory.ObjectTag, propertyNames);
			RequireListPermissionForItem(BusinessObjectCategory.Document, itemID);
			propertyNames = propertyDefinitions.Select(p => p.Name).ToList();

			Expression filter = Expression.Equal(SystemProperty.ReferredBy, revisionID);
			filter = FenveTor.Supports.Utils.AppendFilter(rawFilter, filter);

			return FindObjectTags(repositoryName, preconditionID, filter, fullTextSearchKey, string.Empty, propertyNames, sortDefinition, pageIndex, pageSize, true);
		}

		/// <summary>
		/// Returns the root folder ID of a project, or failing that of a security area with the
		/// same ID, or an empty string. int.Parse throws on a non-numeric areaID before either
		/// lookup runs.
		/// </summary>
		public virtual string GetRootFolderID(string repositoryName, string viewID, string areaID)
		{
			var area = AreaManager.GetProject(null, int.Parse(areaID), null);
			if (area == null)
			{
				//assume entity is a category
				area = SecurityManager.GetAllSecurityAreas(null).Items.FirstOrDefault(p => p.ID == areaID);
			}
			if (area != null)
			{
				return area.RootFolderID;
			}
			return String.Empty;
		}

		public virtual FolderCollection GetSubFolders(
			string repositoryName,
			string notUsedPreconditionID,
			string areaID,
			string parentID,
			Expression filter,
			SortDefinition sortDefinition,
			int pageIndex,
			int pageSize,
			bool calculateRowCount)
		{
			// An empty areaID leaves the area ID at -1, and that value still goes to
			// ValidateFolderID.
			int id = -1;
			if (!string.IsNullOrEmpty(areaID))    //test whether areaID is a null
			{
				id = int.Parse(areaID);
			}
			// The caller's parentID is replaced by the value ValidateFolderID returns, turned to
			// text. The caller-supplied filter is passed on as given, without ValidateFilter.
			parentID = SystemManager.ValidateFolderID(id, parentID).ToString();
			SystemManager.ValidateSortDefinition(sortDefinition);
			SystemManager.ValidatePaging(pageIndex, pageSize);
			return DocumentManager.GetSubFolders(parentID, filter, sortDefinition, pageIndex, pageSize, calculateRowCount);
		}

		/// <summary>
		/// Returns the chain of folders for a folder ID. A non-empty ID must pass ValidateID before
		/// DocumentManager is asked.
		/// </summary>
		public virtual List<Folder> GetFolderHierarchy(string repositoryName, string folderID)
		{
			if (string.IsNullOrEmpty(folderID))
			{
				return new List<Folder>();    //return a empty hierarchy for a empty folder
			}
			SystemManager.ValidateID(folderID);
			return DocumentManager.GetFolderHierarchy(folderID);
		}

		/// <summary>
		/// Validates the ID, then returns the projects DocumentManager reports as parents of that
		/// area.
		/// </summary>
		public virtual List<Area> GetParentProjects(string repositoryName, string areaID)
		{
			SystemManager.ValidateID(areaID);
			return DocumentManager.GetParentProjects(areaID);
		}

		/// <summary>
		/// Pages through the distinct values of one project property. The single property name is
		/// validated with ValidatePropertyName, and the sort order is checked on its own because
		/// there is no SortDefinition. OptimizeFilter therefore receives null for the sort.
		/// </summary>
		public virtual PropertyValueCollection GetDistinctAreaPropertyValues(
			string repositoryName,
			string preconditionID,
			Expression rawFilter,
			string propertyName,
			SortOrder sortOrder,
			int pageIndex,
			int pageSize,
			bool calculateRowCount)
		{
			var category = BusinessObjectCategory.Project;
			SystemManager.ValidateFilter(rawFilter);
			var propertyDefinition = SystemManager.ValidatePropertyName(category, propertyName, null, true);
			SystemManager.ValidateSortOrder(sortOrder);
			SystemManager.ValidatePaging(pageIndex, pageSize);

			rawFilter = SystemManager.AppendPreConditionFilter(category, preconditionID, rawFilter, false);
			rawFilter = SystemManager.OptimizeFilter(category, repositoryName, rawFilter, null);

			return AreaManager.GetDistinctAreaPropertyValues(rawFilter, propertyDefinition, sortOrder, pageIndex, pageSize, calculateRowCount);
		}

		/// <summary>
		/// Distinct values of one document property. Unlike the project variant, it also restricts
		/// the filter to current revisions and applies the collection filter.
		/// </summary>
		public virtual PropertyValueCollection GetDistinctDocumentPropertyValues(
			string repositoryName,
			string preconditionID,
			Expression rawFilter,
			string collectionID,
			string propertyName,
			SortOrder sortOrder,
			int pageIndex,
			int pageSize,
			bool calculateRowCount)
		{
			var category = BusinessObjectCategory.Document;
			SystemManager.ValidateFilter(rawFilter);
			var propertyDefinition = SystemManager.ValidatePropertyName(category, propertyName, null, true);
			SystemManager.ValidateSortOrder(sortOrder);
			SystemManager.ValidatePaging(pageIndex, pageSize);

			rawFilter = SystemManager.AppendPreConditionFilter(category, preconditionID, rawFilter, false);
			// Added before the collection filter and optimization, so older revisions never
			// contribute values.
			rawFilter = FenveTor.Supports.Utils.AppendIsCurrentRevisionFilter(rawFilter);
			rawFilter = SystemManager.AppendCollectionFilter(collectionID, rawFilter);
			rawFilter = SystemManager.OptimizeFilter(category, repositoryName, rawFilter, null);

			return DocumentManager.GetDistinctDocumentPropertyValues(rawFilter, propertyDefinition, sortOrder, pageIndex, pageSize, calculateRowCount);
		}

		/// <summary>
		/// Same steps as GetDistinctDocumentPropertyValues, applied to object tags.
		/// </summary>
		public virtual PropertyValueCollection GetDistinctObjectTagPropertyValues(
			string repositoryName,
			string preconditionID,
			Expression rawFilter,
			string collectionID,
			string propertyName,
			SortOrder sortOrder,
			int pageIndex,
			int pageSize,
			bool calculateRowCount)
		{
			var category = BusinessObjectCategory.ObjectTag;
			SystemManager.ValidateFilter(rawFilter);
			var propertyDefinition = SystemManager.ValidatePropertyName(category, propertyName, null, true);
			SystemManager.ValidateSortOrder(sortOrder);
			SystemManager.ValidatePaging(pageIndex, pageSize);

			rawFilter = SystemManager.AppendPreConditionFilter(category, preconditionID, rawFilter, false);
			rawFilter = FenveTor.Supports.Utils.AppendIsCurrentRevisionFilter(rawFilter);
			rawFilter = SystemManager.AppendCollectionFilter(collectionID, rawFilter);
			rawFilter = SystemManager.OptimizeFilter(category, repositoryName, rawFilter, null);

			return ObjectTagManager.GetDistinctObjectTagPropertyValues(rawFilter, propertyDefinition, sortOrder, pageIndex, pageSize, calculateRowCount);
		}

		/// <summary>
		/// Binds the content-item listing to Context.User.
		/// </summary>
		public virtual List<ContentItem> GetDocumentRevisionAllContentItems(string repositoryName,
			string preconditionID,
			string documentID,
			string revisionID)
		{
			return GetDocumentRevisionAllContentItemsForUser(repositoryName, preconditionID, documentID, revisionID, Context.User);
		}

		/// <summary>
		/// Lists a revision's content items, trimmed to what the user may view. Without list
		/// permission it returns null. With native-file permission only, the PDF renditions are
		/// removed. With PDF permission only, only the PDF renditions remain. With neither, the
		/// list stays empty and is never fetched.
		/// </summary>
		public virtual List<ContentItem> GetDocumentRevisionAllContentItemsForUser(string repositoryName,
			string preconditionID,
			string documentID,
			string revisionID,
			EnterpriseUser user)
		{
			var category = BusinessObjectCategory.Document;
			using (ExplorerContext.Current.Impersonate(user))
			{
				var itemID = SystemManager.ResolveItemID(category, documentID, revisionID);
				if (!RequireListPermissionForItem(category, itemID, throwIfError: false)) return null;

				// Both checks pass throwIfError: false, so a missing permission only trims the
				// result instead of failing the call.
				var requireNativeAccess = RequirePermissionForItem(ItemPermission.ViewDocumentNativeFile, category, itemID, throwIfError: false);
				var requirePDFAccess = RequirePermissionForItem(ItemPermission.ViewDocumentPdfFile, category, itemID, throwIfError: false);
				var result = new List<ContentItem>();
				if (requireNativeAccess || requirePDFAccess)
				{
					result = DocumentManager.GetAllContentItems(itemID.ToString(), revisionID);
				}

				if (!requirePDFAccess)
				{
					result.RemoveAll(p => p.ContentType == ContentType.RenditionPDF);
				}
				if (!requireNativeAccess)
				{
					result.RemoveAll(p => !(p.ContentType == ContentType.RenditionPDF));
				}

				return result;
			}
		}

		/// <summary>
		/// Binds streaming by content ID to Context.User and passes the offset and count through
		/// unchanged.
		/// </summary>
		public virtual bool WriteDocumentRevisionContentItemToStreamByContentID(
			string repositoryName,
			string preconditionID,
			string documentID,
			string revisionID,
			string contentItemID,
			ContentDataType contentDataType,
			IContentStreamCallback callbackStream,
			int nStartOffset,
			int nCount)
		{
			return WriteDocumentRevisionContentItemToStreamForUserByContentID(repositoryName,
				preconditionID,
				documentID,
				revisionID,
				contentItemID,
				contentDataType,
				callbackStream,
				Context.User,
				nStartOffset,
				nCount);
		}

		/// <summary>
		/// Streams one content item chosen by its content ID. The content ID must be non-empty and
		/// must resolve to the same revision as revisionID, otherwise ArgumentException is thrown.
		/// Int32.Parse also throws when revisionID is not numeric. It returns false when the
		/// revision read yields null.
		/// </summary>
		public virtual bool WriteDocumentRevisionContentItemToStreamForUserByContentID(
			string repositoryName,
			string preconditionID,
			string documentID,
			string revisionID,
			string contentItemID,
			ContentDataType contentDataType,
			IContentStreamCallback callbackStream,
			EnterpriseUser user,
			int nStartOffset,
			int nCount)
		{
			using (ExplorerContext.Current.Impersonate(user))
			{
				if (string.IsNullOrEmpty(contentItemID))
				{
					throw new ArgumentException("contentItemID");
				}
				var contentType = ContentType.NotSpecified;
				// Besides the revision, this fills contentType from the content ID. The access
				// check below then uses that contentType, so the caller cannot choose it.
				var itemID = SystemManager.ResolveDocumentRevisionIDFromCID(contentItemID, out contentType);
				if (itemID != Int32.Parse(revisionID))
				{
					throw new ArgumentException("RevisionID");
				}

				var document = GetDocumentRevision(repositoryName, preconditionID, documentID, revisionID, null);
				if (document == null) return false;
				// The IDs from the loaded document replace the caller's values, so the access
				// check and the stream use the IDs the store returned.
				revisionID = document.RevisionID;
				documentID = document.ID;

				RequireContentAccess(contentType, Int32.Parse(documentID), contentDataType);

				var result = DocumentManager.GetDocumentRevisionContentByContentID(documentID, revisionID, contentItemID, contentDataType, callbackStream, nStartOffset, nCount);

				return result;
			}
		}

		public virtual bool WriteDocumentRevisionContentItemToStream(
			string repositoryName,
			string preconditionID,
			string documentID,
			string revisionID,
			ContentType contentType,
			ContentDataType contentDataType,
			IContentStreamCallback callbackStream,
			int nStartOffset,
			int nCount)
		{
			return WriteDocumentRevisionContentItemToStreamForUser(repositoryName,
				preconditionID,
				documentID,
				revisionID,
				contentType,
				contentDataType,
				callbackStream,
				Context.User,
				nStartOffset,
				nCount);
		}

		/// <summary>
		/// Streams content chosen by content type. ViewDocument permission and content access are
		/// both required before the document is read. It returns false when the revision read comes
		/// back null.
		/// </summary>
		public virtual bool WriteDocumentRevisionContentItemToStreamForUser(
			string repositoryName,
			string preconditionID,
			string documentID,
			string revisionID,
			ContentType contentType,
			ContentDataType contentDataType,
			IContentStreamCallback callbackStream,
			EnterpriseUser user,
			int nStartOffset,
			int nCount)
		{
			var category = BusinessObjectCategory.Document;
			using (ExplorerContext.Current.Impersonate(user))
			{
				var itemID = SystemManager.ResolveItemID(category, documentID, revisionID);
				RequirePermissionForItem(ItemPermission.ViewDocument, category, itemID);
				RequireContentAccess(contentType, itemID, contentDataType);

				var document = GetDocumentRevision(repositoryName, preconditionID, itemID.ToString(), revisionID, null);
				if (document != null)
				{
					// The item ID is formatted with the invariant culture, and the revision ID
					// comes from the loaded document rather than the argument.
					return DocumentManager.GetDocumentRevisionContentByContentType(itemID.ToString(CultureInfo.InvariantCulture), document.RevisionID, contentType, contentDataType, callbackStream, nStartOffset, nCount);
				}
				return false;
			}
		}

		/// <summary>
		/// Binds the hybrid-part listing to Context.User.
		/// </summary>
		public virtual List<ContentItem> GetDocumentRevisionHybridPartContentItems(string repositoryName,
			string preconditionID,
			string documentID,
			string revisionID)
		{
			return GetDocumentRevisionHybridPartContentItemsForUser(repositoryName, preconditionID, documentID, revisionID, Context.User);
		}

		/// <summary>
		/// Lists the hybrid part content items of a revision. It needs both list permission and
		/// ViewDocumentNativeFile permission; neither call passes throwIfError: false.
		/// </summary>
		public virtual List<ContentItem> GetDocumentRevisionHybridPartContentItemsForUser(string repositoryName,
			string preconditionID,
			string documentID,
			string revisionID,
			EnterpriseUser user)
		{
			var category = BusinessObjectCategory.Document;
			using (ExplorerContext.Current.Impersonate(user))
			{
				var itemID = SystemManager.ResolveItemID(category, documentID, revisionID);
				RequireListPermissionForItem(category, itemID);
				RequirePermissionForItem(ItemPermission.ViewDocumentNativeFile, category, itemID);

				var result = DocumentManager.GetDocumentRevisionHybridPartContentItems(documentID, revisionID);

				return result;
			}
		}

		/// <summary>
		/// Binds the single content-item lookup to Context.User.
		/// </summary>
		public virtual ContentItem GetDocumentRevisionContentItem(string repositoryName,
			string preconditionID,
			string documentID,
			string revisionID,
			ContentType contentType,
			ContentDataType contentDataType)
		{
			return GetDocumentRevisionContentItemForUser(repositoryName,
				preconditionID,
				documentID,
				revisionID,
				contentType,
				contentDataType,
				Context.User);
		}

		/// <summary>
		/// Returns the metadata of one content item of a given type. List permission and content
		/// access for that type are checked first.
		/// </summary>
		public virtual ContentItem GetDocumentRevisionContentItemForUser(string repositoryName,
			string preconditionID,
			string documentID,
			string revisionID,
			ContentType contentType,
			ContentDataType contentDataType,
			EnterpriseUser user)
		{
			var category = BusinessObjectCategory.Document;
			using (ExplorerContext.Current.Impersonate(user))
			{
				var itemID = SystemManager.ResolveItemID(category, documentID, revisionID);
				RequireListPermissionForItem(category, itemID);
				RequireContentAccess(contentType, itemID, contentDataType);

				var result = DocumentManager.GetDocumentRevisionContentItem(documentID, revisionID, contentType, contentDataType);

				return result;
			}
		}

		/// <summary>
		/// Returns every import source that PublishManager knows.
		/// </summary>
		public virtual List<ImportSource> GetImportSources(string repositoryName)
		{
			return PublishManager.GetAllImportSources();
		}

		/// <summary>
		/// Finds the first import source whose name equals the given name ignoring case. It returns
		/// null when none matches.
		/// </summary>
		public virtual ImportSource GetImportSource(string repositoryName, string name)
		{
			return PublishManager.GetAllImportSources().FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Writes the same property values to many items of one category inside a
		/// WithDocumentControlPermission scope. Every ID is resolved and permission-checked before
		/// any save, so a check that throws stops the call before anything is written.
		/// onItemProcessed is handed to the manager's SavePropertyValues. No manager is called for
		/// a category other than Document, ObjectTag or Project.
		/// </summary>
		public virtual void UpdatePropertyValuesForRevisions(string repositoryName,
			BusinessObjectCategory category,
			List<string> revisionIDs,
			List<Property> values,
			Action<string> onItemProcessed = null)
		{
			using (WithGlobalPermission.WithDocumentControlPermission)
			{
				var itemIDs = new List<int>();
				foreach (var revID in revisionIDs)
				{
					// Projects have no revisions, so their IDs are converted directly.
					// Convert.ToInt32 throws on non-numeric text. Documents and tags resolve the
					// revision to an item ID.
					var itemID = category == BusinessObjectCategory.Project
						? Convert.ToInt32(revID)
						: SystemManager.ResolveItemID(category, String.Empty, revID);
					RequireListPermissionForItem(category, itemID);
					itemIDs.Add(itemID);
				}

				if (category == BusinessObjectCategory.Document)
				{
					DocumentManager.SavePropertyValues(itemIDs, values, onItemProcessed);
				}
				else if (category == BusinessObjectCategory.ObjectTag)
				{
					ObjectTagManager.SavePropertyValues(itemIDs, values, onItemProcessed);
				}
				else if (category == BusinessObjectCategory.Project)
				{
					AreaManager.SavePropertyValues(itemIDs, values, onItemProcessed);
				}
			}
		}

		/// <summary>
		/// Returns whether the current user holds the given permission on the resolved item.
		/// Because throwIfError is false, a denial gives false instead of an exception.
		/// </summary>
		public virtual bool CheckPermission(string repositoryName,
			BusinessObjectCategory category,
			ItemPermission requiredPermision,
			string itemId,
			string revisionId)
		{
			var itemID = SystemManager.ResolveItemID(category, itemId, revisionId);
			return RequirePermissionForItem(requiredPermision, category, itemID, throwIfError: false);
		}

		/// <summary>
		/// Runs CheckPermission as the given user. It passes a null item ID and the revision ID as
		/// text, so the item is resolved from the revision alone.
		/// </summary>
		public virtual bool CheckPermissionForUser(string repositoryName,
			EnterpriseUser user,
			BusinessObjectCategory category,
			ItemPermission requiredPermision,
			int revisionId)
		{
			using (ExplorerContext.Current.Impersonate(user))
			{
				return CheckPermission(repositoryName, category, requiredPermision, null, revisionId.ToString());
			}
		}

		/// <summary>
		/// Checks a global permission on the current ExplorerContext, not one tied to an item.
		/// </summary>
		public virtual bool CheckGlobalPermission(string repositoryName, ItemPermission requiredPermision)
		{
			return ExplorerContext.Current.HasGlobalPermission(requiredPermision);
		}

		/// <summary>
		/// Writes an audit record for one item. The item is loaded per category to fill the object
		/// ID, name, path and revision. If the item is not found, the method returns without
		/// writing. The object ID falls back to the numeric item ID when the VersionSeries property
		/// is empty. Only documents get a path, and projects get no revision. The repository name
		/// comes from Context.Repository.
		/// </summary>
		public virtual void Audit(string repositoryName, BusinessObjectCategory category, string rawitemID, string revisionID, AuditActionType actionType)
		{
			int itemId = SystemManager.ResolveItemID(category, rawitemID, revisionID);
			string context = String.Empty;
			string action = String.Empty;
			string arg1 = String.Empty;
			string arg2 = String.Empty;
			string arg3 = String.Empty;
			string objectId = String.Empty;
			string objectName = String.Empty;
			string objectPath = String.Empty;
			string objectRevision = String.Empty;

			if (category == BusinessObjectCategory.Document)
			{
				var propList = new List<string> { SystemProperty.VersionSeries.ToString(), SystemProperty.Revision.ToString() };
				// Loads only the VersionSeries and Revision properties, which are all the record
				// needs besides the name.
				var document = DocumentManager.GetDocument(null, itemId, revisionID, propList);
				if (document == null) return;

				arg1 = string.Empty;
				arg2 = string.Empty;
				arg3 = string.Empty;
				objectId = document.GetPropertyValueString(SystemProperty.VersionSeries);
				if (string.IsNullOrEmpty(objectId)) objectId = itemId.ToString();
				objectName = document.Name;
				// Documents are the only category whose audit record carries a path; tags and
				// projects leave it empty.
				objectPath = DocumentManager.GetFullDocumentPath(document);
				objectRevision = document.GetPropertyValueString(SystemProperty.Revision);
			}
			if (category == BusinessObjectCategory.ObjectTag)
			{
				var propList = new List<string> { SystemProperty.VersionSeries.ToString(), SystemProperty.Revision.ToString() };
				var objectTag = ObjectTagManager.GetObjectTag(null, itemId.ToString(), revisionID, propList);
				if (objectTag == null) return;

				arg1 = string.Empty;
				arg2 = string.Empty;
				arg3 = string.Empty;
				objectId = objectTag.GetPropertyValueString(SystemProperty.VersionSeries);
				if (string.IsNullOrEmpty(objectId)) objectId = itemId.ToString();
				objectName = objectTag.Name;
				objectPath = string.Empty;
				objectRevision = objectTag.GetPropertyValueString(SystemProperty.Revision);
			}

			if (category == BusinessObjectCategory.Project)
			{
				var propList = new List<string> { SystemProperty.VersionSeries.ToString() };
				var project = AreaManager.GetProject(null, itemId, propList);
				if (project == null) return;

				arg1 = string.Empty;
				arg2 = string.Empty;
				arg3 = string.Empty;
				objectId = project.GetPropertyValueString(SystemProperty.VersionSeries);
				if (string.IsNullOrEmpty(objectId)) objectId = itemId.ToString();
				objectName = project.Name;
				objectPath = string.Empty;
			}

			// The action date is UTC. Context and Action stay empty for item audits.
			var logRec = new AuditRecord(
				actionType,
				Context.Repository.Name,
				Context.User,
				arg1,
				arg2,
				arg3)
			{
				Action = action,
				ActionDate = DateTime.UtcNow,
				Context = context,
				ObjectID = objectId,
				ObjectName = objectName,
				ObjectPath = objectPath,
				ObjectRevision = objectRevision
			};
			SystemManager.Audit(logRec);
		}

		/// <summary>
		/// Records a content check-out for a document: a PDF rendition maps to CheckOutPDF, and any
		/// other content type maps to CheckOutNatively. When forViewing is true, the enum value is
		/// reduced by 2, so the result depends on how AuditActionType is numbered.
		/// </summary>
		private void AuditContentAccess(string repositoryName, Document document, ContentType cType, bool forViewing)
		{
			if (document != null)
			{
				var actionType = cType == ContentType.RenditionPDF ? AuditActionType.CheckOutPDF : AuditActionType.CheckOutNatively;
				if (forViewing) actionType -= 2;
				Audit(repositoryName, BusinessObjectCategory.Document, document.ID, document.RevisionID, actionType);
			}
		}

		/// <summary>
		/// Writes a free-form audit record for the calling user with up to three text arguments.
		/// Unlike the item audit, it uses the repositoryName argument directly and loads nothing.
		/// </summary>
		public virtual void Audit(string repositoryName, AuditActionType actionType, string actionArg1 = null, string actionArg2 = null, string actionArg3 = null)
		{
			var logRec = new AuditRecord(
				actionType,
				repositoryName,
				Context.User,
				actionArg1,
				actionArg2,
				actionArg3)
			{
				ActionDate = DateTime.UtcNow
			};
			SystemManager.Audit(logRec);
		}

		public virtual List<PageSchemaBase> GetPropertyPageDefinitions(string repositoryName, BusinessObjectCategory category, string id, string typeName)
		{
			return new List<PageSchemaBase>();
		}
	}
}
