using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a document class, a metadata description of a specific document type.
    /// </summary>
    public class BCClass : BCRepositoryObject
    {
        /// <summary>
        /// Holds the typed class interface; the base class keeps the same object untyped.
        /// </summary>
        private readonly FenveTor.IxvoRa.Interop.AMOm.IAMClass _theClass;
        internal FenveTor.IxvoRa.Interop.AMOm.IAMClass TheClass
        {
            get
            {
                ThrowIfDisposed();
                return _theClass;
            }
        }

        /// <summary>
        /// Private; instances come from the repository's wrapper factory.
        /// </summary>
        private BCClass(FenveTor.IxvoRa.Interop.AMOm.IAMClass objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theClass = objectToWrap;
        }

        /// <summary>
        /// Gets or sets the display name (alias) for a document class.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return TheClass.DisplayName;
            }
            set
            {
                TheClass.DisplayName = value;
            }
        }

        /// <summary>
        /// Gets the SQL name of the document class.
        /// </summary>
        public string Name
        {
            get
            {
                return TheClass.Name;
            }
        }

        /// <summary>
        /// Gets a unique ID for the document class.
        /// </summary>
        public string ID
        {
            get
            {
                // The ID is read from the COM ClassID property, a string.
                return TheClass.ClassID;
            }
        }

        /// <summary>
        /// Gets the extension with the specified name.
        /// </summary>
        public BCComRef GetUIExtensionWithName(string name)
        {
            // The COM result is passed to GetWrapper without a null check, so whether an unknown
            // name gives null or an exception depends on GetWrapper and the server.
            return Repository.GetWrapper<BCComRef>(TheClass.GetUIExtensionWithName(name));
        }

        /// <summary>
        /// Returns a collection of component reference objects whose extension type ID matches the specified value.
        /// </summary>
        /// <remarks>
        /// For more information about the possible extension type values, see <see cref="BCComRef.TypeID"/>.
        /// </remarks>
        public BCReadOnlyCollection<BCComRef> GetUIExtensionsWithTypeID(string typeID)
        {
            // Each call builds a new read-only wrapper over the collection the COM call returns.
            return new BCReadOnlyCollection<BCComRef>(TheClass.GetUIExtensionsWithTypeID(typeID), Repository.GetWrapperFactory<BCComRef>());
        }

        /// <summary>
        /// Gets the collection of UI extension components defined for a particular document class.
        /// </summary>
        public BCCollection<BCComRef> UIExtensions
        {
            get
            {
                // Unlike the lookups above, this returns a BCCollection rather than a read-only
                // collection.
                return new BCCollection<BCComRef>(TheClass.UIExtensions, Repository.GetWrapperFactory<BCComRef>());
            }
        }
    }
}
