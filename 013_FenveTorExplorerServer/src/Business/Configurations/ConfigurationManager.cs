#region using...

using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.Logging;
using FenveTor.Supports;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.DatabaseItems;
using FenveTor.Explorer.Common.BusinessObjects.Dashboard;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.ExplorerServer.Business.Core;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Transactions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.ExplorerServer;
using FenveTor.ExplorerServer.Properties;

#endregion

namespace FenveTor.ExplorerServer.Business.Configurations {
	/// <summary>
	/// Provides business layer services relating to server configuration objects targeting declarative metadata.
	/// This includes metadata defining document types, property types, document references, document queries,
	/// and so on.
	/// </summary>
	public class ConfigurationManager : BusinessManagerBase, IConfigurationManager {
		#region Construction / destruction --------------------------------------------------------

		/// <summary>
		/// Initializes a new instance of the <see cref="ConfigurationManager"/> class.
		/// </summary>
		public ConfigurationManager(IDaoFacade daoFacade, ILogger logger)
			: base(daoFacade, logger) {
		}

		/// <summary>
		/// Gets the configured properties.
		/// </summary>
		/// <param name="mode">The mode.</param>
		/// <param name="repositoryLayoutConfiguration">The repository layout configuration.</param>
		/// <returns></returns>
		public List<PropertyDefinition> GetConfiguredProperties(BusinessObjectCategory mode, RepositoryLayoutConfiguration repositoryLayoutConfiguration) {

			// A transaction is opened instead of a context without one, so the lookup can join the
			// transaction of a caller such as a rebuild.
			using (base.BeginTransaction())
			{
				return ApplicationConfigurationDao.GetConfiguredProperties(mode, repositoryLayoutConfiguration);
			}
		}

		/// <summary>
		/// Gets the document property definitions.
		/// </summary>
		/// <param name="forDisplay">if set to <c>true</c> [for display].</param>
		public List<PropertyDefinition> GetDocumentPropertyDefinitions(Boolean forDisplay) {

			var allProperties = GetAllDocumentPropertyDefinitions();
			return GetPropertyDefinitionList(allProperties, forDisplay, false);
		}

		/// <summary>
		/// Gets the object tag property definitions.
		/// </summary>
        /// <param name="forDisplay">if set to <c>true</c> [for display].</param>
		public List<PropertyDefinition> GetObjectTagPropertyDefinitions(Boolean forDisplay) {
		    var allProperties = GetAllObjectTagPropertyDefinitions();
			return GetPropertyDefinitionList(allProperties, forDisplay, false);
		}

		/// <summary>
		/// Gets the folder property definitions.
		/// </summary>
		public List<PropertyDefinition> GetFolderPropertyDefinitions() {

			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetFolderPropertyDefinitions().ConvertToPropertyDefinitionCollection();
			}
		}

