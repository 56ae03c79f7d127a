using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a work list.
    /// </summary>
    public class BCWorkList : BCRepositoryObject
    {
        private readonly IAMWorkList4 _theWorkList;

        internal new IAMWorkList4 TheWorkList
        {
            get
            {
                ThrowIfDisposed();
                return _theWorkList;
            }
        }

        /// <summary>
        /// Construction fails if the COM object does not support the version 4 work list interface.
        /// </summary>
        private BCWorkList(IAMWorkList objectToWrap, BCRepository repository) : base(objectToWrap, repository)
        {
            _theWorkList = Utils.QueryInterface<IAMWorkList4>(objectToWrap);
        }

        public void AddDocument(BCDocument document)
        {
            // A null document is passed to COM as null.
            TheWorkList.AddDocument((AMDocument)document?.TheDocument);
        }

        public void AddDocumentWithComment(string message, BCDocument document)
        {
            TheWorkList.AddDocumentWithComment(message, (AMDocument)document?.TheDocument);
        }

        public string EmailAddress
        {
            get { return TheWorkList.EmailAddress; }
            set { TheWorkList.EmailAddress = value; }
        }

        public string ID
        {
            get { return TheWorkList.ID; }
        }

        public string Initials
        {
            get { return TheWorkList.Initials; }
            set { TheWorkList.Initials = value; }
        }

        public void RemoveDocument(BCDocument document)
        {
            TheWorkList.RemoveDocument((AMDocument)document?.TheDocument);
        }

        public string User
        {
            get { return TheWorkList.User; }
        }

        public string UserFullName
        {
            get { return TheWorkList.UserFullName; }
        }

        /// <summary>
        /// Returns a <see cref="BCReadOnlyCollection{BCDocument}"/> object of <see cref="BCDocument"/> objects in the work list that includes the specified properties.
        /// </summary>
        public BCReadOnlyCollection<BCDocument> Documents()
        {
            // Passing null for propertyDefs leaves the choice of properties to the COM call.
            return Documents(null, SortKind.SO_DISPLAYNAME);
        }

        /// <summary>
        /// Returns a <see cref="BCReadOnlyCollection{BCDocument}"/> object of <see cref="BCDocument"/> objects in the work list that includes the specified properties.
        /// </summary>
        /// <param name="propertyDefs">An array of BCPropertyDef objects that describes the properties to be included in the returned collection.Specify at least one property in your property array.</param>
        public BCReadOnlyCollection<BCDocument> Documents(BCCollectionBase<BCPropertyDef> propertyDefs)
        {
            return Documents(propertyDefs, SortKind.SO_DISPLAYNAME);
        }

        /// <summary>
        /// Returns a <see cref="BCReadOnlyCollection{BCDocument}"/> object of <see cref="BCDocument"/> objects in the work list that includes the specified properties.
        /// </summary>
        /// <param name="propertyDefs">An array of BCPropertyDef objects that describes the properties to be included in the returned collection.Specify at least one property in your property array.</param>
        /// <param name="sortOn">Use SO_DISPLAYNAME to sort the collection by display name, SO_ITEMORDER to sort by the order stored in the object, and SO_NONE to sort by AMID.</param>
        public BCReadOnlyCollection<BCDocument> Documents(BCCollectionBase<BCPropertyDef> propertyDefs, SortKind sortOn)
        {
            // A null propertyDefs is passed through as null. Each call builds a new collection.
            return new BCReadOnlyCollection<BCDocument>(TheWorkList.get_Documents(propertyDefs?.TheCollectionBase, (int)sortOn), Repository.GetWrapperFactory<BCDocument>());
        }
    }
}
