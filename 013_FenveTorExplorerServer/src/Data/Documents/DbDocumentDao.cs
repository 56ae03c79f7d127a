/*
 * Stores and queries documents, their revisions, properties, references and folders in a
 * relational database through parameterized SQL text assembled with Util, while each concrete
 * subclass supplies the abstract Core hooks for table-specific work. A search runs in two steps:
 * QueryForRevisionIDs builds and runs a paged query that returns only revision IDs, then
 * QDocumentCollectionFromRevisionIDs loads the requested columns for those IDs, turns each row
 * into a Document with ExtractDocument and adds keyword collections per document. Property
 * definitions come from the configuration DAO on each call rather than being held here. Deletes
 * remove dependent rows before the owning Document or DocumentRevision row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Content;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Logging;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.Supports;
using FenveTor.ExplorerServer.Properties;



namespace FenveTor.ExplorerServer.Data.Documents
{
	/// <summary>
	/// Base class for Repository Dao
	/// </summary>
	public abstract class DbDocumentDao : RelationalBaseDao, IDocumentDao
    {
        /// <summary>
        /// Source of the property definitions, reference types and document types that validation,
        /// projection and row extraction depend on; set once by the constructor and exposed through
        /// ConfigurationDao.
        /// </summary>
        IApplicationConfigurationDao _configDao;
        /// <summary>
        /// Content store used here only to map a content item ID to its revision ID; exposed to
        /// subclasses through ContentDao.
        /// </summary>
        IContentDao _contentDao;

        #region abstract members
        /// <summary>
        /// Hooks each concrete subclass implements. The public methods below call them at fixed
        /// points: CreateDocument resolves the number with GetDocumentNumberCore before
        /// CreateDocumentCore, and UpdatePropertyFTI calls SynchronizeDocPropertyCacheRecordCore
        /// before UpdatePropertyFTIRecordCore.
        /// </summary>
        protected abstract Collection<Property> GetMultiValuedDocumentProperties(string documentID, string revisionID, DbPropertyDefinitionCollection multiValuedPropertyDefs);
        protected abstract DbPropertyDefinitionCollection ExtractMemoProperties(DbPropertyDefinitionCollection propDefs);
        protected abstract DbPropertyDefinitionCollection ExtractNotMemoProperties(DbPropertyDefinitionCollection propDefs);
        /// <summary>
        /// Used by GetDistinctPropertyValues only for KeywordCollection properties; single-valued
        /// properties go through the shared Util loader instead.
        /// </summary>
        protected abstract PropertyValueCollection LoadDistinctPropertyValuesForMultiValuedProperty(Expression filter, DbPropertyDefinition propertyDefinition, int pageIndex, int pageSize, bool calculateRowCount, DbPropertyDefinitionCollection propertyDefinitions);
        protected abstract string GetParentFolderIDCore(string folderID);
        protected abstract string GetFolderPathCore(string folderID);
        protected abstract SortDefinition GetDefaultSortDefinition();
        protected abstract SortDefinition GetDefaultFolderSortDefinition();
        protected abstract string GetFolderTableOrViewName();
        /// <summary>
        /// documentRootID is the value GetDocumentNumberCore returned for the caller's document
        /// number, not the number text itself.
        /// </summary>
        protected abstract string CreateDocumentCore(int areaID, string sourceID, string globalDocumentID, string folderID, int documentRootID, bool autoDelete);
        protected abstract string CreateDocumentRevisionCore(string documentID, string globalRevisionID, string documentName, int fileSize, int docTypeID, int createdByUserID, DateTime startDate, DateTime? endDate, int modifiedByUserID, DateTime modificationDate, Collection<Property> properties, string revisionNumber, bool isLatestRevision, DocumentWorkflowState revState, DbPropertyDefinitionCollection docPropertyDefinitions);
        /// <summary>
        /// InsertMultiValueProperty calls this first and then UpdateKeywordValuesCore only when
        /// cleaned values remain.
        /// </summary>
        protected abstract void DeleteAllKeyWordValuesCore(string revisionID, DbPropertyDefinition propDef);
        protected abstract void UpdateKeywordValuesCore(string revisionID, DbPropertyDefinition propDef, List<string> kwords);
        protected abstract void UpdateDocumentCore(int areaID, string documentID, string folderID, int documentRootID, bool autoDelete);
        protected abstract int GetDocumentNumberCore(string value);
        /// <summary>
        /// Receives either a document ID with an empty revision ID, after a revision is created, or
        /// an empty document ID with a revision ID, after a revision is updated.
        /// </summary>
        protected abstract void UpdateCalculatedColumnsCore(string documentID, string revisionID);
        protected abstract void UpdateDocumentRevisionCore(string documentRevisionID, string documentName, int docTypeID, string revisionNumber, bool isLatestRevision, DocumentWorkflowState revState, DateTime modificationDate, int modifiedByUserID, Collection<Property> properties, DbPropertyDefinitionCollection docPropertyDefinitions);
        protected abstract int CreateNewFolderCore(int areaID, int parentFolderID, string name, string globalID, int userID);
        protected abstract void UpdateFolderCore(int folderID, int parentFolderID, string name, string globalID);
        protected abstract string GetFullTextSearchColumnName();
        protected abstract string GetPropertyCacheFullTextSearchColumnName();
        protected abstract void DeleteAllRelationsForDocumentRevisionCore(string revisionID);
        protected abstract void DeleteAllRelationsForObjectTagRevisionCore(string revisionID);
        protected abstract void PurgeDocTagRevisionRelationsCore(string revisionID);
        protected abstract void PurgeDocumentRevisionReferencesCore(string revisionID);
        /// <summary>
        /// Return SQL text that ClearEmptyContentData and ClearEmptyFullTextIndex run without
        /// parameters.
        /// </summary>
        protected abstract string ClearEmptyContentDataCommand(ContentDataType type);
        protected abstract string ClearEmptyContentIndexCommand();
        /// <summary>
        /// Returns the ID of the property cache record that UpdatePropertyFTIRecordCore then fills.
        /// </summary>
        protected abstract string SynchronizeDocPropertyCacheRecordCore(string DocumentID);
        protected abstract void UpdatePropertyFTIRecordCore(string cacheID, List<DbPropertyDefinition> properties);
        protected abstract string FindProjectCopyID(string documentID, int projectID);
        protected abstract List<int> GetMasterIDsCore(string documentID);
        #endregion

        #region ctor
        /// <summary>
        /// Hands the shared data-access services to the base class and keeps the configuration and
        /// content DAOs for this class's own queries.
        /// </summary>
        protected DbDocumentDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider, DbUtil dbUtil,
            DbValidator validator, IApplicationConfigurationDao configDao, IContentDao contentDao)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {
            _configDao = configDao;
            _contentDao = contentDao;
        }

        protected IContentDao ContentDao
        {
            get { return _contentDao; }
        }

        /// <summary>Set while a project and its documents are being deleted together.</summary>
        public bool flagfordeletedoc { get; set; }
        #endregion ctor

        #region IDocumentDao Members


        /// <summary>
        /// Lists the project copies of the document that owns the given revision. The revision is
        /// loaded only to get its document ID, the AreaDocumentRelation rows with that ID as
        /// MasterID give the project copy IDs, and the search then restricts Id to those IDs,
        /// current revisions only. For example, copies 12 and 15 plus a caller filter become Id IN
        /// (12,15) AND filter.
        /// </summary>
        public DocumentCollection GetProjectCopies(string revisionID, Expression filter, List<string> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount)
        {
            // get the proto-type property defs.
            var proroTypePropDefs = ConfigurationDao.GetDocumentPropertyDefinitions();
            // Rejects requested property names that have no definition before any query runs.
            Validator.ValidatePropertyNames(proroTypePropDefs, requestedPropertyNames);

            //find the master copy
            Document documentObject = GetDocumentRevision(string.Empty, revisionID, null, new List<string>());
            // Read straight from the relation table through a reader; the list is empty, not null,
            // when the document has no project copy.
            List<int> projectCopyIDCollection = GetProjectCopyIDCollectionForInnerQuery(documentObject);

            //early out: if no project copies exist - the prefiltering for full text search
            //does not deal with this condition well - so intercept it here
            if (projectCopyIDCollection != null && projectCopyIDCollection.Count == 0)
            {
                // ActualRowCount is set to 0 so paging callers see an empty result with a known
                // total.
                DocumentCollection documents = new DocumentCollection();
                documents.ActualRowCount = 0;
                return documents;
            }

            // Id is the document Id property, so the constant list holds document IDs, matching
            // the ProjectCopyID values read above.
            Expression projectCopiesFilter = Expression.ContainsIn(Expression.Parameter(DtoProperty.Id), new ConstantCollectionExpression(projectCopyIDCollection));
            //if an actual filter was passed in - we need to combine the project copies filter and the filter        
            if (filter != null)
            {
                projectCopiesFilter = Expression.And(projectCopiesFilter, filter);
            }
            // No full-text key is passed; true limits the results to current revisions.
            return SearchForDocumentsByFilter(projectCopiesFilter, null, true, requestedPropertyNames, sortDefinition, pageIndex, pageSize, calculateRowCount);
        }

		/// <summary>
		/// Finds the master of a project copy: the given revision yields the copy's document ID,
		/// AreaDocumentRelation maps that ID to its MasterID, and the master's current revision is
		/// loaded with the caller's filter and property names.
		/// </summary>
		public Document GetMasterCopy(string revisionID, Expression filter, List<string> requestedPropertyNames)
		{
			// get the proto-type property defs.
			var proroTypePropDefs = ConfigurationDao.GetDocumentPropertyDefinitions();
			Validator.ValidatePropertyNames(proroTypePropDefs, requestedPropertyNames);
			Document documentObject = GetDocumentRevision(string.Empty, revisionID, null, new List<string>());

            // When no relation row exists, ExecuteScalar yields null and Convert.ToInt32 turns it
            // into 0.
            int masterCopyID = GetMasterCopyIDForInnerQuery(documentObject);

			// A null revision ID makes GetDocumentRevision look up the master's current revision.
			return GetDocumentRevision(masterCopyID.ToString(), null, filter, requestedPropertyNames);
		}


		protected IApplicationConfigurationDao ConfigurationDao
		{
			get { return _configDao; }
		}


		/// <summary>
		/// Resolves the revision to load: an explicit revision ID wins; otherwise the document's
		/// current revision is used; with neither, or a document with no current revision, the
		/// result is null. int.Parse throws on non-numeric IDs. With a filter, the revision must
		/// also pass that filter, checked by a separate ID query, before its columns are loaded.
		/// </summary>
		public Document GetDocumentRevision(string documentID, string revisionID, Expression filter, List<string> requestedPropertyNames)
		{
			int revID = -1;
			if (string.IsNullOrEmpty(revisionID))
			{
				if (!string.IsNullOrEmpty(documentID))
				{
					revID = GetCurrentRevisionID(int.Parse(documentID));
				}
			}
			else
				revID = int.Parse(revisionID);

			// -1 comes either from the empty-input default or from GetCurrentRevisionID finding no
			// current revision.
			if (revID < 0)
				return null;

			if (filter != null)
			{
				// Pins the caller's filter to this one revision, so the ID query returns it only
				// if it matches; for example, filter Name='A' and revision 42 become Name='A' AND
				// RevisionID=42.
				BinaryExpression combExp = Expression.And(filter, Expression.Equal(Expression.Parameter(DtoProperty.RevisionID), Expression.Constant(revID)));
				int dummyCount = 0;

				// Page index 0, page size -1 and no row count; the out count is discarded and only
				// whether any ID came back matters.
				if (QueryForRevisionIDs(combExp, string.Empty, string.Empty, false, null, 0, -1, false, out dummyCount).Count == 0)
					return null;
			}

			// No filter, or the filter matched: load the revision's columns.
			return GetDocumentRevisionCore(revID.ToString(), requestedPropertyNames);
		}

		/// <summary>
		/// Loads a single revision through the same ID-to-document path as searches, with no sort;
		/// yields null when the ID has no row.
		/// </summary>
		Document GetDocumentRevisionCore(string revisionID, List<string> requestedPropertyNames)
		{

			// The last argument is the ActualRowCount stored on the collection, fixed at 1 here.
			var collection = QDocumentCollectionFromRevisionIDs(new List<int>() { Convert.ToInt32(revisionID) }, requestedPropertyNames, null, 1);
			if (collection.Items.Count == 1) { return collection.Items.First(); }
			else return null;
		}

		//MemoFields
		public void SetMemoProperty(int revisionID, DbPropertyDefinition propDef, string propertyValue)
		{
			// Memo values go to a large text column through Util.SetClob; any other data type is
			// rejected with the property name and type in the message.
			if (propDef.DataType != DataType.Memo)
				throw new InvalidOperationException(String.Format("Unexpected property{0} data type ({1}) (expected Memo).", propDef.Name, propDef.DataType.ToString()));

			// Writes to the owner table and short column of the definition, keyed by the revision
			// ID.
			Util.SetClob(propDef.OwnerTable.TableName, propDef.ShortColumnName, propertyValue, revisionID, true);
		}

		/// <summary>
		/// Delegates to the virtual Core method so subclasses can replace the lookup.
		/// </summary>
		public string GetDocumentIDFromGlobalID(string globalID)
		{
			return GetDocumentIDFromGlobalIDCore(globalID);
		}

		/// <summary>
		/// Gets the object tag ID from global ID.
		/// </summary>
		/// <param name="globalID">The global ID.</param>
		/// <returns></returns>
		protected virtual string GetDocumentIDFromGlobalIDCore(string globalID)
		{
			// The global ID is upper-cased here and UPPER is applied to the column, so the match
			// ignores case; for example, 'ab-1' finds a row stored as 'AB-1'.
			DbParameterCollection parameters = CreateDbParameters();
			parameters.AddWithValue("p1", globalID.ToUpper());
			string commandText = "SELECT ID FROM ImportDocument WHERE UPPER(GlobalID) = " + Util.Var("p1");
			object scalarObj = this.ExecuteScalar(CommandType.Text, commandText, parameters);
			// Returns the ID as text, or null when no row matches.
			if (scalarObj != null)
				return scalarObj.ToString();
			else
				return null;
		}

		/// <summary>
		/// Attempts to find the object tag ID from the global ID, returning a value to indicate success.
		/// </summary>
		/// <param name="globalID"></param>
		/// <param name="documentID"></param>
		/// <returns></returns>
		public bool TryFindDocumentIDFromGlobalID(string globalID, out int documentID, bool mustHaveRevision)
		{
			return TryFindDocumentIDFromGlobalIDCore(globalID, out documentID, mustHaveRevision);
		}

		/// <summary>
		/// Sets the global ID of the specified item.
		/// </summary>
		/// <param name="itemID">The item ID.</param>
		/// <param name="newGlobalID">The new global ID.</param>
		public void SetGlobalID(string itemID, string newGlobalID)
		{
			// Stores the new global ID as given, without upper-casing; lookups still match it
			// because they compare upper-case forms of both sides.
			DbParameterCollection parameters = CreateDbParameters();

			IDbDataParameter itemIdParam = parameters.AddWithValue("itemid", itemID);
			IDbDataParameter itemXrefParam = parameters.AddWithValue("newgid", newGlobalID);

			// Placeholders take the parameter names the collection generated, so the SQL and the
			// parameters stay in step.
			string setCommandText = string.Format("UPDATE ImportDocument SET GlobalID={0} WHERE ID={1}", itemXrefParam.ParameterName, itemIdParam.ParameterName);
			this.ExecuteNonQuery(CommandType.Text, setCommandText, parameters);
		}

		/// <summary>
		/// Gets the object tag revision ID from global ID.
		/// </summary>
		/// <param name="globalID"></param>
		/// <returns></returns>
		public string GetDocumentRevisionIDFromGlobalID(string globalID)
		{
			return GetDocumentRevisionIDFromGlobalIDCore(globalID);
		}
		
		public string GetRevisionGlobalIDFromID(string ID)
		{
			return GetRevisionGlobalIDFromIDCore(ID);
		}

		/// <summary>
		/// Core implementation for downstream classes to act on.
		/// </summary>
		/// <param name="globalID">The global ID.</param>
		/// <returns></returns>
		protected virtual bool TryFindDocumentIDFromGlobalIDCore(string globalID, out int documentID, bool mustHaveRevision)
		{
			// Same case-insensitive comparison as GetDocumentIDFromGlobalIDCore, against
			// ImportDocument.
			DbParameterCollection parameters = CreateDbParameters();
			parameters.AddWithValue("p1", globalID.ToUpper());
			string commandText = "SELECT ID FROM ImportDocument WHERE UPPER(GlobalID) = " + Util.Var("p1");
			// With mustHaveRevision, a document row that has no DocumentRevision yet is treated as
			// not found.
			if (mustHaveRevision)
				commandText += " AND EXISTS(SELECT * FROM DocumentRevision WHERE DocumentID=ImportDocument.ID)"; //only return the ID if the object has a revision

			object scalarObj = this.ExecuteScalar(CommandType.Text, commandText, parameters);
			// documentID is -1 whenever the lookup fails.
			documentID = -1;
			if (scalarObj != null)
			{
				// The scalar is converted to int only when a row was found; documentID keeps -1
				// otherwise.
				documentID = Convert.ToInt32(scalarObj);
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Core implementation for downstream classes to act on.
		/// </summary>
		/// <param name="globalID">The global ID.</param>
		/// <returns></returns>
		protected virtual string GetDocumentRevisionIDFromGlobalIDCore(string globalID)
		{
			// Same case-insensitive lookup as for documents, against ImportDocumentRevision,
			// returning the revision ID as text or null.
			DbParameterCollection parameters = CreateDbParameters();
			parameters.AddWithValue("p1", globalID.ToUpper());
			string commandText = "SELECT ID FROM ImportDocumentRevision WHERE UPPER(GlobalID) = " + Util.Var("p1");
			object scalarObj = this.ExecuteScalar(CommandType.Text, commandText, parameters);
			if (scalarObj != null)
				return scalarObj.ToString();
			else
				return null;
		}

		/// <summary>
		/// Core implementation for downstream classes to act on.
		/// </summary>
		/// <param name="ID">The revision ID.</param>
		/// <returns></returns>
		protected virtual string GetRevisionGlobalIDFromIDCore(string ID)
		{
			// The reverse lookup: revision ID to its stored global ID, compared without case
			// folding; null when no row exists.
			DbParameterCollection parameters = CreateDbParameters();
			parameters.AddWithValue("p1", ID);
			string commandText = "SELECT GlobalID FROM ImportDocumentRevision WHERE ID=" + Util.Var("p1");
			object scalarObj = this.ExecuteScalar(CommandType.Text, commandText, parameters);
			if (scalarObj != null)
				return scalarObj.ToString();
			else
				return null;
		}





		/// <summary>
		/// Creates the document row and returns its ID as text; the document number is first turned
		/// into a root ID by the subclass.
		/// </summary>
		public string CreateDocument(int areaID, 
			string sourceID,
			string globalDocumentID, 
			string folderID,
			string documentNumber, 
			bool autoDelete)
		{
			// The document number is resolved to a root ID before the document row is created or updated.
			int documentRootID = GetDocumentNumberCore(documentNumber);
			// areaID, sourceID, globalDocumentID, folderID and autoDelete pass through to the
			// subclass unchanged.
			string onlyID = CreateDocumentCore(areaID, sourceID, globalDocumentID, folderID, documentRootID, autoDelete);

			return onlyID;
		}

		/// <summary>
		/// Creates a revision and then refreshes calculated columns for the document, identified by
		/// documentID with an empty revision ID. Returns the new revision ID produced by the
		/// subclass.
		/// </summary>
		public string CreateDocumentRevision(
			string documentID, 
			string globalRevisionID, 
			string tagName, 
			int fileSize,
			int tagTypeID, 
			int createdByUserID, 
			DateTime startDate,
			DateTime? endDate, 
			int modifiedByUserID,
			DateTime modificationDate,
			Collection<Property> properties, 
			string revisionNumber,
			bool isLatestRevision, DocumentWorkflowState revState, 
			DbPropertyDefinitionCollection propertyDefinitions)
		{
			string onlyID = CreateDocumentRevisionCore(documentID, globalRevisionID, tagName, fileSize, tagTypeID, createdByUserID,
								startDate, endDate, modifiedByUserID, modificationDate, properties, 
								revisionNumber, isLatestRevision, revState, propertyDefinitions);
			// Called only after CreateDocumentRevisionCore returns, keyed by document ID with an
			// empty revision ID.
			UpdateCalculatedColumnsCore(documentID, string.Empty);

			return onlyID;	//created revision ID 
		}

		/// <summary>
		/// Like CreateDocument, converts the document number to its root code before the subclass
		/// writes the row.
		/// </summary>
		public void UpdateDocument(int areaID, string documentID, string folderID, string documentNumber, bool autoDelete)
		{
			int documentNumberCode = GetDocumentNumberCore(documentNumber);
			UpdateDocumentCore(areaID, documentID, folderID, documentNumberCode, autoDelete);
		}

        public void UpdateDocumentWorkflow(int documentId, string stateText, List<string> toDoPersons, string toDoAction, string workflowState, int lockedInProjectID, string workflowLog, bool hasRevisionUnderChange)
		{

			string allToDoPersons = string.Empty;
			if (toDoPersons != null)
				allToDoPersons = string.Join(",", toDoPersons.ToArray());

            UpdateDocumentWorkflowCore(documentId, stateText, allToDoPersons, toDoAction, workflowState, null, workflowLog, hasRevisionUnderChange);

			//set the lock area - since no workflow state exists for project copy check in and out
			SetDocumentLockForArea(documentId, lockedInProjectID);
		}

		/// <summary>
		/// A lockAreaID of 0 or less clears LockAreaID to NULL; a positive ID sets it. For example,
		/// 7 locks the document to area 7 and -1 unlocks it.
		/// </summary>
		public void SetDocumentLockForArea(int documentId, int lockAreaID)
		{
			DbParameterCollection parameters = CreateDbParameters();
			IDbDataParameter lockAreaParam = parameters.AddWithValue(Util.Var("lockArea"), (lockAreaID > 0) ? (object)lockAreaID : DBNull.Value);
			IDbDataParameter documentParam = parameters.AddWithValue(Util.Var("doc"), documentId);
			string commandText = string.Format("UPDATE Document SET LockAreaID={0} WHERE ID={1}", lockAreaParam.ParameterName, documentParam.ParameterName);
			this.ExecuteNonQuery(CommandType.Text, commandText, parameters);
		}

		/// <summary>
		/// Core implementation for children to implement.  Updates a single object tag's workflow settings.
		/// </summary>
		/// <param name="documentId">The identifier that refers to th document.  This id is already unique across
		/// all documents regardless of revision.  
		/// </param>
		/// <param name="stateText">The name of the current logical state that is being persisted into the data store.
		/// State names are programmer-defined, and consist of textual descriptions of the current state of the workflow
		/// instance.  Thid could be something as simple as Under Change, Under Review, Released, or complex like Under Change|Route|Vote 3
		/// This text is used to drive the procedures in the workflow action list.  State transition actions can use this value
		/// to select specific actions to take place based on the defined meaning of the state name.  In example given above, complex
		/// state names can be used to control the sophisticated action implementation.
		/// </param>
		/// <param name="toDoPersons">Specified users of ECM that should perform an action on behalf of the workflow.
		/// This list of people are expected to trigger a state change on the workflow, for the given current workflow state.
		/// This value is typically obtained by an action that was performed upon entering the state.
		/// </param>
		/// <param name="toDoAction">Specified action that the users specified in the ToDo persons list are expected to
		/// carry out. This action does not represent a state transition, but instead is an element of information that can be
		/// used by role based workflows to determine the actions that are expected of the specified todo persons during the current state
		/// of the workflow. This is set during the action that takes place when the state is enterred, and role-based authors can
		/// use this element to filter documents during the <see cref="DmsWorkflow.GetMyWork"/> method call.  
		/// Role-based workflow hosts (example: Explorer, External Doc Server(client)) can utilize this method to obtain
		/// documents awaiting action, an then use the todo action to filter the documents for display to the user
		/// </param>
		/// <param name="stateChanged"></param>
		/// <param name="workflowLog"></param>
		protected void UpdateDocumentWorkflowCore(int documentId, string stateText, string toDoPersons, string toDoAction, string workflowState,
																					DateTime? stateChanged, string workflowLog, bool hasRevisionUnderChange)
		{
			// Builds one UPDATE of the Document row and then writes the workflow log separately
			// through Util.SetClob, so the log reaches its large text column after the other
			// fields.
			DbParameterCollection parameters = CreateDbParameters();

			IDbDataParameter tagIdParam = parameters.AddWithValue(Util.Var("pdoc"), documentId);
			IDbDataParameter stateParam = parameters.AddWithValue(Util.Var("state"), stateText);
			IDbDataParameter personsParam = parameters.AddWithValue(Util.Var("tdp"), toDoPersons);
			IDbDataParameter actionParam = parameters.AddWithValue(Util.Var("tda"), toDoAction);
            IDbDataParameter underchangeParam = parameters.AddWithValue(Util.Var("underc"), hasRevisionUnderChange);
			// A null workflowState is sent as DBNull, writing NULL to the column.
			IDbDataParameter wfStateParam = parameters.AddWithValue(Util.Var("wfstate"), (object)workflowState ?? DBNull.Value);

			// A missing stateChanged is sent as DBNull, clearing the column.
			IDbDataParameter changedParam = null;
			if (stateChanged.HasValue)
				changedParam = parameters.AddWithValue(Util.Var("changed"), stateChanged.Value);
			else
				changedParam = parameters.AddWithValue(Util.Var("changed"), DBNull.Value);

            // {0} is the document ID and is used only in the WHERE clause; {1} to {6} follow the
            // SET order.
            string commandText = string.Format("UPDATE Document SET StateText={1},ToDoPerson={2},ToDoAction={3},StateChanged={4},HasRevisionUnderChange={5},WorkflowState={6} WHERE ID={0}", tagIdParam.ParameterName, stateParam.ParameterName, personsParam.ParameterName, actionParam.ParameterName, changedParam.ParameterName, underchangeParam.ParameterName, wfStateParam.ParameterName);
			this.ExecuteNonQuery(CommandType.Text, commandText, parameters);

			// documentId keys the Document row for the log write.
			Util.SetClob("Document", "WFLog", workflowLog, documentId, false);
		}

		/// <summary>
		/// Rejects system properties before any write, updates the revision through the subclass,
		/// then refreshes calculated columns keyed by the revision ID with an empty document ID.
		/// </summary>
		public void UpdateDocumentRevision(
			string revisionID, 
			string name, 
			int typeID, 
			string revisionNumber, 
			bool isLatestRevision,
			DocumentWorkflowState revState, 
			DateTime modificationDate, 
			int modifiedByUserID, 
			Collection<Property> properties,
			DbPropertyDefinitionCollection propertyDefinitions)
		{
			if (DbUtil.HasSystemProperty(properties))
				throw new ArgumentException(Properties.ExplorerServer.ERR_UpdateSystemProperty);

			UpdateDocumentRevisionCore(revisionID, name, typeID, revisionNumber, isLatestRevision, revState, modificationDate, modifiedByUserID, properties, propertyDefinitions);
			UpdateCalculatedColumnsCore(string.Empty, revisionID);
		}

		/// <summary>
		/// KeywordCollection properties use the subclass's multi-valued loader with the matching
		/// stored definition; all other types use the shared single-valued loader over the
		/// DocumentRevision table.
		/// </summary>
		public PropertyValueCollection GetDistinctPropertyValues(Expression filter, PropertyDefinition property, bool globalPermission, SortOrder sortOrder, int pageIndex, int pageSize, bool calculateRowCount)
		{
			DbPropertyDefinitionCollection propertyDefinitions = ConfigurationDao.GetDocumentPropertyDefinitions();

			if (property.DataType == FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.KeywordCollection)
			{
				//  get the property definition consitent with the passed in file property
				DbPropertyDefinition propDef = propertyDefinitions.GetPropertyDefinition(property.Name);
				return LoadDistinctPropertyValuesForMultiValuedProperty(filter, propDef, pageIndex, pageSize, calculateRowCount, propertyDefinitions);
			}

			else
			{
				SetCommandTimeout(0);
				return Util.LoadDistinctPropertyValuesForSingleValuedProperty(this, BusinessObjectCategory.Document, Util.Tables.DocumentRevision, filter, property, globalPermission, sortOrder, pageIndex, pageSize, calculateRowCount, propertyDefinitions);
			}
		}
		/// <summary>
		/// Returns -1 when no revision has that ID.
		/// </summary>
		public int GetDocumentIDFromRevisionID(int revisionID)
		{
			DbParameterCollection parameters = CreateDbParameters();
			IDbDataParameter revisionParam = parameters.AddWithValue(Util.Var("rev"), revisionID);
			string commandText = string.Format("SELECT DOCUMENTID FROM DOCUMENTREVISION WHERE ID={0}", revisionParam.ParameterName);
			object revObj = ExecuteScalar(CommandType.Text, commandText, parameters);
			if (revObj == null)
				return -1;
			return Convert.ToInt32(revObj);
		}

		/// <summary>
		/// Picks the revision flagged IsLatestRevision=1 and returns -1 when the document has none.
		/// If several rows carried the flag, ExecuteScalar would return the first one it reads.
		/// </summary>
		public int GetCurrentRevisionID(int documentID)
		{
			DbParameterCollection parameters = CreateDbParameters();
			IDbDataParameter documentParam = parameters.AddWithValue(Util.Var("doc"), documentID);
			string commandText = string.Format("SELECT ID FROM DOCUMENTREVISION WHERE DOCUMENTID={0} AND IsLatestRevision=1", documentParam.ParameterName);
			object revObj = ExecuteScalar(CommandType.Text, commandText, parameters);
			if (revObj == null)
				return -1;
			return Convert.ToInt32(revObj);
		}

		#endregion

		#region Search Result Document Methods
		/// <summary>
		/// Checks the sort and filter against the definitions and rewrites propertyNames in place
		/// to the resolved result column names, so the caller's list afterwards holds the names the
		/// projection will use.
		/// </summary>
		protected virtual void ValidateArguments(DbPropertyDefinitionCollection propertyDefinitions, Expression filter, List<string> propertyNames, SortDefinition sortDefinition)
        {
            Validator.ValidateSortDefinition(propertyDefinitions, sortDefinition);
            DbPropertyDefinitionCollection resultColumns = Validator.GetResultColumnsFromNames(Util, propertyDefinitions, propertyNames);
			//changing the passed in propertyName list was causing the eDocs exe client to crash
			//-to avoid this the requestedProperty list is now built here instead
			//the client code needs correction - but this was the back-end solution
			propertyNames.Clear();
			foreach (DbPropertyDefinition resultColumn in resultColumns)
				propertyNames.Add(resultColumn.Name);

            if (filter != null)
                Validator.ValidateFilter(propertyDefinitions, filter);
        }

        //prerequisites: 
        // 1) all propertyNames correspond to valid property definitions according 
        //      to requestedProperyDefinitions;
        // 2) reader created by executing statement passed in by QCommmand2;
        // 3) reader should include all dto columns
        protected Document ExtractDocument(IDataReader reader, 
			List<string> propertyNames, 
			DbPropertyDefinitionCollection propertyDefinitions,
			DbDocumentTypeIDKeyedCollection tagTypes)
		{

			// The DTO fields are read by ordinal through Util.GetSystemPropertyOrdinal, so the
			// reader must contain every DTO column whether or not it was requested. ParentFolderID
			// and CreationDate are not read from the row and get fixed values.
			var tag = new Document();

			//optimization - position of the dto property could be determined first
			//and we could read only those values from the reader
			tag.RepositoryName = Util.RepositoryName;
			tag.ID = Util.GetIDAsString(reader, Util.GetSystemPropertyOrdinal(propertyDefinitions, DtoProperty.Id, reader));
			tag.AreaID = Util.GetIDAsString(reader, Util.GetSystemPropertyOrdinal(propertyDefinitions, DtoProperty.AreaID, reader)); ;
			tag.ParentFolderID = string.Empty;
			tag.Name = Util.GetString(reader, Util.GetSystemPropertyOrdinal(propertyDefinitions, DtoProperty.Name, reader), "");
			tag.IsLatestRevision = Util.GetBoolean(reader, Util.GetSystemPropertyOrdinal(propertyDefinitions, DtoProperty.IsLatestRev, reader));
			tag.RevisionID = Util.GetIDAsString(reader, Util.GetSystemPropertyOrdinal(propertyDefinitions, DtoProperty.RevisionID, reader));
			tag.CreationDate = DateTime.MinValue;

			// Only non-DTO names add entries to Properties; each becomes one Property read by
			// Util.GetPropertyValue from its definition.
			foreach (string propName in propertyNames)
			{
				DbPropertyDefinition propDef = propertyDefinitions.GetPropertyDefinition(propName);
				if (DbUtil.IsDtoProperty(propDef))
					continue; //dto properties has already been extracted 

				Property prop = Util.GetPropertyValue(reader, propDef);
				tag.Properties.Add(prop);
			}
			return tag;
		}


        /// <summary>
        /// Deletes a document together with all its revisions and document-level rows.
        /// </summary>
        public void PurgeDocument(string documentID)
        {
            PurgeDocumentCore(documentID);
        }

        /// <summary>
        /// Reads every revision ID of the document, purges each revision with its references and
        /// relations, then deletes the document-level rows once: import record, comments,
        /// processing list relations, area relations in either role, and last the Document row.
        /// </summary>
        protected void PurgeDocumentCore(string documentID)
        {
            DbParameterCollection dbParameters = CreateDbParameters();
            dbParameters.AddWithValue("p0", documentID);
            string commandText = string.Format("SELECT ID FROM DocumentRevision WHERE DocumentID={0}", Util.Var("p0"));
            IList<int> revIDs = QueryWithRowMapperDelegate<int>(
CommandType.Text,
commandText,
delegate(IDataReader dataReader, int rowNum)
{
    return dataReader.GetInt32(0);
},
dbParameters);

            // The loop body is only the PurgeDocumentRevision call; the braced block after it runs
            // once, after all revisions are gone.
            foreach (int revID in revIDs)
                PurgeDocumentRevision(documentID, revID.ToString());
            {
                // One parameter collection serves all five deletes, since each uses the same p0
                // document ID.
                DbParameterCollection parameters2 = CreateDbParameters();
                parameters2.AddWithValue("p0", documentID);
                this.ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM ImportDocument WHERE ID={0}", Util.Var("p0")), parameters2);
                this.ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM DocumentComment WHERE ItemID={0}", Util.Var("p0")), parameters2);
                this.ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM {1} WHERE DocumentID={0}", Util.Var("p0"), Util.Tables.DocumentProcessingListRelation.UnderlyingName), parameters2);
                // Removes relations where the document is either the master or the project copy.
                this.ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM AreaDocumentRelation WHERE MasterID={0} OR ProjectCopyID={0}", Util.Var("p0")), parameters2);
                this.ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM Document WHERE ID={0}", Util.Var("p0")), parameters2);
            }
        }

        /// <summary>
        /// Counts documents sharing a root ID; COUNT without GROUP BY returns one row, so the
        /// scalar is present even for zero matches.
        /// </summary>
        protected int GetDocumentsForRootCount(int tagRootID)
        {
            DbParameterCollection dbParameters = CreateDbParameters();            
            IDbDataParameter tagRootIDParam = dbParameters.AddWithValue("p0", tagRootID);
            string commandText = string.Format("SELECT COUNT(ID) FROM Document WHERE DocumentRootID={0}", tagRootIDParam.ParameterName);
            object scalarObj = this.ExecuteScalar(CommandType.Text, commandText, dbParameters);
            return Convert.ToInt32(scalarObj);
        }

        /// <summary>
        /// The first argument is ignored and an empty revision ID throws. Subclass hooks remove
        /// references and tag relations first, then the revision's own rows are deleted.
        /// </summary>
        public void PurgeDocumentRevision(string notUsed, string revID)
        {
            if (string.IsNullOrEmpty(revID))
                throw new ArgumentNullException("revID");

            PurgeDocumentRevisionReferencesCore(revID);
            PurgeDocTagRevisionRelationsCore(revID);

            // Resolves to the protected single-argument overload.
            PurgeDocumentRevision(revID);
        }

       /// <summary>
       /// Deletes every row tied to one revision: comments, rows in each custom document table,
       /// index entries, keyword links, processing list relations, the import record and area
       /// relations where it is the master's original or release revision.
       /// </summary>
       protected void PurgeDocumentRevision(string tagRevID)
        {
            DbParameterCollection dbParameters = CreateDbParameters();            
            IDbDataParameter tagRevIDParam = dbParameters.AddWithValue("TagRevID", tagRevID);
            // Dependent rows are deleted before the DocumentRevision row, which is always deleted
            // last.
            this.ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM DocumentComment WHERE RevisionID = {0}", tagRevIDParam.ParameterName), dbParameters);
            // Custom tables are listed at run time, so the number of deletes grows with the
            // configured tables.
            foreach (string customTable in Util.GetAllCustomTables(BusinessObjectCategory.Document))
                this.ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM {1} WHERE DocumentRevisionID = {0}", tagRevIDParam.ParameterName, customTable), dbParameters);
            this.ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM DocumentRevisionIndex WHERE DocumentRevisionID = {0}", tagRevIDParam.ParameterName), dbParameters);
            this.ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM LnkKeywordDocumentRevision WHERE DocumentRevisionID = {0}", tagRevIDParam.ParameterName), dbParameters);
            this.ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM {1} WHERE DocumentRevisionID = {0}", tagRevIDParam.ParameterName, Util.Tables.DocumentProcessingListRelation.UnderlyingName), dbParameters);
            this.ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM ImportDocumentRevision WHERE ID = {0}", tagRevIDParam.ParameterName), dbParameters);
            this.ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM AreaDocumentRelation WHERE MasterOriginalRevisionID={0} or MasterReleaseRevisionID={0}", tagRevIDParam.ParameterName), dbParameters);
            this.ExecuteNonQuery(CommandType.Text, string.Format("DELETE FROM DocumentRevision WHERE ID = {0}", tagRevIDParam.ParameterName), dbParameters);
        }

        /// <summary>
        /// Looks up each property's definition by name and replaces its keyword values one property
        /// at a time.
        /// </summary>
        protected virtual void InsertMultiValueProperties(string revisionID, Collection<Property> mvprops, 
									DbPropertyDefinitionCollection tagPropertyDefinitions, ILogger log)
		{
			foreach (Property prop in mvprops)
			{
				DbPropertyDefinition propDef = tagPropertyDefinitions.GetPropertyDefinition(prop.Name);
				InsertMultiValueProperty(revisionID, propDef, prop.Value, log);
			}
		}

		/// <summary>
		/// Deletes all stored keywords for the property on this revision, then inserts the cleaned
		/// list only if it is not empty, so a value with no usable keywords leaves the property
		/// with no values.
		/// </summary>
		protected virtual void InsertMultiValueProperty(string revisionID, DbPropertyDefinition propDef,
									object values, ILogger log)
		{
			DeleteAllKeyWordValuesCore(revisionID, propDef);

			// values as IEnumerable is null when the value is not enumerable; the cleaning helper
			// receives that null.
			List<string> kwwords = Util.RemoveDuplicateAndEmptyKeywordValues(values as IEnumerable, log);
			if (kwwords.Count > 0)
				UpdateKeywordValuesCore(revisionID, propDef, kwwords);
		}

		/// <summary>
		/// Lists references of one revision. An absent property list becomes empty and an absent
		/// sort becomes the subclass default. Requested reference types are mapped by name to
		/// stored types; a null list means every type, an empty one means no results.
		/// </summary>
		public DocumentReferenceCollection GetReferencedDocumentRevisions(string objectdocumentID, string revisionID, List<DocumentReferenceType> referenceTypes, ReferenceDirection direction, Expression filter, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount)
		{
			if (propertyNames == null) propertyNames = new List<string>();
			if (sortDefinition == null || sortDefinition.SortItems == null || sortDefinition.SortItems.Count <= 0)
				sortDefinition = GetDefaultSortDefinition();

            // get the proto-type property defs.
            var proroTypePropDefs = _configDao.GetDocumentPropertyDefinitions();
			// May rewrite propertyNames in place, as ValidateArguments does.
			ValidateArguments(proroTypePropDefs, filter, propertyNames, sortDefinition);

			var referenceTypesFilter = _configDao.GetAllDocumentReferenceTypes();
			List<DbDocumentReferenceType> refTypes = null;
			if (referenceTypes != null)
			{
				refTypes = new List<DbDocumentReferenceType>();
				foreach (var reftype in referenceTypes)
					refTypes.Add(referenceTypesFilter.Find(t => t.Name == reftype.Name));
			}

			// Missing IDs become -1; non-empty ones must parse as integers.
			int documentID = string.IsNullOrEmpty(objectdocumentID) ? -1 : int.Parse(objectdocumentID);
			int tagRevisionID = string.IsNullOrEmpty(revisionID) ? -1 : int.Parse(revisionID);

			// Fills the missing side: a document ID gives its current revision, a revision ID
			// gives its document. If either stays unresolved, ArgumentException is thrown. For
			// example, document 5 with no revision ID uses GetCurrentRevisionID(5).
			if (documentID > 0 && tagRevisionID <= 0)
				tagRevisionID = GetCurrentRevisionID(documentID);
			if (documentID <= 0 && tagRevisionID > 0)
				documentID = GetDocumentIDFromRevisionID(tagRevisionID);

			if (documentID <= 0 || tagRevisionID <= 0)
				throw new ArgumentException();

			return GetReferenceTagRevisionsCore(proroTypePropDefs, documentID, tagRevisionID, refTypes, direction, filter, propertyNames, sortDefinition, pageIndex, pageSize, calculateRowCount);
		}

		/// <summary>
		/// Builds the reference SQL with PrepareSqls, optionally wraps it in a ROW_NUMBER page,
		/// maps each row to a DocumentReference, computes the row count, and then loads properties
		/// that cannot come from the joined columns one document at a time.
		/// </summary>
		DocumentReferenceCollection GetReferenceTagRevisionsCore(DbPropertyDefinitionCollection propertyDefinitions, int objectdocumentID, int revisionID, List<DbDocumentReferenceType> referenceTypesFilter, ReferenceDirection direction,
				Expression filter, List<string> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount)
		{
			// Filled by CreateProjectionCommand with requested properties kept out of the plain
			// column list; their values are fetched per document after the main query.
			var projectColumnOnlyProperties = new List<DbPropertyDefinition>();
			var projectKeywordProperties = new List<DbPropertyDefinition>();
            var allReferenceTypes = ConfigurationDao.GetAllDocumentReferenceTypes();
            
			DbDocumentTypeIDKeyedCollection objecttagTypes = ConfigurationDao.GetAllDocumentTypes().ConvertToKeyedCollection();

			// TR is the given revision, joined through DOCUMENTREFERENCE in PrepareSqls. The rows
			// returned are the revisions at the other end of each reference.
			filter = Utils.AppendFilter(Expression.Equal(new DbParameterExpression("TR.ID"), new ConstantExpression(revisionID)), filter);
			// Restricts the referenced revisions to current ones.
			filter = Utils.AppendIsCurrentRevisionFilter(filter);

			DbParameterCollection parameters = CreateDbParameters();
			List<DbPropertyDefinition> utilizedColumnsInSelectStatement = new List<DbPropertyDefinition>();
			// Tables needed by the WHERE clause are found from the filter, including the TR.ID
			// condition just added.
			List<DbPropertyDefinition> utilizedColumnsInWhereClause = Util.GetAllPropertyDefinitionsFromExpression(propertyDefinitions, filter).ToList();
			List<DbPropertyDefinition> utilizedColumnsInOrderClause = new List<DbPropertyDefinition>();
			List<DbTableDefinition> utilizedTables = new List<DbTableDefinition>();

			// The true flag and the two lists let the projection set aside column-only and keyword
			// properties instead of selecting them.
			string selectCommand = Util.CreateProjectionCommand(requestedPropertyNames, propertyDefinitions, utilizedColumnsInSelectStatement, projectColumnOnlyProperties, true, projectKeywordProperties);
		    // ExtractDocument reads exactly these names, which are the columns present in the
		    // SELECT.
		    var columnPropertyNames = utilizedColumnsInSelectStatement.Select(p => p.Name).ToList();
            //select command doesnt need to include table definition, we join everything and specify the column names. 
			string whereClause = Util.CreateWhereCommand(propertyDefinitions, filter, parameters);

			// utilizedColumnsInOrderClause collects the sort columns; the paging branch reuses
			// them.
			string orderByClause = Util.CreateOrderByCommand(sortDefinition, propertyDefinitions, utilizedColumnsInOrderClause);

			string combinedReferenceSql = string.Empty;
			string combinedRowCountSql = string.Empty;

			//restrict output by referencetypes if passed in
			if (referenceTypesFilter != null)
			{
				// An empty but non-null type list means the caller asked for no types, so no SQL
				// runs.
				if (referenceTypesFilter.Count == 0)  //no references at all
				{
					DocumentReferenceCollection emptyRefCollection = new DocumentReferenceCollection();
					emptyRefCollection.ActualRowCount = 0; //this will always be 0
					emptyRefCollection.DocumentID = objectdocumentID.ToString();
					return emptyRefCollection;
				}

				// Each type ID gets its own parameter; two types, for example, give
				// IN(refType0,refType1) with the names formatted by Util.Var.
				string[] refTypeIds = referenceTypesFilter.Select((p, i) => parameters.AddWithValue(Util.Var("refType" + i), p.ID).ParameterName).ToArray();
				whereClause = whereClause + string.Format(" AND DOCUMENTREFERENCE.ReferenceTypeID IN({0})", string.Join(",", refTypeIds));
			}
		    // Appends the profile list restriction for documents after the type filter.
		    whereClause += Util.GetWhereClauseForProfileList(BusinessObjectCategory.Document, String.Empty);

			combinedReferenceSql = string.Empty;
			combinedRowCountSql = string.Empty;

			// direction selects which joins PrepareSqls builds and whether it unions them.
			PrepareSqls(utilizedColumnsInSelectStatement, utilizedColumnsInWhereClause, utilizedColumnsInOrderClause, utilizedTables, direction,
								selectCommand, whereClause,
								out combinedReferenceSql, out combinedRowCountSql);
			//this applies paging
			string resultQuerySqlCommand = string.Empty;
			// The row bounds of a page are parameters of the page query only; they leave the
			// collection before the row count runs.
			IDbDataParameter firstRowParam = null;
			IDbDataParameter lastRowParam = null;
			// Paging applies only for a non-negative pageIndex and a positive pageSize. pageIndex
			// acts as a row offset: pageIndex 20 and pageSize 10 select RW 21 to 30.
			if (pageIndex > -1 && pageSize > 0)
			{
				// The outer ORDER BY runs over the inner query's result, where columns appear
				// under their aliases, so sort definitions are cloned with ColumnName set to
				// ColumnAlias.
				var newProperties = new DbPropertyDefinitionCollection();
				foreach (var item in utilizedColumnsInOrderClause)
				{
					var copy = item.Clone();
					copy.ColumnName = copy.ColumnAlias;
					newProperties.Add(copy);
				}
				orderByClause = Util.CreateOrderByCommand(sortDefinition, newProperties, new List<DbPropertyDefinition>());
				// ROW_NUMBER over the aliased sort numbers the combined rows so the outer WHERE
				// can cut out the page.
				var row = string.Format("SELECT COMBINDED.*,ROW_NUMBER() OVER ( {0} ) AS RW FROM ", orderByClause);
				resultQuerySqlCommand = string.Format("{0} ({1}) {2} COMBINDED ", row, combinedReferenceSql, Util.Alias);
				firstRowParam = parameters.AddWithValue(Util.Var("firstRow"), pageIndex + 1);
				lastRowParam = parameters.AddWithValue(Util.Var("lastRow"), pageIndex + pageSize);
				resultQuerySqlCommand = string.Format(" SELECT * FROM ({0}) {3} WITHROWNUMBERS WHERE RW >= {1} AND RW <= {2} ", resultQuerySqlCommand, firstRowParam.ParameterName, lastRowParam.ParameterName, Util.Alias);
			}
			else
			{
				//user is actually requesting all rows - no paging command needed
				resultQuerySqlCommand = combinedReferenceSql;
			}

			// The count runs over the DRID-only variant of the same joins and WHERE, not over the
			// paged projection.
			string sSqlRowCount = string.Format(" SELECT COUNT(DRID) FROM ({0}) {1} TOTALRESULT ", combinedRowCountSql, Util.Alias);

			DocumentReferenceCollection objTagReferences = new DocumentReferenceCollection();
			//just query for everything in this case
			var results = this.QueryWithRowMapperDelegate<DocumentReference>(
			CommandType.Text,
			resultQuerySqlCommand,
			delegate(IDataReader dataReader, int rowNum)
				{
				    // Each row yields the referenced document plus the reference name, type and
				    // direction columns added by PrepareSqls.
				    DocumentReference objTagReference = new DocumentReference();
					objTagReference.Document = ExtractDocument(dataReader, columnPropertyNames, propertyDefinitions, objecttagTypes);
					objTagReference.Name = dataReader["TREF_NAME"] as string;
					// Appending string.Empty turns a DBNull type ID into an empty string, which
					// leaves ReferenceType unset.
					string referenceTypeID = dataReader["TREF_REFERENCETYPEID"] + string.Empty;
					if (!string.IsNullOrEmpty(referenceTypeID))
					{
						// Matches the type read from the row against all stored reference types.
						var dbRefType = allReferenceTypes.SingleOrDefault(p => p.ID.Equals(referenceTypeID));
						objTagReference.ReferenceType = dbRefType.ConvertToDocumentReferenceType();
					}

					string referenceDirection = dataReader["REFERENCEDIRECTION"] as string;
					// 'IC' marks rows from the children branch of PrepareSqls; any other value,
					// including 'OG', is treated as immediate parents.
					objTagReference.Direction = referenceDirection == "IC" ? ReferenceDirection.ImmediateChildren : ReferenceDirection.ImmediateParents;
					return objTagReference;
				}
				, parameters);
			// The paging parameters are removed so the count query gets only the parameters its
			// SQL uses.
			if (firstRowParam != null)
			{
				parameters.Remove(firstRowParam);
				parameters.Remove(lastRowParam);
			}


			//the second break from standard query - if we cant find any results (without running
			//the sql) - then there is no reason to run any more queries - the page is empty?
			bool isMoreResultPage = (pageIndex == 0 && results.Count < pageSize) ? false : true;

			// On the first page with fewer rows than pageSize the total is known without a query;
			// pageIndex 0, pageSize 25 and 7 rows give ActualRowCount 7. Otherwise the count query
			// runs only when calculateRowCount is set, else the total is the rows on this page.
			if (calculateRowCount && isMoreResultPage)
			{
				object scalarObj = this.ExecuteScalar(CommandType.Text, sSqlRowCount, parameters);
				objTagReferences.ActualRowCount = Convert.ToInt32(scalarObj);
			}
			else
				objTagReferences.ActualRowCount = results.Count;

			//append all the dynamic columns (those with XXX_PropValue Added),
			//the actual select guarantees that they must match if the column is not null
			List<string> propNames = projectColumnOnlyProperties.Select(p => p.Name).ToList();
			propNames.AddRange(projectKeywordProperties.Select(p => p.Name).ToList());

			// When column-only or keyword properties were requested, each result loads its
			// revision again by ID to get them, one query per row, and appends those properties.
			foreach (DocumentReference tagREf in results)
			{
				if (propNames.Count > 0)
				{
					Document otag = GetDocumentRevision(tagREf.Document.ID, tagREf.Document.RevisionID, null, propNames);
					tagREf.Document.Properties.AddRange(otag.Properties);
				}
				objTagReferences.Items.Add(tagREf);
			}

			// DocumentID reports the document the references were resolved for.
			objTagReferences.DocumentID = objectdocumentID.ToString();

			return objTagReferences;
		}

		/// <summary>
		/// Builds one SELECT per requested direction over DOCUMENTREVISION, joined to
		/// DOCUMENTREFERENCE and to the given revision aliased TR, plus a row-count variant
		/// selecting only DOCUMENTREVISION.ID AS DRID. For Both the two are combined with UNION.
		/// </summary>
		private void PrepareSqls(List<DbPropertyDefinition> propertiesUsedInSelect, List<DbPropertyDefinition> propertiesUsedIntoTheWhere, List<DbPropertyDefinition> propertiesUsedIntoTheOrderBy, List<DbTableDefinition> includeTables, ReferenceDirection direction,
																    string selectCommand, string whereClause,
																	out string combinedReferenceSql, out string combinedRowCountSql)
		{

			// These aliases are what the row mapper reads as TREF_NAME and TREF_REFERENCETYPEID.
			selectCommand = selectCommand + ",DOCUMENTREFERENCE.NAME AS TREF_NAME,DOCUMENTREFERENCE.REFERENCETYPEID AS TREF_REFERENCETYPEID";

			string immediateChildrenSql = string.Empty;
			string immediateParentsSql = string.Empty;

			string immediateChildrenSqlRowCount = string.Empty;
			string immediateParentsSqlRowCount = string.Empty;

			// Children branch: the row revision is the reference's SOURCEID and TR, the given
			// revision, is its TARGETID.
			if (direction == ReferenceDirection.ImmediateChildren || direction == ReferenceDirection.Both)
			{
				List<DbTableDefinition> tmpImmediateChildrenTable = new List<DbTableDefinition>()
                {
                    new DbTableDefinition ()
                    {
                        TableName =  "DOCUMENTREFERENCE",
                        UnderlyingName = "DOCUMENTREFERENCE",
                        Relation = "DOCUMENTREVISION.ID = DOCUMENTREFERENCE.SOURCEID"
                    },
                    new DbTableDefinition ()
                    {
                        TableName = "TR",
                        UnderlyingName = string.Format("DOCUMENTREVISION {0} TR" ,Util.Alias),
                        Relation = "TR.ID = DOCUMENTREFERENCE.TARGETID"
                    }
                };

				// Merges the two fixed tables with the tables the select, order and where columns
				// need.
				List<DbTableDefinition> immediateChildrenTables = Util.Tables.GetUsedTableCollection(propertiesUsedInSelect, propertiesUsedIntoTheOrderBy, propertiesUsedIntoTheWhere, tmpImmediateChildrenTable);
				StringBuilder immediateChildrenSB = new StringBuilder();
				immediateChildrenSB.AppendFormat(" {0} ", Util.Tables.DocumentRevision.UnderlyingName); //revisiontable has no relations
				foreach (var chTables in immediateChildrenTables)
				{
					// DOCUMENTREVISION is already the FROM table, so it is skipped when adding
					// joins.
					if (!chTables.TableName.Equals(Util.Tables.DocumentRevision.TableName, StringComparison.OrdinalIgnoreCase))
						immediateChildrenSB.AppendFormat(" LEFT OUTER JOIN {0} ON {1}", chTables.UnderlyingName, chTables.Relation);
				}
				string joinTables = immediateChildrenSB.ToString();
                string combinedWhereClause = Util.SafeJoinWhereClauses(string.Empty, whereClause);
                //update select with the direction 
				immediateChildrenSql = string.Format("SELECT {0},'IC' AS REFERENCEDIRECTION FROM {1} WHERE {2}", selectCommand, joinTables, combinedWhereClause);
                immediateChildrenSqlRowCount = string.Format("SELECT DOCUMENTREVISION.ID AS DRID FROM {0} WHERE {1}", joinTables, combinedWhereClause);
			}

			// Parents branch: the same joins with SOURCEID and TARGETID swapped, so TR is the
			// source and the row revision is the target.
			if (direction == ReferenceDirection.ImmediateParents || direction == ReferenceDirection.Both)
			{
				List<DbTableDefinition> tmpImmediateParentTable = new List<DbTableDefinition>()
                {
                    new DbTableDefinition ()
                    {
                        TableName =  "DOCUMENTREFERENCE",
                        UnderlyingName = "DOCUMENTREFERENCE",
                        Relation = "DOCUMENTREVISION.ID = DOCUMENTREFERENCE.TARGETID"
                    },
                    new DbTableDefinition ()
                    {
                        TableName = "TR",
                        UnderlyingName = string.Format("DOCUMENTREVISION {0} TR" ,Util.Alias),
                        Relation = "TR.ID = DOCUMENTREFERENCE.SOURCEID"
                    }
                };

				List<DbTableDefinition> immediateParentTable = Util.Tables.GetUsedTableCollection(propertiesUsedInSelect, propertiesUsedIntoTheOrderBy, propertiesUsedIntoTheWhere, tmpImmediateParentTable);

				StringBuilder immediateParentSB = new StringBuilder();
				immediateParentSB.AppendFormat(" {0} ", Util.Tables.DocumentRevision.UnderlyingName);  //revisiontable has no relations
				foreach (var chTables in immediateParentTable)
				{
					if (!chTables.TableName.Equals(Util.Tables.DocumentRevision.TableName, StringComparison.OrdinalIgnoreCase))
						immediateParentSB.AppendFormat(" LEFT OUTER JOIN {0} ON {1}", chTables.UnderlyingName, chTables.Relation);
				}
				string joinTables = immediateParentSB.ToString();
                string combinedWhereClause = Util.SafeJoinWhereClauses(string.Empty, whereClause);
				//update select with the direction 
                immediateParentsSql = string.Format("SELECT {0} , 'OG' AS REFERENCEDIRECTION FROM {1} WHERE {2}", selectCommand, joinTables, combinedWhereClause);
                immediateParentsSqlRowCount = string.Format("SELECT DOCUMENTREVISION.ID  AS DRID FROM {0} WHERE {1}", joinTables, combinedWhereClause);
			}

			// UNION drops duplicate rows; in the DRID count a revision found in both directions is
			// counted once, while its full rows differ by REFERENCEDIRECTION and both stay.
			if (direction == ReferenceDirection.Both)
			{
				combinedReferenceSql = string.Format(" {0} UNION {1} ", immediateChildrenSql, immediateParentsSql);
                //we actually move all the way to the outside query with the count only, not the grouped query.
                combinedRowCountSql = string.Format(" {0} UNION {1} ", immediateChildrenSqlRowCount, immediateParentsSqlRowCount);
			}
			else if (direction == ReferenceDirection.ImmediateChildren)
			{
				combinedReferenceSql = immediateChildrenSql;
				combinedRowCountSql = immediateChildrenSqlRowCount;
			}
			else
			{
				combinedReferenceSql = immediateParentsSql;
				combinedRowCountSql = immediateParentsSqlRowCount;
			}
		}

		/// <summary>
		/// Refreshes the full-text property record for a document using only definitions flagged
		/// IncludeInFullTextIndex.
		/// </summary>
		public void UpdatePropertyFTI(string documentId)
		{
			List<DbPropertyDefinition> cachedProperties = ConfigurationDao.GetDocumentPropertyDefinitions().Where(p => p.IncludeInFullTextIndex).Select(p => p).ToList();
			UpdatePropertyFTICore(documentId, cachedProperties);
		}

		private void UpdatePropertyFTICore(string documentID, List<DbPropertyDefinition> cachedProperties)
		{
			string cacheID = string.Empty;

			// The cache record is synchronized first because its ID is what the full-text update
			// takes.
			cacheID = SynchronizeDocPropertyCacheRecordCore(documentID);

			UpdatePropertyFTIRecordCore(cacheID, cachedProperties);
		}

		/// <summary>
		/// Reads MasterID for the document as a project copy through a command from CreateCommand
		/// rather than the ExecuteScalar helper.
		/// </summary>
		private int GetMasterCopyIDForInnerQuery(Document documentObject)
		{
			DbParameterCollection parameters = CreateDbParameters();
			IDbDataParameter documentParam = parameters.AddWithValue(Util.Var("doc"), documentObject.ID);
			string commandText = string.Format(" SELECT MasterID" +
							" FROM AreaDocumentRelation " +
							" Where ProjectCopyID = {0}"
							, documentParam.ParameterName);

			IDbCommand dbCommand = CreateCommand();

            dbCommand.CommandText = commandText;
            dbCommand.CommandType = CommandType.Text;
            parameters.AssociateToCommand(dbCommand);
            return Convert.ToInt32(dbCommand.ExecuteScalar());
		}

		/// <summary>
		/// Collects every ProjectCopyID whose MasterID is the document, in the order the reader
		/// returns them.
		/// </summary>
		private List<int> GetProjectCopyIDCollectionForInnerQuery(Document documentObject)
		{
			List<int> projectIDcollection = new List<int>();

			DbParameterCollection parameters = CreateDbParameters();
			IDbDataParameter documentParam = parameters.AddWithValue(Util.Var("doc"), documentObject.ID);
			string commandText = string.Format(" SELECT ProjectCopyID" +
							" FROM AreaDocumentRelation " +
							" Where MasterID = {0} "
							, documentParam.ParameterName);
			IDbCommand dbCommand = CreateCommand();
            dbCommand.CommandText = commandText;
            dbCommand.CommandType = CommandType.Text;
            parameters.AssociateToCommand(dbCommand);
            using(IDataReader dataReader =dbCommand.ExecuteReader())
            {
                while (dataReader.Read())
                {
                    int item = Util.GetInt32(dataReader, 0, 0);
                    projectIDcollection.Add(item);
                }
            }

            return projectIDcollection;
		}

		/// <summary>
		/// Delegates to the virtual Core method so subclasses can replace the check.
		/// </summary>
		public bool IsLatestRevision(string revisionID)
		{
			return IsLatestRevisionCore(revisionID);
		}

		/// <summary>
		/// False both when the flag is 0 and when no revision has that ID.
		/// </summary>
		protected virtual bool IsLatestRevisionCore(string revisionID)
		{
			//Query Non Massified Columns
            DbParameterCollection dbParameters = CreateDbParameters();
            dbParameters.AddWithValue("p0", revisionID);
            string query = @"SELECT IsLatestRevision FROM DocumentRevision where ID = " + Util.Var("p0");
            object scalar = ExecuteScalar(CommandType.Text, query, dbParameters);
            return scalar != null ? Convert.ToBoolean(scalar) : false;
		}

        /// <summary>
        /// Writes custom property values to the document's current revision. Properties are split
        /// by definition into keyword collections, memos, and everything else grouped by owner
        /// table; non-CustomData properties are passed over. Grouped values go out as one batch of
        /// UPDATE statements, then keywords, then memos.
        /// </summary>
        protected void UpdateDocumentCustomPropertiesCore(int documentID, List<Property> properties, DbPropertyDefinitionCollection allPropertyDefinitions)
        {
            // System properties are refused before the revision is looked up or anything is
            // written.
            if (DbUtil.HasSystemProperty(properties))
                throw new ArgumentException(Properties.ExplorerServer.ERR_UpdateSystemProperty);

            DbParameterCollection dbParameters = CreateDbParameters();
            // The current revision is the target; -1 when the document has none.
            int revisionID = GetCurrentRevisionID(documentID);
            if (properties.Count > 0)
            {
                Collection<Property> mvprops = new Collection<Property>();
                List<Property> memos = new List<Property>();
                Dictionary<string, List<Property>> groupedProps = new Dictionary<string, List<Property>>();
                foreach (Property prop in properties)
                {
                    DbPropertyDefinition propDef = allPropertyDefinitions.GetPropertyDefinition(prop.Name);
                    if (propDef.PropertyType == PropertyType.CustomData)
                    {
                        if (propDef.DataType == DataType.KeywordCollection)
                            mvprops.Add(prop);
                        else if (propDef.DataType == DataType.Memo)
                            memos.Add(prop);
                        else
                        {
                            // Grouping by table lets one UPDATE set every column of that table.
                            if (!groupedProps.ContainsKey(propDef.OwnerTable.TableName))
                                groupedProps.Add(propDef.OwnerTable.TableName, new List<Property>());
                            groupedProps[propDef.OwnerTable.TableName].Add(prop);
                        }
                    }
                }

                if (groupedProps.Keys.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    // Every UPDATE of the batch names the revision through this one parameter.
                    IDbDataParameter revisionParam = dbParameters.AddWithValue(Util.Var("rev"), revisionID);
                    // Value parameters are numbered across all tables so names never repeat in the
                    // shared collection; two tables with two and one values use p1, p2 and p3.
                    int paramIdx = 1;
                    foreach (string tableName in groupedProps.Keys)
                    {
                        List<Property> tmpProps = groupedProps[tableName];
                        if (tmpProps.Count > 0)
                        {
                            var dbNames = new List<string>();
                            foreach (Property prop in tmpProps)
                            {
                                DbPropertyDefinition propDef = allPropertyDefinitions.GetPropertyDefinition(prop.Name);
                                // Util.FormatParameterValue converts the value for the
                                // definition's column before it becomes a parameter.
                                object propertyValue = Util.FormatParameterValue(propDef, prop.Value, this.Logger);
                                IDbDataParameter dataParam = dbParameters.AddWithValue("p" + paramIdx.ToString(), propertyValue);
                                paramIdx++;
                                dbNames.Add(string.Format("{0}={1}", propDef.ShortColumnName, dataParam.ParameterName));
                            }
                            string setValues = string.Join(",", dbNames.ToArray());
                            // The DocumentRevision table is keyed by its own ID, while the other
                            // owner tables reference the revision through DocumentRevisionID.
                            string wherevals = (tableName.Equals("DocumentRevision", StringComparison.OrdinalIgnoreCase)) ? "ID" : "DocumentRevisionID";
                            // Statements are appended with a trailing space and sent together in
                            // one ExecuteNonQuery, e.g. UPDATE DocumentRevision SET A=p1,B=p2
                            // WHERE ID=rev UPDATE T SET C=p3 WHERE DocumentRevisionID=rev, with
                            // rev standing for the revision parameter.
                            sb.AppendFormat("UPDATE {0} SET {1} WHERE {2}={3} ", tableName, setValues, wherevals, revisionParam.ParameterName);
                        }
                    }
                    //execute the command
                    this.ExecuteNonQuery(CommandType.Text, sb.ToString(), dbParameters);
                }
                //ugly but quick wase to handle the mutil-valued props.
                if (mvprops.Count > 0)
                    InsertMultiValueProperties(revisionID.ToString(), mvprops, allPropertyDefinitions, this.Logger);

                // Memo values are written one by one through SetMemoProperty; a null value is
                // passed on as null.
                if (memos.Count > 0)
                {
                    foreach (Property prop in memos)
                    {
                        DbPropertyDefinition propDef = allPropertyDefinitions.GetPropertyDefinition(prop.Name);
                        SetMemoProperty(revisionID, propDef, prop.Value == null ? null : prop.Value.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Public entry for saving custom property values on the document's current revision.
        /// </summary>
        public void SavePropertyValues(int documentID, List<Property> properties, DbPropertyDefinitionCollection allPropertyDefinitions)
        {
            UpdateDocumentCustomPropertiesCore(documentID, properties, allPropertyDefinitions);
        }

        /// <summary>
        /// Sets all five retention columns in one statement, each straight from its argument.
        /// </summary>
        public void UpdateDocumentRetention(int documentId, DateTime? expirationDate, bool? removeLocalCopy, DateTime? restrictedAccessDate, DateTime? retentionModified, string retentionModifiedBy)
        {
            DbParameterCollection dbParameters = CreateDbParameters();           
            IDbDataParameter expirationDateParam = dbParameters.AddWithValue("expirationDateParam", expirationDate);
            IDbDataParameter removeLocalCopyParam = dbParameters.AddWithValue("removeLocalCopyParam", removeLocalCopy);
            IDbDataParameter restrictedAccessDateParam = dbParameters.AddWithValue("restrictedAccessDateParam", restrictedAccessDate);
            IDbDataParameter retentionModifiedParam = dbParameters.AddWithValue("retentionModifiedParam", retentionModified);
            IDbDataParameter retentionModifiedByParam = dbParameters.AddWithValue("retentionModifiedByParam", retentionModifiedBy);
            IDbDataParameter documentIdParam = dbParameters.AddWithValue("documentIdParam", documentId);
            string commmandText = string.Format(@"UPDATE Document SET 
                        RetentionExpirationDate={0},  
                        RetentionRemoveLocalCopy={1},  
                        RetentionRestrictedAccess={2},  
                        RetentionModified={3},  
                        RetentionModifiedBy={4}
                    WHERE ID={5}",
                expirationDateParam.ParameterName,
                removeLocalCopyParam.ParameterName,
                restrictedAccessDateParam.ParameterName,
                retentionModifiedParam.ParameterName,
                retentionModifiedByParam.ParameterName,
                documentIdParam.ParameterName);
            this.ExecuteNonQuery(CommandType.Text, commmandText, dbParameters);
        }


        #endregion

        /// <summary>
        /// A negative pageIndex is raised to 0. The search key is formatted for full-text search,
        /// the matching revision IDs for the page are fetched, and only if any exist are their
        /// documents loaded; the total from the ID query is carried into the result.
        /// </summary>
        public DocumentCollection SearchForDocumentsByFilter(Expression filter, string searchKey, bool currentRevisionOnly,
                                    List<string> requestedPropertyNames,
                                    SortDefinition sortDefinition,
                                    int pageIndex,
                                    int pageSize,
                                    bool calculateRowCount)
        {
            int actualRowCount = 0;
            List<int> revisionIds = null;

            if(pageIndex<0)
                pageIndex=0;

            string formattedSearchKey = Util.FormatFullTextSearchKey(searchKey);
            // contentSearchKey is passed empty, so only the property-cache full-text column is
            // searched.
            revisionIds = QueryForRevisionIDs(filter, formattedSearchKey, string.Empty, currentRevisionOnly, sortDefinition, pageIndex, pageSize, calculateRowCount, out actualRowCount);
            if (revisionIds.Count == 0)
            {
                DocumentCollection documents = new DocumentCollection();
                documents.ActualRowCount = actualRowCount;
                return documents;
            }
            else
            {
                return QDocumentCollectionFromRevisionIDs(revisionIds, requestedPropertyNames, sortDefinition, actualRowCount);
            }
        }



        
        /// <summary>
        /// Returns the revision IDs for one page and the total row count. Without a sort the IDs
        /// come in ascending RevisionID order, so each page has a defined order.
        /// </summary>
        List<int> QueryForRevisionIDs(Expression filter,
                                   string ftSearchKey,
                                   string contentSearchKey,
                                   bool currentRevisionOnly,
                                   SortDefinition sortDefinition,
                                   int pageIndex,
                                   int pageSize,
                                   bool calculateRowCount,
                                   out int actualRowCount)
        {
            DbPropertyDefinitionCollection objecttagProperties = _configDao.GetDocumentPropertyDefinitions();

            if (sortDefinition == null || sortDefinition.SortItems == null || sortDefinition.SortItems.Count <= 0)
            {
                sortDefinition = new SortDefinition();
                sortDefinition.SortItems.Add(new SortItem() { PropertyName = DtoProperty.RevisionID.ToString(), Order = SortOrder.Ascending });
            }

            Validator.ValidateSortDefinition(objecttagProperties, sortDefinition);

            // Sort and filter are checked against the definitions before any SQL text is built.
            if (filter != null)
                Validator.ValidateFilter(objecttagProperties, filter);

            // The current-revision restriction is appended to the caller's filter.
            if (currentRevisionOnly)
                filter = Utils.AppendIsCurrentRevisionFilter(filter);

            List<DbTableDefinition> includeTables = new List<DbTableDefinition>();

            List<int> revisionIds = new List<int>();
            string cmdRowCount = string.Empty;

            DbParameterCollection parameters = CreateDbParameters();
            // Also yields the row-count SQL, which shares the WHERE clause and the parameters
            // added here.
            string commandText = QBuildCommandText(objecttagProperties, filter, ftSearchKey, includeTables, parameters, sortDefinition, pageIndex, pageSize, out cmdRowCount);

            // A pageSize of 0 skips the ID query and leaves the list empty.
            if (pageSize != 0)
            {
                try
                {
                    using (IDbCommand command = base.CreateCommand())
                    {
                        command.CommandText = commandText;
                        command.CommandType = CommandType.Text;
                        parameters.AssociateToCommand(command);
                        using (IDataReader dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                // Reads the first column of each row as an int, with -1 as the
                                // default given to Util.GetInt32.
                                revisionIds.Add(Util.GetInt32(dataReader, 0, -1));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            // A negative pageSize, such as the -1 used by GetDocumentRevision, never runs the
            // count query even when calculateRowCount is true.
            if (calculateRowCount && pageSize >= 0)
            {
                //supply our own command - created default one may have different paramter names
                object scalarObj = this.ExecuteScalar(CommandType.Text, cmdRowCount, parameters);
                actualRowCount = Convert.ToInt32(scalarObj);
            }
            else
            {
                // Without a count the total is the offset plus the rows returned; pageIndex 40
                // with 15 IDs gives 55.
                actualRowCount = ((pageIndex >= 0) ? pageIndex : 0) + revisionIds.Count;
            }

            return revisionIds;
        }
        /// <summary>
        /// Loads documents for known revision IDs with one query and an IN list, then adds keyword
        /// properties per document. The given actualRowCount is stored unchanged.
        /// </summary>
        public DocumentCollection QDocumentCollectionFromRevisionIDs(List<int> revisionIds,
                                  List<string> requestedPropertyNames,
                                  SortDefinition sortDefinition,
                                  int actualRowCount)
        {
            // No IDs means nothing to select, so an empty collection with the caller's count is
            // returned.
            if (revisionIds.Count == 0)
            {
                DocumentCollection emptyobject = new DocumentCollection();
                emptyobject.ActualRowCount = actualRowCount;
                return emptyobject;
            }

            //all properties
            DbPropertyDefinitionCollection propertyDefinitions = _configDao.GetDocumentPropertyDefinitions();

            DbPropertyDefinitionCollection propertyDefinitionsToUseInTheColumns = new DbPropertyDefinitionCollection();
            DbPropertyDefinitionCollection keywordProperties = new DbPropertyDefinitionCollection();
            DbDocumentTypeIDKeyedCollection objecttagTypes = _configDao.GetAllDocumentTypesKeyedCollection();

            if (requestedPropertyNames == null)
                requestedPropertyNames = new List<string>();


            // DTO properties are always selected, because ExtractDocument reads them by ordinal
            // for every row.
            List<DbPropertyDefinition> requestedPropertyDefs = propertyDefinitions.Where(DbUtil.IsDtoProperty).ToList();

            // Requested names are matched without case; names with no definition are dropped.
            requestedPropertyNames.Distinct().ToList().ForEach(p =>
            {
                var pdef = propertyDefinitions.FirstOrDefault(a => a.Name.Equals(p, StringComparison.OrdinalIgnoreCase));
                if (pdef != null)
                {
                    if (pdef.DataType == FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.KeywordCollection)
                    {
                        // Keyword collections are kept out of the column projection and fetched
                        // per tag through GetMultiValuedDocumentProperties.
                        keywordProperties.Add(pdef);
                    }
                    else
                    {
                        //if is needed
                        if (!DbUtil.IsDtoProperty(pdef))
                            requestedPropertyDefs.Add(pdef);
                        //if is needed
                        propertyDefinitionsToUseInTheColumns.Add(pdef);
                    }
                }
            });

            // The names are rebuilt so that ExtractDocument only reads columns that are really in
            // the SELECT. Keyword properties are excluded here and loaded per tag below.
            requestedPropertyNames = requestedPropertyDefs.Select(p => p.Name).ToList();

            DocumentCollection tagCollection = new DocumentCollection();
            DbParameterCollection dbParameters = CreateDbParameters();
            // The IN list parameters are added to dbParameters while the text is built.
            string commandText = QBuildQueryDocumentsByIdCommandText(propertyDefinitions, revisionIds, propertyDefinitionsToUseInTheColumns, sortDefinition, dbParameters);
            using (IDbCommand command = base.CreateCommand())
            {
                command.CommandText = commandText;
                command.CommandType = CommandType.Text;
                dbParameters.AssociateToCommand(command);
                using (IDataReader dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Rows follow the sort definition when one is given; with null they come
                        // in whatever order the database returns.
                        tagCollection.Items.Add(ExtractDocument(dataReader, requestedPropertyNames, propertyDefinitions,objecttagTypes));
                    }
                }
            }
            if (keywordProperties.Count > 0)
            {
                foreach (Document tag in tagCollection.Items)
                {
                    // One extra query per document when keyword properties are requested.
                    Collection<Property> multiValuedPropertyList = GetMultiValuedDocumentProperties(tag.ID, tag.RevisionID, keywordProperties);
                    if (multiValuedPropertyList != null)
                    {
                        foreach (Property property in multiValuedPropertyList)
                            tag.Properties.Add(property);
                    }
                }
            }
            tagCollection.ActualRowCount = actualRowCount;
            return tagCollection;
        }


        /// <summary>
        /// Builds the paged revision-ID query and its count query from the filter, optional
        /// full-text key, sort and profile list. Document and DocumentRevision are always joined;
        /// the full-text relation table only when a key is given.
        /// </summary>
        string QBuildCommandText(DbPropertyDefinitionCollection allProperties,
                                Expression filter,
                                string fullTextSearchKey,
                                List<DbTableDefinition> includeTables,
                                DbParameterCollection parameters,
                                SortDefinition sortDefinition,
                                int pageIndex, int pageSize,
                                out string rowCountCommandText)
        {
            bool doFullTextSearch = !(string.IsNullOrEmpty(fullTextSearchKey));

            List<DbPropertyDefinition> utilizedProperyDefinitionsInCondition =  Util.GetAllPropertyDefinitionsFromExpression(allProperties, filter).ToList();
            // The RevisionID definition supplies the selected ID column and the table the joins
            // start from.
            DbPropertyDefinition vidProperty = allProperties.FirstOrDefault(p => p.Name.Equals(DtoProperty.RevisionID.ToString(), StringComparison.OrdinalIgnoreCase));
            List<DbTableDefinition> fulltextTables = new List<DbTableDefinition>();

            if (includeTables == null)
                includeTables = new List<DbTableDefinition>();

            includeTables.Add(Util.Tables.Document);
            includeTables.Add(Util.Tables.DocumentRevision);
            if (doFullTextSearch)
                fulltextTables.Add(Util.Tables.DocumentRevisionIndexRelation);

            //sort fields
            List<DbPropertyDefinition> utilizedProperyDefinitionsInOrderbyClause = new List<DbPropertyDefinition>();

            string orderByClause = string.Empty;

            if (sortDefinition != null && sortDefinition.SortItems.Count > 0)
                orderByClause = Util.CreateOrderByCommand(sortDefinition, allProperties, utilizedProperyDefinitionsInOrderbyClause);

            // "1=1" lets the full-text and profile conditions be appended with AND even when there
            // is no filter.
            string whereClause = (filter == null) ? "1=1" : Util.CreateWhereCommand(allProperties, filter, parameters);

            // The key is searched in the property cache column named by the subclass.
            if (doFullTextSearch)
                whereClause = string.Format("{0} AND ({1})", whereClause, Util.CreateFullTextSearchConditionForColumn(parameters,GetPropertyCacheFullTextSearchColumnName(),fullTextSearchKey));

            whereClause += Util.GetWhereClauseForProfileList(BusinessObjectCategory.Document, String.Empty);

            // Only the tables referenced by the sort or the filter, plus the two included ones,
            // are joined.
            List<DbTableDefinition> usedTables = Util.Tables.GetUsedTableCollection(null, utilizedProperyDefinitionsInOrderbyClause, utilizedProperyDefinitionsInCondition, includeTables);
            string joinedCommand = Util.CreateJoin(usedTables, fulltextTables, vidProperty.OwnerTable);

            StringBuilder commandTextBuilder = Util.BuildPagingQueryCommand(utilizedProperyDefinitionsInOrderbyClause, vidProperty, orderByClause, whereClause, string.Empty, joinedCommand, string.Empty, pageIndex, pageSize, false);

            // The count query reuses whereClause and the joins, so it shares the parameters
            // already added.
            rowCountCommandText = Util.BuildTotalCountQueryCommand(vidProperty, whereClause, string.Empty, joinedCommand, string.Empty, -1);
            
            return commandTextBuilder.ToString();
        }
        /// <summary>
        /// Builds SELECT columns FROM DOCUMENTREVISION plus joins WHERE DOCUMENTREVISION.ID IN
        /// (ids), with an ORDER BY only when a sort is given.
        /// </summary>
        string QBuildQueryDocumentsByIdCommandText(DbPropertyDefinitionCollection allProperties,
                                                            List<int> revisionIds,
                                                            DbPropertyDefinitionCollection columnProperties,
                                                            SortDefinition sortDefinition,
                                                            DbParameterCollection parameters)
        {
            List<DbTableDefinition> includeTables = new List<DbTableDefinition>();

            includeTables.Add(Util.Tables.Document);
            includeTables.Add(Util.Tables.DocumentRevision);

            //sort fields
            List<DbPropertyDefinition> utilizedProperyDefinitionsInCondition =  new List<DbPropertyDefinition>();

            List<DbPropertyDefinition> utilizedProperyDefinitionsInSelect = new List<DbPropertyDefinition>();
            List<DbPropertyDefinition> utilizedProperyDefinitionsInOrderbyClause = new List<DbPropertyDefinition>();

            string orderByClause = string.Empty;

            if (sortDefinition != null && sortDefinition.SortItems.Count > 0)
                orderByClause = Util.CreateOrderByCommand(sortDefinition, allProperties, utilizedProperyDefinitionsInOrderbyClause);

            // Projects the column properties chosen by the caller; keyword properties are not in
            // that set.
            string selectString = Util.CreateProjectionCommand(columnProperties.Select(p => p.Name).ToList(), allProperties, utilizedProperyDefinitionsInSelect, utilizedProperyDefinitionsInCondition, false, null);

            // Joins only the tables the selected columns live in, plus Document and
            // DocumentRevision.
            List<DbTableDefinition> usedTables = Util.Tables.GetUsedTableCollection(utilizedProperyDefinitionsInSelect, null, null, includeTables);
            string joinedCommand = Util.CreateJoin(usedTables,null, Util.Tables.DocumentRevision);

            StringBuilder commandTextBuilder = new StringBuilder();
            // One parameter per revision ID. The list is never empty here, because the caller returns early.
            string[] ids = revisionIds.Select((id, i) => parameters.AddWithValue(Util.Var("rev" + i), id).ParameterName).ToArray();
            string whereStatement = string.Format("DOCUMENTREVISION.ID in ({0})", string.Join(",", ids));
            // whereStatement is never empty here, so the WHERE is always emitted.
            commandTextBuilder.AppendFormat("SELECT {0} FROM {1} {2} {3} {4} {5}", selectString, Util.Tables.DocumentRevision.UnderlyingName, joinedCommand, (string.IsNullOrEmpty(whereStatement) ? string.Empty : string.Format(" WHERE {0}", whereStatement)), (string.IsNullOrEmpty(orderByClause) ? string.Empty : string.Format(" {0}", orderByClause)), string.Empty);

            return commandTextBuilder.ToString();
        }


    
        #region Document-only members

        /// <summary>
        /// Sets the owner source; ClearDocumentOwnerSourceID sets it back to NULL.
        /// </summary>
        public void SetDocumentOwnerSourceID(int documentID, int sourceID)
        {
            DbParameterCollection p = CreateDbParameters();
            string src = p.AddWithValue(Util.Var("src"), sourceID).ParameterName;
            string doc = p.AddWithValue(Util.Var("doc"), documentID).ParameterName;
            ExecuteNonQuery(CommandType.Text, string.Format("UPDATE Document SET OwnerSourceID={0} WHERE ID={1}", src, doc), p);
        }

        public void ClearDocumentOwnerSourceID(int documentID)
        {
            DbParameterCollection p = CreateDbParameters();
            string doc = p.AddWithValue(Util.Var("doc"), documentID).ParameterName;
            ExecuteNonQuery(CommandType.Text, string.Format("UPDATE Document SET OwnerSourceID=NULL WHERE ID={0}", doc), p);
        }

        /// <summary>
        /// -1 when the document has no import source.
        /// </summary>
        public int GetDocumentImportSourceID(int documentID)
        {
            DbParameterCollection p = CreateDbParameters();
            string doc = p.AddWithValue(Util.Var("doc"), documentID).ParameterName;
            object value = ExecuteScalar(CommandType.Text, string.Format("SELECT ImportSourceID FROM Document WHERE ID={0}", doc), p);
            // Both a missing row and a NULL column give -1.
            return value == null || value == DBNull.Value ? -1 : Convert.ToInt32(value);
        }

        /// <summary>
        /// Convert.ToInt32 throws on a non-numeric ID; the content DAO does the lookup.
        /// </summary>
        public int GetDocumentRevisionIDFromCID(string contentItemID)
        {
            return ContentDao.GetContentRevisionId(Convert.ToInt32(contentItemID));
        }

        /// <summary>
        /// Any null string argument writes NULL to its column, so passing null clears that setting.
        /// </summary>
        public void UpdateDocumentRendition(int documentID, string pageLayout, string pageSize, string pageOrientation, string renderColor, string penSettingsFile)
        {
            DbParameterCollection p = CreateDbParameters();
            string layout = p.AddWithValue(Util.Var("layout"), (object)pageLayout ?? DBNull.Value).ParameterName;
            string size = p.AddWithValue(Util.Var("psize"), (object)pageSize ?? DBNull.Value).ParameterName;
            string orientation = p.AddWithValue(Util.Var("orient"), (object)pageOrientation ?? DBNull.Value).ParameterName;
            string color = p.AddWithValue(Util.Var("color"), (object)renderColor ?? DBNull.Value).ParameterName;
            string pen = p.AddWithValue(Util.Var("pen"), (object)penSettingsFile ?? DBNull.Value).ParameterName;
            string doc = p.AddWithValue(Util.Var("doc"), documentID).ParameterName;
            ExecuteNonQuery(CommandType.Text, string.Format(
                "UPDATE Document SET PageLayout={0},PageSize={1},PageOrientation={2},RenderColor={3},PenSettingsFile={4} WHERE ID={5}",
                layout, size, orientation, color, pen, doc), p);
        }

        public void SetDocumentRenditionUpdated(string documentRevisionID, DateTime? renditionUpdated)
        {
            DbParameterCollection p = CreateDbParameters();
            // No date writes NULL; the revision ID text must be numeric.
            string updated = p.AddWithValue(Util.Var("updated"), renditionUpdated.HasValue ? (object)renditionUpdated.Value : DBNull.Value).ParameterName;
            string rev = p.AddWithValue(Util.Var("rev"), Convert.ToInt32(documentRevisionID)).ParameterName;
            ExecuteNonQuery(CommandType.Text, string.Format("UPDATE DocumentRevision SET RenditionUpdated={0} WHERE ID={1}", updated, rev), p);
        }

        public void DeleteAllRelationsForDocumentRevision(string revisionID)
        {
            DeleteAllRelationsForDocumentRevisionCore(revisionID);
        }

        public void DeleteAllRelationsForObjectTagRevision(string revisionID)
        {
            DeleteAllRelationsForObjectTagRevisionCore(revisionID);
        }

        /// <summary>
        /// Runs the subclass's SQL for the given content type with no parameters.
        /// </summary>
        public void ClearEmptyContentData(ContentDataType type)
        {
            ExecuteNonQuery(CommandType.Text, ClearEmptyContentDataCommand(type));
        }

        public void ClearEmptyFullTextIndex()
        {
            ExecuteNonQuery(CommandType.Text, ClearEmptyContentIndexCommand());
        }

        /// <summary>
        /// The copy of the document in the project, or null when the project holds none.
        /// </summary>
        public Document FindProjectCopy(string documentID, int projectID, List<String> propertyNames)
        {
            // A null or empty copy ID means the project holds no copy; otherwise the copy's
            // current revision is loaded.
            string copyID = FindProjectCopyID(documentID, projectID);
            return string.IsNullOrEmpty(copyID) ? null : GetDocumentRevision(copyID, null, null, propertyNames);
        }

        public List<int> GetMasterIDs(string documentID)
        {
            return GetMasterIDsCore(documentID);
        }

        #endregion

        #region Folders

        /// <summary>
        /// The folder of that name under the parent; made when missing. An existing folder takes
        /// the given global ID.
        /// </summary>
        public int EnsureFolderExistance(int areaID, int parentFolderID, string name, string globalID, int userID)
        {
            // Looks for a child of the parent with exactly this Name. A found folder keeps its ID
            // and is updated only when a global ID is given; otherwise the subclass creates a new
            // folder and its ID is returned.
            DbParameterCollection p = CreateDbParameters();
            string parent = p.AddWithValue(Util.Var("parent"), parentFolderID).ParameterName;
            string folderName = p.AddWithValue(Util.Var("fname"), name).ParameterName;
            object existing = ExecuteScalar(CommandType.Text, string.Format("SELECT ID FROM Folder WHERE ParentID={0} AND Name={1}", parent, folderName), p);

            // Handles both no row and a NULL ID.
            if (existing == null || existing == DBNull.Value)
            {
                return CreateNewFolderCore(areaID, parentFolderID, name, globalID, userID);
            }

            int folderID = Convert.ToInt32(existing);
            if (!string.IsNullOrEmpty(globalID))
            {
                UpdateFolderCore(folderID, parentFolderID, name, globalID);
            }
            return folderID;
        }

        /// <summary>
        /// The child folders of the parent, filtered, sorted and paged like other item lists.
        /// </summary>
        public FolderCollection GetFolders(String parentFolderID, Expression filter, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount)
        {
            // All folder property definitions are requested, so every folder column is available
            // to the builder.
            DbPropertyDefinitionCollection propertyDefinitions = ConfigurationDao.GetFolderPropertyDefinitions();
            List<string> propertyNames = propertyDefinitions.Select(pd => pd.Name).ToList();

            // parentFolderID must be numeric; the parent condition is ANDed in front of the
            // caller's filter.
            Expression parentFilter = Expression.Equal(Expression.Parameter(DtoProperty.ParentFolderID), Expression.Constant(Convert.ToInt32(parentFolderID)));
            filter = filter == null ? parentFilter : Expression.And(parentFilter, filter);
            // The subclass's default folder sort applies when none is given.
            sortDefinition = sortDefinition ?? GetDefaultFolderSortDefinition();

            DbParameterCollection parameters = CreateDbParameters();
            string commandText = Util.BuildFolderCommandText(propertyDefinitions, propertyNames, filter, parameters, sortDefinition, GetFolderTableOrViewName(), pageIndex, pageSize);

            var folders = new FolderCollection();
            foreach (var folder in QueryWithRowMapperDelegate(CommandType.Text, commandText, (reader, rowNum) => ExtractFolder(reader), parameters))
            {
                folders.Items.Add(folder);
            }

            if (calculateRowCount)
            {
                // The count text is built with its own parameter collection, separate from the one
                // the page query used.
                DbParameterCollection countParameters = CreateDbParameters();
                string countText = Util.BuildFolderRowCountCommandText(propertyDefinitions, propertyNames, filter, countParameters, sortDefinition, GetFolderTableOrViewName(), pageIndex, pageSize);
                folders.ActualRowCount = Convert.ToInt32(ExecuteScalar(CommandType.Text, countText, countParameters));
            }
            else
            {
                // Without a count the total is the number of folders on this page.
                folders.ActualRowCount = folders.Items.Count;
            }

            return folders;
        }

        public Folder GetFolder(string folderID)
        {
            // Null when no folder has the ID; the ID must be numeric.
            DbParameterCollection p = CreateDbParameters();
            string id = p.AddWithValue(Util.Var("fid"), Convert.ToInt32(folderID)).ParameterName;
            return QueryWithRowMapperDelegate(CommandType.Text,
                string.Format("SELECT ID, ParentID, Name, AreaID, CreationDate FROM Folder WHERE ID={0}", id),
                (reader, rowNum) => ExtractFolder(reader), p).FirstOrDefault();
        }

        /// <summary>
        /// The folder and its ancestors, the root first.
        /// </summary>
        public List<Folder> GetFolderHierarchy(string folderID)
        {
            // Walks up from the folder through GetParentFolderIDCore, inserting each at the front
            // so the root ends first; folder 7 with parent 3 and grandparent 1 gives [1, 3, 7].
            // The walk stops at an empty parent ID, a missing folder, or an ID already seen, which
            // ends any cycle.
            var hierarchy = new List<Folder>();
            var seen = new HashSet<string>();
            string current = folderID;

            while (!string.IsNullOrEmpty(current) && seen.Add(current))
            {
                Folder folder = GetFolder(current);
                if (folder == null)
                {
                    break;
                }
                hierarchy.Insert(0, folder);
                current = GetParentFolderIDCore(current);
            }

            return hierarchy;
        }

        public string GetFolderPath(string folderID)
        {
            return GetFolderPathCore(folderID);
        }

        /// <summary>
        /// Maps by column name, so the reader needs ID, ParentID, Name, AreaID and CreationDate;
        /// string.Empty and DateTime.MinValue are passed as defaults for Name and CreationDate.
        /// </summary>
        private Folder ExtractFolder(IDataReader reader)
        {
            return new Folder
            {
                ID = Util.GetIDAsString(reader, reader.GetOrdinal("ID")),
                ParentFolderID = Util.GetIDAsString(reader, reader.GetOrdinal("ParentID")),
                Name = Util.GetString(reader, reader.GetOrdinal("Name"), string.Empty),
                AreaID = Util.GetIDAsString(reader, reader.GetOrdinal("AreaID")),
                CreationDate = Util.GetDateTime(reader, reader.GetOrdinal("CreationDate"), DateTime.MinValue)
            };
        }

        #endregion
    }
}
