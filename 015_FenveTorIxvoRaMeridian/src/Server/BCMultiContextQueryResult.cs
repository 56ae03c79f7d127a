namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;
    using FenveTor.IxvoRa.Interop.AMEdm;
    using FenveTor.IxvoRa.Interop.AMOm;
    using FenveTor.IxvoRa.Meridian.Internal;

    /// <summary>
    /// Contains the multi context query results for a specific query.
    /// <para>For more information, see <see cref="BCMultiContextQuery.Execute(BCRepositoryObject[])"/>.</para>
    /// </summary>
    public class BCMultiContextQueryResult : DisposableObject
    {
        /// <summary>
        /// Stored as the newer IAMMultiContextQueryResult2, because GetDocuments2 exists only on
        /// that interface.
        /// </summary>
        private readonly IAMMultiContextQueryResult2 _theMultiContextQueryResult;
        private readonly BCRepository _repository;

        internal IAMMultiContextQueryResult2 TheMultiContextQueryResult
        {
            get 
            {
                ThrowIfDisposed();
                return _theMultiContextQueryResult;
            }
        }

        /// <summary>
        /// Private; instances come from the repository's wrapper factory.
        /// </summary>
        private BCMultiContextQueryResult(IAMMultiContextQueryResult objectToWrap, BCRepository repository)
            : base((object)objectToWrap)
        {
            // The repository is required because the document and work area wrappers are made
            // through its factories.
            if (repository == null)
                throw new ArgumentNullException("repository");

            this._repository = repository;
            // Fails at construction when the COM object does not support the newer interface.
            _theMultiContextQueryResult = Utils.QueryInterface<IAMMultiContextQueryResult2>(objectToWrap);
        }

        /// <summary>
        /// Gets the repository associated with this object.
        /// </summary>
        public BCRepository Repository
        {
            get 
            {
                ThrowIfDisposed();
                return _repository;
            }
        }

        /// <summary>
        /// Gets the documents that match query criteria for a specific context area based on document submission status.
        /// </summary>
        /// <param name="contextID">
        /// The context ID (workarea/folder/table ID).
        /// </param>
        public BCReadOnlyCollection<BCDocument> GetDocuments(string contextID)
        {
            // Defaults to including submitted documents.
            return GetDocuments(contextID, true);
        }

        /// <summary>
        /// Gets the documents that match query criteria for a specific context area based on document submission status.
        /// </summary>
        /// <param name="contextID">
        /// The context ID (workarea/folder/table ID).
        /// </param>
        /// <param name="includeSubmitted">
        /// <b>True</b> all documents, or <b>False</b> for only unsubmitted documents.
        /// </param>
        public BCReadOnlyCollection<BCDocument> GetDocuments(string contextID, bool includeSubmitted)
        {
            // GetDocuments returns all matching documents and GetDocuments2 only the unsubmitted
            // ones.
            var tableViewRoCollection = includeSubmitted
                ? TheMultiContextQueryResult.GetDocuments(contextID)
                : TheMultiContextQueryResult.GetDocuments2(contextID);

            // A null result is replaced with a table view collection from the repository's
            // section, so callers always receive a collection.
            if (tableViewRoCollection == null)
            {
                // The section is released once the collection has been obtained; the collection
                // itself stays in use afterwards.
                using (var section = Utils.QueryInterface<IPersistAMSection>(Repository.TheRepository).AMSection)
                    tableViewRoCollection = Utils.QueryInterface<AMTableViewROCollection>(section.GetTableViewCollection(1));
            }

            return new BCReadOnlyCollection<BCDocument>(tableViewRoCollection, Repository.GetWrapperFactory<BCDocument>());
        }

        /// <summary>
        /// Gets all the work areas in the hierarchy just below the parent container.
        /// </summary>
        /// <param name="parentContextID">
        /// ID of the repository, workarea, table or folder.
        /// </param>
        /// <returns>
        /// NOTE: When hierarchy change is enabled, an empty collection is returned if no relevant work areas are found in the top layer of the hierarchy.
        /// </returns>
        public BCReadOnlyCollection<BCRepositoryObject> GetWorkAreas(string parentContextID)
        {
            return new BCReadOnlyCollection<BCRepositoryObject>(TheMultiContextQueryResult.GetWorkAreas(parentContextID),
                Repository.GetWrapperFactory<BCRepositoryObject>());
        }

        /// <summary>
        /// Gets all the top-level work areas in a repository.
        /// </summary>
        public BCReadOnlyCollection<BCRepositoryObject> GetAllWorkAreas()
        {
            return new BCReadOnlyCollection<BCRepositoryObject>(TheMultiContextQueryResult.GetAllWorkAreas(), Repository.GetWrapperFactory<BCRepositoryObject>());
        }

        /// <summary>
        /// Gets the top-level work areas with restricted access.
        /// </summary>
        public BCReadOnlyCollection<BCRepositoryObject> GetRestrictedWorkAreas()
        {
            return new BCReadOnlyCollection<BCRepositoryObject>(TheMultiContextQueryResult.GetRestrictedWorkAreas(), Repository.GetWrapperFactory<BCRepositoryObject>());
        }
    }
}
