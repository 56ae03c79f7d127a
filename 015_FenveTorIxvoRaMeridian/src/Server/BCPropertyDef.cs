namespace FenveTor.IxvoRa.Meridian.Server {
    using System;
    using Interop = FenveTor.IxvoRa.Interop;

    /// <summary>
    ///   Represents a <see cref="BCPropertyDef"/> object.</summary>
    public partial class BCPropertyDef : BCRepositoryObject {
        /// <summary>
        /// The wrapper holds the DAMPropertyDef2 view queried once at construction, so every member
        /// below needs that interface.
        /// </summary>
        private readonly Interop.AMOm.DAMPropertyDef2 _thePropertyDef;
        internal Interop.AMOm.DAMPropertyDef2 ThePropertyDef { get { ThrowIfDisposed(); return _thePropertyDef; } }

        /// <exclude/>
        [CLSCompliant(false)]
        protected internal BCPropertyDef(Interop.AMOm.AMPropertyDef objectToWrap, BCRepository repository)
            : base(objectToWrap, repository) {
            _thePropertyDef = Utils.QueryInterface<Interop.AMOm.DAMPropertyDef2>(objectToWrap);
        }

        /// <summary>
        ///   Gets or sets the display name of the property definition.</summary>
        public string DisplayName {
            get { return ThePropertyDef.DisplayName; }
            set { ThePropertyDef.DisplayName = value; }
        }

        /// <summary>
        ///   The object's ID.</summary>
        /// <remarks>
        ///   Do not confuse this with the <see cref="BCRepositoryObject.GlobalID"/> property.
        ///   <para>
        ///   IDs are unique within the context of the Repository tree. This means that every Project must have an
        ///   ID that is unique within its sliblings and parents, and every object within a Project must have an
        ///   ID that is unique within the Project. For this reason, the ID of the CProject object from Project
        ///   Definition 1 can safely match the ID of the CFolder inside Project 1A created from it, because Project 1
        ///   and Project 1A live in different Project trees.</para></remarks>
        public string ID {
            get { return ThePropertyDef.ID; }
        }

        /// <summary>
        ///   Gets or sets the length of values associated with the property definition.</summary>
        public short Length {
            get { return ThePropertyDef.Length; }
            set { ThePropertyDef.Length = value; }
        }

        /// <summary>
        ///   Gets or sets the storage location for values associated with the property definition.</summary>
        public PropertyLocationKind Location {
            get { return (PropertyLocationKind)ThePropertyDef.Location; }
            set { ThePropertyDef.Location = (int)value; }
        }

        /// <summary>
        ///   Gets the name of the property definition.</summary>
        public string Name {
            get { return ThePropertyDef.Name; }
        }

        /// <summary>
        ///   Gets or sets type of effectivity for the property definition.</summary>
        public PropertyEffectivityKind PropertyEffectivityType {
            get { return (PropertyEffectivityKind)ThePropertyDef.PropertyEffectivityType; }
            set { ThePropertyDef.PropertyEffectivityType = (FenveTor.IxvoRa.Interop.AMOm.AMPROPERTYEFFECTIVITYTYPES)value; }
        }

        /// <summary>
        ///   Gets the the property set that owns the specified property definition.</summary>
        public BCPropertySet PropertySet {
            // Each read makes a fresh wrapper request through the repository instead of caching
            // the set.
            get { return Repository.GetWrapper<BCPropertySet>(ThePropertyDef.PropertySet); }
        }

        /// <summary>
        ///   Gets the fully qualified name of the property definition.</summary>
        /// <remarks>
        ///   The fully qualified name consists of the name if the owning property set, a dot, and the name of
        ///   the property definition, as in "CBaseObject.PDIdentification."</remarks>
        public string FullName {
            get {
                Interop.AMOm.AMPropertySet propertySet = ThePropertyDef.PropertySet;
                // The property set COM object is fetched only to read its name and is released at
                // once, so each read does not leave a reference open.
                using ((IDisposable) propertySet) {
                    // For example, set "CBaseObject" and definition "PDIdentification" give
                    // "CBaseObject.PDIdentification".
                    return String.Format("{0}.{1}", ((Interop.AMOm.IAMPropertySet) propertySet).Name, ThePropertyDef.Name);
                }
            }
        }

        /// <summary>
        ///   Gets or sets value type for values associated with the property definition.</summary>
        public PropertyValueKind Type {
            get { return (PropertyValueKind)ThePropertyDef.Type; }
            set { ThePropertyDef.Type = (FenveTor.IxvoRa.Interop.AMOm.AMPROPERTYTYPES)value; }
        }

        /// <summary>
        ///   Gets the default value for property definition.</summary>
        /// <remarks>
        ///   The default value is determined based on the value of <see cref="Type"/>.
        ///
        ///   <list type="table">
        ///     <listheader><term>Member name</term><description>Description</description></listheader>
        ///     <item><term><see cref="PropertyValueKind"/> <see cref="String"/></term>
        ///         <description>An empty string (length 0).</description></item>
        ///     <item><term><see cref="PropertyValueKind"/> <see cref="Long"/></term>
        ///         <description>Zero.</description></item>
        ///     <item><term><see cref="PropertyValueKind"/>.<see cref="Double"/></term>
        ///         <description>Zero.</description></item>
        ///     <item><term><see cref="PropertyValueKind"/>.<see cref="Boolean"/></term>
        ///         <description>False.</description></item>
        ///     <item><term><see cref="PropertyValueKind"/>.<see cref="Date"/></term>
        ///         <description>Zero length string.</description></item>
        ///     <item><term><see cref="PropertyValueKind"/>.<see cref="Currency"/></term>
        ///         <description>Zero</description></item>
        ///   </list></remarks>
        public object DefaultValue {
            // The value comes back untyped; its runtime type follows Type, so callers must cast by
            // that.
            get { return ThePropertyDef.get_DefaultValue(); }
        }
    }
}
