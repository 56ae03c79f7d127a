using System;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a COM Reference, which  stores general information but not the actual implementation of the class.
    /// </summary>
    public class BCComRef : BCRepositoryObject
    {
        private readonly IAMComRef _theComRef;

        internal IAMComRef TheComRef
        {
            get
            {
                ThrowIfDisposed();
                return _theComRef;
            }
        }

        private BCComRef(IAMComRef objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theComRef = objectToWrap;
        }

        /// <summary>
        /// Gets/sets COM Ref's name.
        /// </summary>
        public string DisplayName
        {
            get { return TheComRef.DisplayName; }
            set { TheComRef.DisplayName = value; }
        }

        /// <summary>
        /// Gets/sets COM Ref's CLSID.
        /// </summary>
        public string CLSID
        {
            get { return TheComRef.CLSID; }
            set { TheComRef.CLSID = value; }
        }

        /// <summary>
        /// Gets/sets COM Ref's code base.
        /// </summary>
        public string CodeBase
        {
            get { return TheComRef.CodeBase; }
            set { TheComRef.CodeBase = value; }
        }

        /// <summary>
        /// Gets/sets COM Ref's file version.
        /// </summary>
        public string FileVersion
        {
            get { return TheComRef.FileVersion; }
            set { TheComRef.FileVersion = value; }
        }

        /// <summary>
        /// Gets/sets COM Ref's flags.
        /// </summary>
        public ComRefFlags Flags
        {
            get { return (ComRefFlags)TheComRef.Flags; }
            set { TheComRef.Flags = (int)value; }
        }

        /// <summary>
        /// Gets COM Ref's name.
        /// </summary>
        public string Name
        {
            get { return TheComRef.Name; }
        }

        /// <summary>
        /// Gets COM Ref's ID.
        /// </summary>
        public string ID
        {
            // The ID comes from the persisted object's LongID through IPersistAMObject, not from
            // IAMComRef, so it needs that interface as well.
            get { return Utils.QueryInterface<IPersistAMObject>(TheComRef).AMObject.LongID; }
        }

        /// <summary>
        /// Gets classes assigned to this COM Ref.
        /// </summary>
        public BCReadOnlyCollection<BCClass> OwningClasses
        {
            // Read-only because the owning classes are fixed on the class side; property sets
            // below use a modifiable collection.
            get { return new BCReadOnlyCollection<BCClass>(TheComRef.OwningClasses, Repository.GetWrapperFactory<BCClass>()); }
        }

        /// <summary>
        /// Gets Property Sets assigned to this COM Ref.
        /// </summary>
        public BCCollection<BCPropertySet> PropertySets
        {
            get { return new BCCollection<BCPropertySet>(TheComRef.PropertySets, Repository.GetWrapperFactory<BCPropertySet>()); }
        }

        /// <summary>
        /// Gets/sets COM Ref's type ID.
        /// </summary>
        public string TypeID
        {
            get { return TheComRef.TypeID; }
            set { TheComRef.TypeID = value; }
        }
    }
}
