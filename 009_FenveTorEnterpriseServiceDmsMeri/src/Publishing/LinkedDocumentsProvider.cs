/*
 * Builds the list of documents related to a publish work item's source document, reading them
 * through a Meridian repository transaction. GetLinkedEntities loads the exact source revision,
 * then picks one of two lookups by the configured relation type: document references of the
 * configured types and directions, or a search for documents whose configured property compares
 * against the source document's own value of it. Both lookups return only document IDs.
 * GetLinkedEntities opens each ID in its own transaction and records the ID, version ID and a
 * relative vault path. All options are read from the adapter's publishing configuration through
 * the Settings property.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Meridian;
using FenveTor.EnterpriseService.Dms.Meridian.Properties;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.Publisher;
using FenveTor.Publisher.Metadata;

namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing
{
    internal sealed class LinkedDocumentsProvider
    {
        private readonly SourceAdapter _sourceAdapter;

        public LinkedDocumentsProvider(SourceAdapter sourceAdapter)
        {
            if (sourceAdapter == null)
            {
                throw new ArgumentNullException("sourceAdapter");
            }

            _sourceAdapter = sourceAdapter;
        }

        /// <summary>
        /// Returns an empty collection when the chosen lookup finds nothing. An unknown relation
        /// type throws NotSupportedException before any document is opened.
        /// </summary>
        public Collection<DmsEntity> GetLinkedEntities(PublishWorkItem workItem)
        {
            var linkedEntities = new Collection<DmsEntity>();

            using (var repository = this._sourceAdapter.CreateMeridianTransaction(false))
            {
                // We need the specific version of the document otherwise we will get incorrect references.
                var sourceDocument = Utils.GetDocumentVersion(
                    (BCDocument)repository.GetFSObject(workItem.Source.ID),
                    workItem.Source.RevisionID);

                IEnumerable<string> linkedDocumentIDs;
                switch (Settings.RelationType)
                {
                    case EntityRelationKind.Reference:
                        linkedDocumentIDs = GetLinkedByReference(workItem, sourceDocument);
                        break;
                    case EntityRelationKind.Property:
                        linkedDocumentIDs = GetLinkedByProperty(workItem, sourceDocument);
                        break;

                    default:
                        throw new NotSupportedException(Settings.RelationType.ToString());
                }

                // IDs are not deduplicated, so a document found both as incoming and outgoing, or
                // under two reference types, yields two entities.
                foreach (var id in linkedDocumentIDs)
                {
                    using (var linkedDocument = (BCDocument)repository.GetFSObject(id))
                    {
                        // The revision recorded is the VersionID of the document as returned by
                        // GetFSObject for its ID. No version is selected here, as it is for the
                        // source document.
                        var entity = new DmsEntity
                        {
                            ID = linkedDocument.ID,
                            RevisionID = linkedDocument.Versionable.VersionID,
                            VaultPath = PublishPath.ToRelativePath(linkedDocument.Path, null)
                        };

                        linkedEntities.Add(entity);
                    }
                }
            }

            return linkedEntities;
        }

        /// <summary>
        /// Loops over each configured reference type name and queries the given revision once per
        /// direction flag that is set. With both flags set, each type is queried twice. With
        /// neither set, nothing is added. The found count per type and direction goes to the work
        /// item's log.
        /// </summary>
        private IEnumerable<string> GetLinkedByReference(PublishWorkItem workItem, BCDocument document)
        {
            Action<string> writeLog = message => workItem.WriteLog(_sourceAdapter, message);
            var linked = new Collection<string>();

            // The using block disposes the repository reached through the document when the loop
            // ends.
            using (var repository = document.Versionable.Repository)
            {
                var docRefTypes = repository.Environment.DocRefTypes;

                // Find references by all specified document reference types.
                foreach (var referenceTypeName in Settings.ReferenceTypeNames)
                {
                    var referenceType = docRefTypes[referenceTypeName];
                    BCReadOnlyCollection<BCDocument> searchResults;

                    // Get incoming references
                    if (Settings.ReferenceDirection.HasFlag(RelationReferenceFlags.Incoming))
                    {
                        searchResults = document.IncomingDocuments(referenceType, false);
                        for (int i = 0; i < searchResults.RowCount; i++)
                        {
                            // Only the row's ID is taken here. The documents themselves are opened
                            // later by GetLinkedEntities.
                            linked.Add(searchResults.GetRowAMID(i));
                        }

                        writeLog(string.Format(DmsMeridianResources.Log_FoundIncomingDocumentsByRef, searchResults.RowCount, referenceType.DisplayName));
                    }

                    // Get outgoing references
                    if (Settings.ReferenceDirection.HasFlag(RelationReferenceFlags.Outgoing))
                    {
                        searchResults = document.OutgoingDocuments(referenceType, false);
                        for (int i = 0; i < searchResults.RowCount; i++)
                        {
                            linked.Add(searchResults.GetRowAMID(i));
                        }

                        writeLog(string.Format(DmsMeridianResources.Log_FoundOutgoingDocumentsByRef, searchResults.RowCount, referenceType.DisplayName));
                    }
                }
            }

            return linked;
        }

        /// <summary>
        /// Finds documents whose configured property is equal or not equal to the source document's
        /// value of that property. The source document's own ID is excluded from the result.
        /// </summary>
        private IEnumerable<string> GetLinkedByProperty(PublishWorkItem workItem, BCDocument document)
        {
            Action<string> writeLog = message => workItem.WriteLog(_sourceAdapter, message);
            var linked = new Collection<string>();

            var environment = document.Repository.Environment;
            var documentID = document.ID;

            // Get the metadata definition for the link property.        
            var linkMetaDataDef = _sourceAdapter.GetMetaDataDefinitions()
                .FirstOrDefault(md => string.Equals(md.Name, Settings.PropertyName, StringComparison.OrdinalIgnoreCase));

            // The property name is matched case-insensitively against the adapter's definitions.
            // If nothing matches, the lookup stops before any query is built.
            if (linkMetaDataDef == null)
            {
                throw new InvalidOperationException(string.Format(
                    DmsMeridianResources.InvalidOperation_LinkPropertyNotFound, Settings.PropertyName));
            }

            // Determine the property value of the source document.
            var searchQuery = document.Repository.NewSearchQuery();
            var propertyFilter = searchQuery.NewPropertyFilter();

            // The definition name must have the form "Set.Property". For "Doc.Number", the set is
            // "Doc" and the property is "Number". A name without a dot throws
            // IndexOutOfRangeException on the next line.
            var propertySetName = linkMetaDataDef.Name.Split('.')[0];
            var propertyName = linkMetaDataDef.Name.Split('.')[1];
            propertyFilter.Property = environment.PropertySets[propertySetName].PropertyDefs[propertyName];

            BCReadOnlyCollection<BCDocument> searchResults;

            using (var repository = document.Versionable.Repository)
            {
                // Only the link definition is requested, so the first returned value is the
                // source's link value. It is converted to a string for the filter.
                var metaData = _sourceAdapter.ReadMetaData(repository, document, new[] { linkMetaDataDef });
                propertyFilter.Value = Convert.ToString(metaData[0].Value);
            }

            writeLog.Invoke(string.Format(DmsMeridianResources.Log_LinkPropertyValue, Convert.ToString(propertyFilter.Value)));

            // Determine the operator.
            switch (Settings.PropertyOperator)
            {
                // Only Equal and NotEqual are mapped. Any other operator throws before the query
                // runs.
                case RelationPropertyOperatorKind.Equal:
                    propertyFilter.Operator = OperatorKind.OP_equal;
                    break;
                case RelationPropertyOperatorKind.NotEqual:
                    propertyFilter.Operator = OperatorKind.OP_not_equal;
                    break;
                default:
                    throw new NotSupportedException(Settings.PropertyOperator.ToString());
            }

            // Perform the query.
            searchResults = document.Repository.ExecuteQuery(searchQuery);
            for (int i = 0; i < searchResults.RowCount; i++)
            {
                var otherID = searchResults.GetRowAMID(i);
                // Under Equal, the source document matches its own value, so it is skipped. IDs
                // are compared case-insensitively.
                if (string.Equals(documentID, otherID, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                linked.Add(otherID);
            }

            return linked;
        }

        /// <summary>
        /// Read through the adapter on each access rather than stored, so every call sees the
        /// adapter's current configuration.
        /// </summary>
        private EntityRelationProviderSettings Settings
        {
            get { return _sourceAdapter.PublishingConfiguration.MerdianAdaptorSettings.Relations; }
        }
    }
}
