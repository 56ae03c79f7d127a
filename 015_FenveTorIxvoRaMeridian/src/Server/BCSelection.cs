using System;
using System.Collections.Generic;
using System.Linq;

using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Provides lists of documents and folders. 
    /// Lists can be selected manually or computed by special functions. 
    /// </summary>
    public class BCSelection : BCRepositoryObject
    {
        /// <summary>
        /// The selection interface is kept as handed over.
        /// </summary>
        private readonly IAMSelection _theSelection;
        /// <summary>
        /// The set operations below also read the other selection through this accessor, so both
        /// operands must still be undisposed.
        /// </summary>
        internal IAMSelection TheSelection { get { ThrowIfDisposed(); return _theSelection; } }
        private BCSelection(IAMSelection objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theSelection = objectToWrap;
        }
        /// <summary>
        /// Limits the selected documents to those referenced with at least one of 
        /// the specified relationships.
        /// </summary>
        /// <param name="selection">
        /// [in] Selected relationships set.
        /// </param> 
        public void CrossSection(BCSelection selection) 
        {
            // Checked in the wrapper so the caller gets a clear argument error instead of a COM
            // failure.
            if (selection == null) throw new ArgumentNullException("selection");
            // Changes this selection in place; the argument selection is only read.
            TheSelection.CrossSection((AMSelection)selection.TheSelection); 
        }
        /// <summary>
        /// Gets or sets the display name of this selection. 
        /// </summary>
        public string DisplayName { get { return TheSelection.DisplayName; } set { TheSelection.DisplayName = value; } }
        /// <summary>
        /// Gets the object ID of this selection. 
        /// </summary>
        public string ID { get { return TheSelection.ID; } }
        /// <summary>
        /// Merges this selection with the one passed as parameter. 
        /// </summary>
        /// <param name="selection">
        /// [in] Other selection.
        /// </param>
        public void Merge(BCSelection selection) 
        {
            // The same guard applies to all three set operations.
            if (selection == null) throw new ArgumentNullException("selection");
            // The result of the merge replaces this selection's contents; nothing new is returned.
            TheSelection.Merge((AMSelection)selection.TheSelection); 
        }
        /// <summary>
        /// A BSTR indicating the name of the selection.
        /// </summary>
        public string Name { get { return TheSelection.Name; } }
        /// <summary>
        /// Subtracts documents from the selection. 
        /// </summary>
        /// <param name="selection">
        /// [in] Selection containing documents to subtract.
        /// </param>
        public void Subtract(BCSelection selection) 
        {
            // Subtracting leaves only the documents that are not in the argument selection.
            if (selection == null) throw new ArgumentNullException("selection");
            TheSelection.Subtract((AMSelection)selection.TheSelection); 
        }
       
        /// <summary>
        /// Gets a collection containing all documents included in the selection. 
        /// </summary>
        /// <returns>
        /// A collection containing all documents included in the selection. 
        /// </returns>
        public BCCollection<BCDocument> Documents()
        {
            // The defaults are all properties and sorting by display name.
            return Documents(null, SortKind.SO_DISPLAYNAME);            
        }
        /// <summary>
        /// Gets a collection containing all documents included in the selection. 
        /// </summary>
        /// <param name="propertyDefs">
        /// [in] A collection containing the property definitions of the document properties 
        /// that shall be considered. 
        /// Only the property values of these document properties are read, cached, 
        /// and can be obtained using AMDocument.get_CachedPropValues. 
        /// Use null for the selection to adopt the property values of 
        /// all existing, readable document properties.
        /// </param>
        /// <returns>
        /// A collection containing all documents included in the selection. 
        /// </returns>
        public BCCollection<BCDocument> Documents(BCCollectionBase<BCPropertyDef> propertyDefs)
        {
            // The default sort order is by display name, the same as for the parameterless
            // overload.
            return Documents(propertyDefs, SortKind.SO_DISPLAYNAME); 
        }
        /// <summary>
        /// Gets a collection containing all documents included in the selection and sorts it
        /// </summary>
        /// <param name="propertyDefs">
        /// [in] A collection containing the property definitions of the document properties 
        /// that shall be considered. 
        /// Only the property values of these document properties are read, cached, 
        /// and can be obtained using AMDocument.get_CachedPropValues. 
        /// Use null for the selection to adopt the property values of 
        /// all existing, readable document properties.
        /// </param>
        /// <param name="sortOn">
        /// [in] Specifies whether the results shall be sorted and which KIND of 
        /// order relation shall be used.
        /// </param>
        /// <returns>
        /// A collection containing all documents included in the selection. 
        /// The descriptor of this collections is marked with ItemCountUnknown (at least as long
        /// as the selection remains unchanged).
        /// </returns>
        public BCCollection<BCDocument> Documents(BCCollectionBase<BCPropertyDef> propertyDefs, SortKind sortOn)
        {
            // A null property list is passed to the server as null, which tells it to read all
            // readable properties.
            return new BCCollection<BCDocument>(TheSelection.get_Documents(propertyDefs == null ? null : propertyDefs.TheCollectionBase, (int)sortOn), Repository.GetWrapperFactory<BCDocument>());
        }
        /// <summary>
        /// Gets a collection containing all documents included in the selection.
        /// </summary>
        /// <param name="propertyDefFullNames">
        /// [in] A collection containing the full names of the existing property definitions 
        /// of the document properties that shall be considered. 
        /// Only the property values of these document properties are read, cached, 
        /// and can be obtained using AMDocument.get_CachedPropValues. 
        /// Use null for the selection to adopt the property values of 
        /// all readable document properties.
        /// </param>
        public BCCollection<BCDocument> Documents(IEnumerable<string> propertyDefFullNames)
        {
            // Names that cannot be found make the call fail, because the strict flag is the
            // default for this overload.
            return Documents(propertyDefFullNames, PropertyDefFlags.eFailIfPDNotFound, SortKind.SO_DISPLAYNAME);
        }
        /// <summary>
        /// Gets all documents included in the selection.
        /// </summary>
        /// <param name="propertyDefIDsOrFullNames">
        /// [in] Collection containing the object IDs of existing property 
        /// definitions or full names of existing property definitions 
        /// (VBA: String) of the document properties that shall be considered.
        /// Only the property values of these document properties are read and can 
        /// be obtained later. 
        /// Use empty Variant or Nothing to denote all properties in the considered documents.
        /// </param>
        /// <param name="flags">
        /// [in] Specifies whether to ignore non-existing property IDs or
        /// non-existing property definition names.
        /// </param>
        /// <returns>
        /// A collection AMReadOnlySelectedDocuments containing all documents 
        /// included in the selection.
        /// </returns>
        public BCCollection<BCDocument> Documents(IEnumerable<string> propertyDefIDsOrFullNames, PropertyDefFlags flags)
        {
            // Only the sort order is defaulted here; the caller's flags decide how unknown names
            // are handled.
            return Documents(propertyDefIDsOrFullNames, flags, SortKind.SO_DISPLAYNAME);
        }
        /// <summary>
        /// Gets a collection containing all documents included in the selection.
        /// </summary>
        /// <param name="propertyDefIDsOrFullNames">
        /// [in] Collection containing the object IDs of existing property 
        /// definitions or full names of existing property definitions 
        /// (VBA: String) of the document properties that shall be considered.
        /// Only the property values of these document properties are read and can 
        /// be obtained later. 
        /// Use empty Variant or Nothing to denote all properties in the considered documents.
        /// </param>
        /// <param name="flags">
        /// [in] Specifies whether to ignore non-existing property IDs or
        /// non-existing property definition names.
        /// </param>
        /// <param name="sortOn">
        /// [in] Specifies whether the results shall be sorted and which KIND of 
        /// order relation shall be used.
        /// </param>
        /// <returns>
        /// A collection AMReadOnlySelectedDocuments containing all documents 
        /// included in the selection. 
        /// The descriptor of this collection is marked with ItemCountUnknown (at least as long
        /// as the selection remains unchanged).
        /// </returns>
        public BCCollection<BCDocument> Documents(IEnumerable<string> propertyDefIDsOrFullNames, PropertyDefFlags flags, SortKind sortOn)
        {
            // The name-based query exists only on the second selection interface, which is queried
            // on each call.
            IAMSelection2 selection = Utils.QueryInterface<IAMSelection2>(TheSelection);
            // The names are turned into an array, because the COM method takes them as a by-ref
            // variant.
            object propDefIDsOrNames = Utils.ConvertCollectionToArray(propertyDefIDsOrFullNames);
            // The flags and sort kind are passed as plain integers, as the interop signature
            // requires.
            return new BCCollection<BCDocument>(selection.get_Documents2(ref propDefIDsOrNames, (int)flags, (int)sortOn), Repository.GetWrapperFactory<BCDocument>());
        }
    }
}