		/// <summary>
		/// Gets all document types.
		/// </summary>
		/// <returns></returns>
		public List<DocumentType> GetAllDocumentTypes() {

			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetAllDocumentTypes().ConvertToDocumentTypeCollection();
			}
		}

		/// <summary>
		/// Gets the document type.
		/// </summary>
		/// <param name="documentTypeName">Name of the document type.</param>
		/// <returns></returns>
		public DocumentType GetDocumentType(string documentTypeName) {

			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetDocumentType(documentTypeName).ConvertToDocumentType();
			}
		}

		/// <summary>
		/// Gets all object tag types.
		/// </summary>
		/// <returns></returns>
		public List<ObjectTagType> GetAllObjectTagTypes() {

			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetAllObjectTagTypes().ConvertToObjectTagTypeCollection();
			}
		}

		/// <summary>
		/// Gets all project types.
		/// </summary>
		/// <returns></returns>
		public List<AreaType> GetAllProjectTypes() {

			using (base.BeginDataContextWithoutTx())
			{
				// Area types with IsProject false are filtered out, so only project types are
				// returned.
				return ApplicationConfigurationDao.GetAllAreaTypes()
					.Where(t=> t.IsProject).ToList()
					.ConvertToAreaTypeCollection();
			}
		}

		/// <summary>
		/// Gets all document reference types.
		/// </summary>
		/// <returns></returns>
		public List<DocumentReferenceType> GetAllDocumentReferenceTypes() {

			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetAllDocumentReferenceTypes().ConvertToDocumentReferenceTypeCollection();
			}
		}

		/// <summary>
		/// Gets all object tag reference types.
		/// </summary>
		/// <returns>List of object tag reference types</returns>
		public List<ObjectTagReferenceType> GetAllObjectTagReferenceTypes() {

			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetAllObjectTagReferenceTypes().ConvertToObjectTagReferenceTypeCollection();
			}
		}

		/// <summary>
		/// Creates a new custom document property.
		/// </summary>
		/// <param name="propertyDefinition">The property definition.</param>
		public void CreateCustomDocumentProperty(PropertyDefinition propertyDefinition) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				// Override the request to create a "custom" property with a "System" property type.
				// Creating properties of type "System" is not valid for this type of server request
				propertyDefinition.PropertyType = PropertyType.Custom;

				ApplicationConfigurationDao.CreateDocumentProperty(propertyDefinition);
				tx.Commit();
			}
		}

		/// <summary>
		/// Creates the document type.
		/// </summary>
		/// <param name="docType">Type of the doc.</param>
		public void CreateDocumentType(DocumentType docType) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.CreateDocumentType(docType);
				tx.Commit();
			}
		}

		/// <summary>
		/// Creates the custom object tag property.
		/// </summary>
		/// <param name="propertyDefinition">The property definition.</param>
		public void CreateCustomObjectTagProperty(PropertyDefinition propertyDefinition) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				// Override the request to create a "custom" property with a "System" property type.
				// Creating properties of type "System" is not valid for this type of server request
				propertyDefinition.PropertyType = PropertyType.Custom;

				ApplicationConfigurationDao.CreateObjectTagProperty(propertyDefinition);
				tx.Commit();
			}
		}

		/// <summary>
		/// Creates the object tag type.
		/// </summary>
		/// <param name="tagType">Type of the tag.</param>
		public void CreateObjectTagType(ObjectTagType tagType) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.CreateObjectTagType(tagType);
				tx.Commit();
			}
		}

		/// <summary>
		/// Creates the document reference type.
		/// </summary>
		/// <param name="refType">Type of the ref.</param>
		public void CreateDocumentReferenceType(DocumentReferenceType refType) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.CreateDocumentReferenceType(refType);
				tx.Commit();
			}
		}

		/// <summary>
		/// Creates an object tag reference type.
		/// </summary>
		/// <param name="refType">The reference type to be created.</param>
		public void CreateObjectTagReferenceType(ObjectTagReferenceType refType) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.CreateObjectTagReferenceType(refType);
				tx.Commit();
			}
		}

		/// <summary>
		/// Gets the document property definition.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns></returns>
		public PropertyDefinition GetDocumentPropertyDefinition(string propertyName) {

			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetDocumentPropertyDefinition(propertyName);
			}
		}

		/// <summary>
		/// Gets the object tag property definition.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		public PropertyDefinition GetObjectTagPropertyDefinition(string propertyName) {

			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetObjectTagPropertyDefinition(propertyName);
			}
		}

		/// <summary>
		/// Updates the document property display name.
		/// </summary>
		/// <param name="propertyNames">The logical property names.</param>
		/// <param name="newDisplayNames">The new display names.</param>
		public void UpdateDocumentPropertyDisplayName(List<string> propertyNames, List<string> newDisplayNames) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.UpdateDocumentPropertyDisplayName(propertyNames, newDisplayNames);
				tx.Commit();
			}
		}

		/// <summary>
		/// Updates the document property.
		/// </summary>
		/// <param name="propertyDefs">The document property definitions.</param>
		public void UpdateDocumentProperty(List<PropertyDefinition> propertyDefs) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				// Every definition is validated before any is written, so one rejected entry
				// throws before the transaction commits and none of the batch is saved.
				foreach (var propertyDef in propertyDefs)
				{
					PropertyDefinition whatIsInDB = GetDocumentPropertyDefinition(propertyDef.Name);
					this.RaiseExceptionIfChangesNotAllowed(propertyDef, whatIsInDB);
				}

				// Writes happen only after the whole list has passed validation. Merging the two
				// loops would let earlier updates run before a later entry fails.
				foreach (var propertyDef in propertyDefs)
				{
					ApplicationConfigurationDao.UpdateDocumentProperty(propertyDef);
				}

				tx.Commit();
			}
		}

		/// <summary>
		/// Updates the document property Visibility.
		/// </summary>
		/// <param name="visibilityMap">The visibility map.</param>
		public void UpdateDocumentPropertyVisibility(Dictionary<string, bool> visibilityMap) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.UpdateDocumentPropertyVisibility(visibilityMap);
				tx.Commit();
			}
		}

		/// <summary>
		/// Updates the object tag property's display name.
		/// </summary>
		/// <param name="propertyNames">The logical property names.</param>
		/// <param name="newDisplayNames">The new display names.</param>
        public void UpdateObjectTagPropertyDisplayName(List<string> propertyNames, List<string> newDisplayNames) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.UpdateObjectTagPropertyDisplayName(propertyNames, newDisplayNames);
				tx.Commit();
			}
		}

		/// <summary>
		/// Updates the object tag property.
		/// </summary>
		/// <param name="propertyDefs">The property definitions.</param>
		public void UpdateObjectTagProperty(List<PropertyDefinition> propertyDefs) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				// Same two-pass rule as for document properties: validate all entries first, then
				// update.
				foreach (var propertyDef in propertyDefs)
				{
					PropertyDefinition whatIsInDB = GetObjectTagPropertyDefinition(propertyDef.Name);
					this.RaiseExceptionIfChangesNotAllowed(propertyDef, whatIsInDB);
				}

				foreach (var propertyDef in propertyDefs)
				{
					ApplicationConfigurationDao.UpdateObjectTagProperty(propertyDef);
				}

				tx.Commit();
			}
		}

		/// <summary>
		/// Checks one incoming definition against the stored one before any write. A property that
		/// is not stored is always rejected. Custom properties pass unchecked. System properties
		/// may not change IncludeInFullTextIndex, Length, or a ValuePrecision that the caller
		/// supplies.
		/// </summary>
		private void RaiseExceptionIfChangesNotAllowed(PropertyDefinition toBeSaved, PropertyDefinition whatIsInDB)
		{
			if (whatIsInDB == null)
			{
				throw new InvalidOperationException(string.Format("Property {0} is invalid.", toBeSaved.Name));
			}

			if (whatIsInDB.PropertyType != PropertyType.System)
			{
				return;
			}
			
			if (whatIsInDB.IncludeInFullTextIndex != toBeSaved.IncludeInFullTextIndex)
			{
				throw new InvalidOperationException(string.Format("'IncludeInFullTextIndex' can't be changed for {0}", whatIsInDB.DisplayName));
			}

			// A null ValuePrecision from the caller leaves the stored precision unchecked. Only a
			// non-null value that differs from the stored one is rejected.
			if (toBeSaved.ValuePrecision != null)
			{
				if (whatIsInDB.ValuePrecision != toBeSaved.ValuePrecision)
				{
					throw new InvalidOperationException(string.Format("'ValuePrecision' can't be changed for {0}", whatIsInDB.DisplayName));
				}
			}

			if (whatIsInDB.Length != toBeSaved.Length)
			{
				throw new InvalidOperationException(string.Format("'Length' can't be changed for {0}", whatIsInDB.DisplayName));
			}
		}

		/// <summary>
		/// Updates the document reference type's display name.
		/// </summary>
		/// <param name="typeName">Name of the type.</param>
		/// <param name="newDisplayName">The new display name.</param>
		/// <param name="isPart">The is part.</param>
		public void UpdateDocumentReferenceTypeDisplayName(string typeName, string newDisplayName, Boolean isPart) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.UpdateDocumentReferenceTypeDisplayName(typeName, newDisplayName, isPart);
				tx.Commit();
			}
		}

		/// <summary>
		/// Updates the object tag reference type display name.
		/// </summary>
		/// <param name="typeName">The type name.</param>
		/// <param name="newDisplayName">The new display name.</param>
		public void UpdateObjectTagReferenceTypeDisplayName(string typeName, string newDisplayName) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.UpdateObjectTagReferenceTypeDisplayName(typeName, newDisplayName);
				tx.Commit();
			}
		}

		/// <summary>
		/// Updates the document type's display name.
		/// </summary>
		/// <param name="typeName">Name of the type.</param>
		/// <param name="newDisplayName">The new display name.</param>
		public void UpdateDocumentTypeDisplayName(string typeName, string newDisplayName) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.UpdateDocumentTypeDisplayName(typeName, newDisplayName);
				tx.Commit();
			}
		}

		/// <summary>
		/// Updates the object tag type's display name.
		/// </summary>
		/// <param name="typeName">Name of the type.</param>
		/// <param name="newDisplayName">The new display name.</param>
		public void UpdateObjectTagTypeDisplayName(string typeName, string newDisplayName) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.UpdateObjectTagTypeDisplayName(typeName, newDisplayName);
				tx.Commit();
			}
		}

		/// <summary>
		/// Reloads configuration metadata from the database. This is called to synchronize the configuration metadata running in memory on the server with
		/// the configuration metadata stored in the database.
		/// </summary>
		public void ReloadConfiguration() {
			// This only invalidates the DAO facade caches. Fresh metadata is read from the
			// database on the next access.
			this.DaoFacade.InvalidateAllCache();
		}

		/// <summary>
		/// Gets the document pre condition expression.
		/// </summary>
		/// <param name="preconditionID">Name of the precondition.</param>
		/// <returns></returns>
		public Expression GetDocumentPreConditionExpression(string preconditionID) {
			Expression converted = null;
			using (base.BeginDataContextWithoutTx())
			{
				// The ID is matched case-insensitively against all document queries. An unknown ID
				// returns null, not an exception.
				DbQueryDefinition mydPrecondition = ApplicationConfigurationDao.GetAllDocumentQueries().Find(p => p.ID.Equals(preconditionID, StringComparison.OrdinalIgnoreCase));
				if (mydPrecondition != null)
					converted = Expression.Clone(mydPrecondition.Expression);
			}
			return converted;
		}

		/// <summary>
		/// Gets the object tag pre condition expression.
		/// </summary>
		/// <param name="preconditionID">Name of the precondition.</param>
		/// <returns></returns>
		public Expression GetObjectTagPreConditionExpression(string preconditionID) {

			Expression converted = null;
			using (base.BeginDataContextWithoutTx())
			{
				// Case-insensitive lookup over object tag queries. An unknown ID returns null, and
				// a match is returned as a clone.
				DbQueryDefinition mydPrecondition = ApplicationConfigurationDao.GetAllObjectTagQueries().Find(p => p.ID.Equals(preconditionID, StringComparison.OrdinalIgnoreCase));
				if (mydPrecondition != null)
					converted = Expression.Clone(mydPrecondition.Expression);
			}
			return converted;
		}

		/// <summary>
		/// Gets the area pre condition expression.
		/// </summary>
		/// <param name="preconditionID">Name of the precondition.</param>
		public Expression GetAreaPreConditionExpression(string preconditionID)
		{
			Expression converted = null;
			using (base.BeginDataContextWithoutTx())
			{
				// Case-insensitive lookup over area queries. An unknown ID returns null, and a
				// match is returned as a clone.
				DbQueryDefinition mydPrecondition = ApplicationConfigurationDao.GetAllAreaQueries().Find(p => p.ID.Equals(preconditionID, StringComparison.OrdinalIgnoreCase));
				if (mydPrecondition != null)
					converted = Expression.Clone(mydPrecondition.Expression);
			}
			return converted;
		}

		/// <summary>
		/// Gets all document queries.
		/// </summary>
		/// <returns></returns>
		public List<DocumentQueryDefinition> GetAllDocumentQueries() {

			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetAllDocumentQueries().ConvertToDocumentQueryDefinitionCollection();
			}
		}

		/// <summary>
		/// Gets all object tag queries.
		/// </summary>
		/// <returns>List of object tag queries</returns>
		public List<ObjectTagQueryDefinition> GetAllObjectTagQueries() {

			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetAllObjectTagQueries().ConvertToObjectTagQueryDefinitionCollection();
			}
		}

		/// <summary>
		/// Renames the document query.
		/// </summary>
		/// <param name="oldName">The old name.</param>
		/// <param name="newName">The new name.</param>
		public void RenameDocumentQuery(string oldName, string newName) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.RenameDocumentQuery(oldName, newName);
				tx.Commit();
			}
		}

		/// <summary>
		/// Renames the object tag query.
		/// </summary>
		/// <param name="oldName">The old name.</param>
		/// <param name="newName">The new name.</param>
		public void RenameObjectTagQuery(string oldName, string newName) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.RenameObjectTagQuery(oldName, newName);
				tx.Commit();
			}
		}

		/// <summary>
		/// Renames the area query.
		/// </summary>
		/// <param name="oldName">The old name.</param>
		/// <param name="newName">The new name.</param>
		public void RenameAreaQuery(string oldName, string newName)
		{
			using (DbWrappedTransactionBase tx = BeginTransaction())
			{
				ApplicationConfigurationDao.RenameAreaQuery(oldName, newName);

				tx.Commit();
			}
		}
		/// <summary>
		/// Creates the document query.
		/// </summary>
		/// <param name="query">The query.</param>
		public void CreateDocumentQuery(DocumentQueryDefinition query) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.CreateDocumentQuery(query);

				tx.Commit();
			}
		}

		/// <summary>
		/// Creates the object tag query.
		/// </summary>
		/// <param name="query">The query.</param>
		public void CreateObjectTagQuery(ObjectTagQueryDefinition query) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
                ApplicationConfigurationDao.CreateObjectTagQuery(query);

				tx.Commit();
			}
		}

		/// <summary>
		/// Creates the area query.
		/// </summary>
		/// <param name="query">The query.</param>
		public void CreateAreaQuery(AreaQueryDefinition query)
		{
			using (DbWrappedTransactionBase tx = BeginTransaction())
			{
				ApplicationConfigurationDao.CreateAreaQuery(query);
				
				tx.Commit();
			}
		}

		/// <summary>
		/// Updates the document query.
		/// </summary>
		/// <param name="query">The query.</param>
		public void UpdateDocumentQuery(DocumentQueryDefinition query) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.UpdateDocumentQuery(query);

				tx.Commit();
			}
		}

		/// <summary>
		/// Updates the object tag query.
		/// </summary>
		/// <param name="query">The query.</param>
		public void UpdateObjectTagQuery(ObjectTagQueryDefinition query) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.UpdateObjectTagQuery(query);

				tx.Commit();
			}
		}

		/// <summary>
		/// Deletes the document query.
		/// </summary>
		/// <param name="query">The query.</param>
		public void DeleteDocumentQuery(DocumentQueryDefinition query) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.RemoveDocumentQuery(query);

				tx.Commit();
			}
		}

		/// <summary>
		/// Deletes the object tag query.
		/// </summary>
		/// <param name="query">The query.</param>
		public void DeleteObjectTagQuery(ObjectTagQueryDefinition query) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.RemoveObjectTagQuery(query);

				tx.Commit();
			}
		}

		/// <summary>
		/// Deletes the area query.
		/// </summary>
		/// <param name="query">The query.</param>
		public void DeleteAreaQuery(AreaQueryDefinition query) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.RemoveAreaQuery(query);

				tx.Commit();
			}
		}

		/// <summary>
		/// Gets the document indexed properties.
		/// </summary>
		/// <returns></returns>
		public List<PropertyDefinition> GetDocumentIndexedProperties() {
			// Passing false keeps hidden properties, so an indexed property is included even when
			// it is hidden from configuration columns.
			return this.GetDocumentPropertyDefinitions(false).Where(p => p.IsIndexed).ToList();
		}

		/// <summary>
		/// Gets the area indexed properties.
		/// </summary>
		/// <returns></returns>
		public List<PropertyDefinition> GetAreaIndexedProperties()
		{
			return this.GetAreaPropertyDefinitions(false).Where(p => p.IsIndexed).ToList();
		}

		/// <summary>
		/// Gets the object tag indexed properties.
		/// </summary>
		/// <returns></returns>
		public List<PropertyDefinition> GetObjectTagIndexedProperties() {
			return this.GetObjectTagPropertyDefinitions(false).Where(p => p.IsIndexed).ToList();
		}

		/// <summary>
		/// Re-builds the index(es) for the specified document properties
		/// </summary>
		public void RebuildDocumentPropertyIndexes(RepositoryLayoutConfiguration repositoryLayoutConfiguration) {

			var propertyNames = GetDocumentIndexedProperties().Select(p => p.Name).ToList();
			this.RebuildDocumentPropertyIndexes(propertyNames, repositoryLayoutConfiguration);
		}

		public void UpdateStatisticsOnContentTables() {
			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				// A failure is only logged and then swallowed. Commit is skipped, so the work is
				// not committed, and callers see no exception.
				try
				{
					ApplicationConfigurationDao.UpdateStatisticsOnContentTables();

					tx.Commit();
				}
				catch (Exception ex)
				{
					Logger.WriteLog(ex.Message, LogCategory.Error, LogPriority.High);
				}
			}
		}
		/// <summary>
		/// Re-builds the full-text document property index.
		/// </summary>
		public void RebuildDocumentPropertyTextIndex() {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				try
				{
					ApplicationConfigurationDao.RebuildDocumentPropertyTextIndex();

					tx.Commit();
				}
				catch (Exception ex)
				{
					// On Oracle, the message adds the required-grant hint and is logged before it
					// is rethrown. Other providers rethrow with the plain message and no log
					// entry. In both cases the original exception is kept as the inner exception.
					if(tx.Category == DbProviderCategory.Oracle) {
						string oracleMessage = ExplorerServer.Properties.ExplorerServer.ERR_FailedToRebuildFTI + System.Environment.NewLine + ExplorerServer.Properties.ExplorerServer.ERR_GRANTEX_Required;
						Logger.WriteLog(oracleMessage, LogCategory.Error, LogPriority.High);
						throw new Exception(oracleMessage, ex);

					} else				
					throw new Exception(ExplorerServer.Properties.ExplorerServer.ERR_FailedToRebuildFTI, ex);
				}
			}
		}

		/// <summary>
		/// Re-builds the index(es) for the specified area properties
		/// </summary>
		/// <param name="repositoryLayoutConfiguration"></param>
		public void RebuildAreaPropertyIndexes(RepositoryLayoutConfiguration repositoryLayoutConfiguration)
		{
			var propertyNames = GetAreaIndexedProperties().Select(p => p.Name).ToList();

			this.RebuildAreaPropertyIndexes(propertyNames, repositoryLayoutConfiguration);
		}

		/// <summary>
		/// Re-builds the full-text area property index.
		/// </summary>
		public void RebuildAreaPropertyTextIndex()
		{
			using (DbWrappedTransactionBase tx = BeginTransaction())
			{
				try
				{
					ApplicationConfigurationDao.RebuildAreaPropertyTextIndex();

					tx.Commit();
				}
				catch (Exception ex)
				{
					// Oracle failures get the extra grant hint and a log entry. Other providers
					// rethrow with the plain message only.
					if (tx.Category == DbProviderCategory.Oracle)
					{
						string oracleMessage = ExplorerServer.Properties.ExplorerServer.ERR_FailedToRebuildFTI + Environment.NewLine + ExplorerServer.Properties.ExplorerServer.ERR_GRANTEX_Required;

						Logger.WriteLog(oracleMessage, LogCategory.Error, LogPriority.High);
						
						throw new Exception(oracleMessage, ex);

					}
					else
					{
						throw new Exception(ExplorerServer.Properties.ExplorerServer.ERR_FailedToRebuildFTI, ex);
					}
				}
			}
		}

		/// <summary>
		/// Re-builds the index(es) for the specified document properties
		/// </summary>
		/// <param name="propertyNames">The property names.</param>
		/// <param name="repositoryLayoutConfiguration"></param>
		public void RebuildDocumentPropertyIndexes(List<string> propertyNames, RepositoryLayoutConfiguration repositoryLayoutConfiguration) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				var properties = propertyNames;

				// With automatic index definition, the rebuild set is the configured properties
				// plus the requested names, all lower-cased and de-duplicated. For example,
				// configured {Title, Author} and requested {author, Status} give {title, author,
				// status}. With manual definition, the requested list is passed on unchanged.
				if (!tx.RepositoryConfig.DatabaseIndexingSettings.DefineIndexesManually)
				{
					// This call opens its own transaction inside the one already begun here.
					properties = GetConfiguredProperties(BusinessObjectCategory.Document, repositoryLayoutConfiguration).Select(p => p.Name.ToLower()).ToList();
					properties.AddRange(propertyNames.Select(p => p.ToLower()));
					properties = properties.Distinct().ToList();
				}

				IApplicationConfigurationDao dao = this.ApplicationConfigurationDao;
				// An empty or null list skips the DAO call, but the transaction is still
				// committed.
				if (properties != null && properties.Count > 0)
				{
					dao.RebuildDocumentPropertyIndexes(properties);
				}

				tx.Commit();
			}
		}

		/// <summary>
		/// Re-builds the index(es) for the specified area properties
		/// </summary>
		/// <param name="propertyNames">The property names.</param>
		/// <param name="repositoryLayoutConfiguration"></param>
		public void RebuildAreaPropertyIndexes(List<string> propertyNames, RepositoryLayoutConfiguration repositoryLayoutConfiguration)
		{
			using (DbWrappedTransactionBase tx = BeginTransaction())
			{
				var properties = propertyNames;

				// Same merge as for documents, but over the Area category: configured plus
				// requested names, lower-cased and made distinct.
				if (!tx.RepositoryConfig.DatabaseIndexingSettings.DefineIndexesManually)
				{
					properties = GetConfiguredProperties(BusinessObjectCategory.Area, repositoryLayoutConfiguration).Select(p => p.Name.ToLower()).ToList();
					properties.AddRange(propertyNames.Select(p => p.ToLower()));
					properties = properties.Distinct().ToList();
				}

				IApplicationConfigurationDao dao = ApplicationConfigurationDao;
				// An empty or null list skips the DAO call, but the transaction is still
				// committed.
				if (properties != null && properties.Count > 0)
				{
					dao.RebuildAreaPropertyIndexes(properties);
				}

				tx.Commit();
			}
		}


		/// <summary>
		/// Re-builds the index(es) for the specified object tag property
		/// </summary>
		public void RebuildObjectTagPropertyIndexes(RepositoryLayoutConfiguration repositoryLayoutConfiguration) {

			var propertyNames = GetObjectTagIndexedProperties().Select(p => p.Name).ToList();

			this.RebuildObjectTagPropertyIndexes(propertyNames, repositoryLayoutConfiguration);
		}

		/// <summary>
		/// Re-builds the full-text object tag property index.
		/// </summary>
		public void RebuildObjectTagPropertyTextIndex() {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				try
				{
					ApplicationConfigurationDao.RebuildObjectTagPropertyTextIndex();

					tx.Commit();
				}
				catch (Exception ex)
				{
					// Oracle failures get the extra grant hint and a log entry. Other providers
					// rethrow with the plain message only.
					if (tx.Category == DbProviderCategory.Oracle)
					{
						string oracleMessage = ExplorerServer.Properties.ExplorerServer.ERR_FailedToRebuildFTI + System.Environment.NewLine + ExplorerServer.Properties.ExplorerServer.ERR_GRANTEX_Required;
						Logger.WriteLog(oracleMessage, LogCategory.Error, LogPriority.High);
						throw new Exception(oracleMessage, ex);

					}
					else
						throw new Exception(ExplorerServer.Properties.ExplorerServer.ERR_FailedToRebuildFTI, ex);
				}
			}
		}

		/// <summary>
		/// Re-builds the index(es) for the specified object tag properties.
		/// </summary>
		/// <param name="propertyNames">The property names.</param>
		/// <param name="repositoryLayoutConfiguration"></param>
		public void RebuildObjectTagPropertyIndexes(List<string> propertyNames, RepositoryLayoutConfiguration repositoryLayoutConfiguration) {

			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				var properties = propertyNames;

				// Same merge as for documents, but over the ObjectTag category: configured plus
				// requested names, lower-cased and made distinct.
				if (!tx.RepositoryConfig.DatabaseIndexingSettings.DefineIndexesManually)
				{
					properties = GetConfiguredProperties(BusinessObjectCategory.ObjectTag, repositoryLayoutConfiguration).Select(p => p.Name.ToLower()).ToList();
					properties.AddRange(propertyNames.Select(p => p.ToLower()));
					properties = properties.Distinct().ToList();
				}

				IApplicationConfigurationDao dao = this.ApplicationConfigurationDao;
				// An empty or null list skips the DAO call, but the transaction is still
				// committed.
				if (properties != null && properties.Count > 0)
				{
					dao.RebuildObjectTagPropertyIndexes(properties);
				}

				tx.Commit();
			}
		}
		#endregion

		/// <summary>
		/// With forDisplay set, properties marked IsHiddenForConfigurationColumns are left out. The
		/// result is sorted by Name, and unusedForFilter is not read.
		/// </summary>
		private List<PropertyDefinition> GetPropertyDefinitionList(DbPropertyDefinitionCollection allProperties, Boolean forDisplay, Boolean unusedForFilter) {

			var definitions = new List<PropertyDefinition>();

			foreach (var property in allProperties)
			{
				// Hidden properties are dropped only in display mode. Non-display callers, such as
				// the indexed-property lookups, get every property.
				if (forDisplay && property.IsHiddenForConfigurationColumns)
					continue;
				definitions.Add(property.ConvertToPropertyDefinition());
			}

			return definitions.OrderBy(p => p.Name).ToList();
		}

		/// <summary>
		/// Gets the area property definition.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		public PropertyDefinition GetAreaPropertyDefinition(string propertyName)
		{
			return GetAllAreaPropertyDefinitions().GetPropertyDefinition(propertyName);
		}

		/// <summary>
		/// Gets the area property definitions.
		/// </summary>
		/// <param name="forDisplay">if set to <c>true</c> [for display].</param>
		public List<PropertyDefinition> GetAreaPropertyDefinitions(bool forDisplay)
		{
			var allProperties = GetAllAreaPropertyDefinitions();
			return GetPropertyDefinitionList(allProperties, forDisplay, false);
		}

		private DbPropertyDefinitionCollection GetAllDocumentPropertyDefinitions() {

			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetDocumentPropertyDefinitions();
			}
		}

		private DbPropertyDefinitionCollection GetAllObjectTagPropertyDefinitions() {

			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetObjectTagPropertyDefinitions();
			}
		}

		private DbPropertyDefinitionCollection GetAllAreaPropertyDefinitions()
		{
			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetAreaPropertyDefinitions();
			}
		}

		/// <summary>
		/// Creates the area custom property.
		/// </summary>
		/// <param name="propertyDefinition">The property definition.</param>
		public void CreateCustomAreaProperty(PropertyDefinition propertyDefinition)
		{
			using (DbWrappedTransactionBase tx = BeginTransaction())
			{
				// As for document and object tag properties, the caller's PropertyType is forced
				// to Custom, so System area properties cannot be created here.
				propertyDefinition.PropertyType = PropertyType.Custom;

				ApplicationConfigurationDao.CreateAreaProperty(propertyDefinition);
				
				tx.Commit();
			}
		}

		/// <summary>
		/// Creates the project type.
		/// </summary>
		/// <param name="areaType">The project type</param>
		public int CreateProjectType(AreaType areaType)
		{
			using (DbWrappedTransactionBase tx = BeginTransaction())
			{
				// The true argument is passed to CreateAreaType. The id it returns is handed back
				// only after the commit succeeds.
				int projectTypeId = ApplicationConfigurationDao.CreateAreaType(areaType, true);

				tx.Commit();

				return projectTypeId;
			}
		}

		/// <summary>
		/// Updates the area property's display name.
		/// </summary>
		/// <param name="propertyNames">The logical property names.</param>
		/// <param name="newDisplayNames">The new display names.</param>
		public void UpdateAreaPropertyDisplayName(List<string> propertyNames, List<string> newDisplayNames)
		{
			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.UpdateAreaPropertyDisplayName(propertyNames, newDisplayNames);

				tx.Commit();
			}
		}
		
		/// <summary>
		/// Updates the area property.
		/// </summary>
		/// <param name="propertyDefs">The property definitions.</param>
		public void UpdateAreaProperty(List<PropertyDefinition> propertyDefs)
		{
			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				// Same two-pass rule as for document properties: validate all entries first, then
				// update.
				foreach (var propertyDef in propertyDefs)
				{
					PropertyDefinition whatIsInDB = GetAreaPropertyDefinition(propertyDef.Name);
					this.RaiseExceptionIfChangesNotAllowed(propertyDef, whatIsInDB);
				}

				foreach (var propertyDef in propertyDefs)
				{
					ApplicationConfigurationDao.UpdateAreaProperty(propertyDef);
				}

				tx.Commit();
			}
		}

		/// <summary>
		/// Updates the area type display name.
		/// </summary>
		/// <param name="typeName">Name of the type.</param>
		/// <param name="newDisplayName">The new display name.</param>
		public void UpdateAreaTypeDisplayName(string typeName, string newDisplayName)
		{
			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.UpdateAreaTypeDisplayName(typeName, newDisplayName);

				tx.Commit();
			}
		}

		public List<AreaQueryDefinition> GetAllAreaQueries()
		{
			List<AreaQueryDefinition> queryDefinitions = new List<AreaQueryDefinition>();

			List<DbQueryDefinition> result = null;

			using (base.BeginDataContextWithoutTx())
			{
				result = ApplicationConfigurationDao.GetAllAreaQueries();
			}

			// A null DAO result gives an empty list rather than null.
			if (result != null)
			{
				foreach (DbQueryDefinition resultItem in result)
				{
					queryDefinitions.Add(resultItem.ConvertToAreaQueryDefinition());
				}
			}

			return queryDefinitions;
		}

		public void UpdateAreaQuery(AreaQueryDefinition query)
		{
			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				ApplicationConfigurationDao.UpdateAreaQuery(query);

				tx.Commit();
			}
		}

		/// <summary>
		/// Returns a list of the database objects
		/// </summary>
		/// <returns></returns>
		public List<DbItemDto> GetDatabaseObjects() {

			using (base.BeginDataContextWithoutTx())
			{
				return ApplicationConfigurationDao.GetDatabaseObjects();
			}
		}

		/// <summary>
		/// Execute the specified query returning the result
		/// </summary>
		/// <param name="queryText"></param>
        /// <param name="commit"></param>
        /// <param name="repositoryName"></param>
		/// <returns></returns>
		public List<QueryResult> ExecuteQueries(string repositoryName, string queryText, Boolean commit) {

			// Whether the statements are committed is left to the DAO through the commit flag.
			// This wrapper never calls Commit itself, and repositoryName is not read here.
			using (base.BeginTransaction())
			{
				return ApplicationConfigurationDao.ExecuteQueries(queryText, commit);
			}
		}


		/// <summary>
		/// Deletes the document type.
		/// </summary>
		/// <param name="name">Name</param>
		public void DeleteDocumentType(string name) {

			using (DbWrappedTransactionBase tx = BeginTransaction())
			{
				ApplicationConfigurationDao.DeleteDocumentType(name);

				tx.Commit();
			}
		}

		/// <summary>
		/// Deletes the object tag type.
		/// </summary>
		/// <param name="name">Name</param>
		public void DeleteObjectTagType(string name) {

			using (DbWrappedTransactionBase tx = BeginTransaction())
			{
				ApplicationConfigurationDao.DeleteObjectTagType(name);

				tx.Commit();
			}
		}

		/// <summary>
		/// Deletes the Project type.
		/// </summary>
		/// <param name="name">Name</param>
		public void DeleteAreaType(string name)
		{
			using (DbWrappedTransactionBase tx = BeginTransaction())
			{
				// This passes the name to DeleteAreaType.
				ApplicationConfigurationDao.DeleteAreaType(name);

				tx.Commit();
			}
		}

		/// <summary>
		/// Deletes the document reference type.
		/// </summary>
		/// <param name="name">Name</param>
		public void DeleteDocumentReferenceType(string name) {

			using (DbWrappedTransactionBase tx = BeginTransaction())
			{
				ApplicationConfigurationDao.DeleteDocumentReferenceType(name);

				tx.Commit();
			}
		}

		/// <summary>
		/// Deletes the object tag reference type.
		/// </summary>
		/// <param name="name">Name</param>
		public void DeleteObjectTagReferenceType(string name) {

			using (DbWrappedTransactionBase tx = BeginTransaction())
			{
				ApplicationConfigurationDao.DeleteObjectTagReferenceType(name);

				tx.Commit();
			}
		}
		
		/// <summary>
		/// Gets the dashboard widgets.
		/// </summary>
		/// <returns></returns>
		public List<Widget> GetDashboardWidgets()
		{
			using (base.BeginDataContextWithoutTx())
			{
				return StatisticsDao.GetDashboardWidgets();
			}
		}

		/// <summary>
		/// Triggers the statistics collection.
		/// </summary>
		public void TriggerStatisticsCollection()
		{
			using (DbWrappedTransactionBase tx = base.BeginTransaction())
			{
				// Statistics collection runs inside a transaction and is committed only if the DAO
				// call returns without throwing.
				StatisticsDao.TriggerStatisticsCollection();

				tx.Commit();
			}
		}
	}
}
