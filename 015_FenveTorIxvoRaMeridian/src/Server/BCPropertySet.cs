namespace FenveTor.IxvoRa.Meridian.Server {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Interop = FenveTor.IxvoRa.Interop;

    /// <summary>
    ///   Represents a <see cref="BCPropertySet"/> object.</summary>
    public partial class BCPropertySet : BCRepositoryObject, IEnumerable<BCPropertyDef> {
        private readonly Interop.AMOm.IAMPropertySet2 _thePropertySet;
        internal Interop.AMOm.IAMPropertySet2 ThePropertySet { get { ThrowIfDisposed(); return _thePropertySet; } }

        /// <summary>
        /// The constructor is private, so instances come only from the repository wrapper factory,
        /// which reaches it by reflection.
        /// </summary>
        private BCPropertySet(Interop.AMOm.IAMPropertySet objectToWrap, BCRepository repository)
            : base(objectToWrap, repository) {
            // Queried once up to IAMPropertySet2; Export below needs IAMPropertySet3 and queries
            // for it on each access.
            _thePropertySet = Utils.QueryInterface<Interop.AMOm.IAMPropertySet2>(objectToWrap);
        }

        /// <summary>
        ///   Gets or sets the display name associated with this object.</summary>
        public string DisplayName {
            get { return ThePropertySet.DisplayName; }
            set { ThePropertySet.DisplayName = value; }
        }

        /// <summary>
        ///   Returns a specific property definition in the collection, based on the name of the property.</summary>
        /// <seealso cref="PropertyDefs"/>
        public BCPropertyDef GetPropertyDefWithName(string name) {
            Interop.AMOm.AMPropertyDef propertyDef = ThePropertySet.GetPropertyDefWithName(name);
            return Repository.GetWrapper<BCPropertyDef>(propertyDef);
        }

        /// <summary>
        ///   Gets the name of the specified property set.</summary>
        public string Name {
            get { return ThePropertySet.Name; }
        }

        /// <overloads>
        ///   Creates a new property definition.</overloads>
        /// <summary>
        ///   Creates a new property definition, given the name of the property and type of effectivity</summary>
        /// <exception cref="T:System:InvalidOperationException">
        ///   The specified property definition name is not unique.</exception>
        public BCPropertyDef NewPropertyDef(string name) {
            // Overload the vault module (009) calls: a global (unversioned) property.
            return NewPropertyDef(name, PropertyEffectivityKind.PET_GLOBAL);
        }

        public BCPropertyDef NewPropertyDef(string name, PropertyEffectivityKind effectivityKind) {
            // Name uniqueness is enforced by the server, not checked here.
            return Repository.GetWrapper<BCPropertyDef>(ThePropertySet.NewPropertyDef(name, (FenveTor.IxvoRa.Interop.AMOm.AMPROPERTYEFFECTIVITYTYPES)effectivityKind));
        }

        /// <summary>
        ///   Creates a new property definition, given the name of the property, type of effectivity, and value type.</summary>
        /// <exception cref="T:System:InvalidOperationException">
        ///   The specified property definition name is not unique.</exception>
        public BCPropertyDef NewPropertyDef(string name, PropertyEffectivityKind effectivityKind, PropertyValueKind type) {
            return Repository.GetWrapper<BCPropertyDef>(ThePropertySet.NewPropertyDefEx(name, (FenveTor.IxvoRa.Interop.AMOm.AMPROPERTYEFFECTIVITYTYPES)effectivityKind, (FenveTor.IxvoRa.Interop.AMOm.AMPROPERTYTYPES)type));
        }

        /// <summary>
        ///   Gets the object's ID.</summary>
        /// <remarks>
        ///   Each typed object has an ID (or object ID) which is unique within the context of the Repository tree.
        ///   Do not confuse this with the <see cref="BCFSObject.GlobalID"/> property.</remarks>
        public string ID {
            // Backed by ObjectID on the COM side, exposed as ID to match the other wrappers.
            get { return ThePropertySet.ObjectID; }
        }

        /// <summary>
        ///   Gets the collection of property definitions for the specified property set.</summary>
        /// <remarks>
        ///   The <see cref="GetPropertyDefWithName"/> method is available for getting a specific property definition
        ///   in the collection.</remarks>
        /// <seealso cref="GetEnumerator"/>
        public BCCollection<BCPropertyDef> PropertyDefs {
            // A new collection wrapper is built on each read, so enumerating twice asks the server
            // twice.
            get { return new BCCollection<BCPropertyDef>(ThePropertySet.PropertyDefs, Repository.GetWrapperFactory<BCPropertyDef>()); }
        }

        /// <summary>
        ///   Enumerates the collection of property definitions for the specified property set.</summary>
        public IEnumerator<BCPropertyDef> GetEnumerator() {
            // Enumeration goes through PropertyDefs, so it sees the definitions as they are at the
            // moment it is called.
            return PropertyDefs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        /// <exclude/>
        public bool Export {
            // Both get and set query IAMPropertySet3 each time, so a set without it fails only
            // when Export is used.
            get { return Utils.QueryInterface<Interop.AMOm.IAMPropertySet3>(ThePropertySet).Export; }
            set { Utils.QueryInterface<Interop.AMOm.IAMPropertySet3>(ThePropertySet).Export = value; }
        }
    }
}
