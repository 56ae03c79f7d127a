/*
 * Describes a COM object model to .NET so managed code can call the native components and read
 * their flag values. Almost everything here is a declaration. The enums are mostly bit masks or
 * small sequential codes passed to and from the native side. The structs fix byte layouts for
 * marshaling. The classes and interfaces carry extern members with no managed body, so each call
 * crosses into COM. The runtime converts object parameters to VARIANT, strings to BSTR, and
 * failing HRESULTs to exceptions. Privileges from AMUserRoleClass comes back as the collection
 * type that AMTableViewCollectionClass implements.
 */
namespace FenveTor.IxvoRa.Interop.AMOm {
    /// <summary>
    /// The five named modes are negative, and SO_DESCENDING is the single bit 1 &lt;&lt; 30. In
    /// two's complement each value from -1 to -5 already has bit 30 set, so OR-ing SO_DESCENDING
    /// into one of them leaves it unchanged. For example, -2 | 0x40000000 is still -2.
    /// </summary>
    [System.Runtime.InteropServices.Guid("67CB6CAE-B4AD-11D1-A75C-002018345407")]
    public enum AMTABLESORTING : int {
        
        SO_NONE = -1,
        
        SO_INTERNALNAME = -2,
        
        SO_DISPLAYNAME = -3,
        
        SO_DESC_INTERNALNAME = -4,
        
        SO_DESC_DISPLAYNAME = -5,
        
        /// <summary>
        /// 1073741824 is 0x40000000, the highest bit below the sign bit, so the constant is
        /// positive.
        /// </summary>
        SO_DESCENDING = 1073741824,
    }
    
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("67CB6C15-B4AD-11D0-A75C-002018345407")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces("FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollectionEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public partial class AMTableViewCollectionClass : AMOm.IAMTableViewCollection, AMOm.AMTableViewCollection, AMOm.IAMTableViewCollectionEvents_Event, AMOm.IAMTableView, System.Collections.IEnumerable {
        
        /// <summary>
        /// Like every member of this class, Count is an InternalCall extern with no managed body,
        /// and the runtime forwards the call to the wrapped COM object. Its DispId 1610743808 is
        /// 0x60020000. Add, Remove, Tag and Move use the 0x6003xxxx range instead.
        /// ComSourceInterfaces lets managed handlers subscribe to the collection's events through
        /// IAMTableViewCollectionEvents_Event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        public virtual extern int Count();
        
        /// <summary>
        /// DispId 0 makes Item the default member, so late-bound callers can write collection(key)
        /// without naming it. Key travels by reference as a VARIANT, so any automation type can be
        /// passed, and the native side decides which kinds it accepts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object Item([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Key);
        
        /// <summary>
        /// DispId -4 marks the native enumerator member. The custom marshaler wraps the returned
        /// IEnumVARIANT as a managed IEnumerator, which is what lets foreach walk the collection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cust" +
            "omMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// Only Item is required. Key, Before and After carry OptionalAttribute, so C# callers of
        /// this COM type may leave them out, and the runtime then sends a missing-argument VARIANT.
        /// Each argument is marshaled as a VARIANT, so values of mixed types are allowed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        public virtual extern void Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Item, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Key, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Before, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object After);
        
        /// <summary>
        /// The Key VARIANT is handed over unchanged, and a native failure surfaces as a
        /// COMException carrying the returned HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        public virtual extern void Remove([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Key);
        
        /// <summary>
        /// get_Tag and set_Tag share DispId 1610809346 and are marked SpecialName, forming one
        /// indexed Tag property. C# cannot declare a named indexed property, so the two accessors
        /// appear as plain methods, and the key must be passed to both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object get_Tag([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Key);
        
        /// <summary>
        /// The arguments are key first, then the new tag value, both as VARIANTs; swapping them
        /// would send the tag as the key.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        public virtual extern void set_Tag([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Key, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Tag);
        
        /// <summary>
        /// PositionShift is a plain 32-bit int passed by value, unlike Key, which travels as a
        /// VARIANT by reference.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809348)]
        public virtual extern void Move([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Key, [System.Runtime.InteropServices.InAttribute()] int PositionShift);
        
        /// <summary>
        /// The result is a VARIANT turned into object by the standard marshaler. VT_EMPTY arrives
        /// as null and VT_NULL as DBNull.Value, so callers should check for both before casting.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetRowColumn([System.Runtime.InteropServices.InAttribute()] int row, [System.Runtime.InteropServices.InAttribute()] int column);
        
        /// <summary>
        /// The returned BSTR becomes a managed string, and a null BSTR arrives as a null reference
        /// rather than an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetRowAMID([System.Runtime.InteropServices.InAttribute()] int row);
        
        /// <summary>
        /// Takes the same row argument as GetRowAMID and returns a BSTR marshaled the same way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetRowClassID([System.Runtime.InteropServices.InAttribute()] int row);
        
        /// <summary>
        /// Returns one VARIANT for a block of rows, starting at StartRow and covering NumberOfRows.
        /// Whatever kind comes back is converted by the standard marshaler; a SAFEARRAY, for
        /// instance, arrives as a managed array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetMultipleRowColumns([System.Runtime.InteropServices.InAttribute()] int StartRow, [System.Runtime.InteropServices.InAttribute()] int NumberOfRows);
    }
    
    /// <summary>
    /// DefaultMemberAttribute names Name as the default member for reflection and late binding. The
    /// class, however, implements IAMUserRole2's properties explicitly, so Name, DisplayName,
    /// Privileges and Assignments are reachable from C# only after casting to IAMUserRole2.
    /// GetDependentsList and PrepareForRemove stay public on the class itself.
    /// </summary>
    [System.Runtime.InteropServices.Guid("67CB6C30-B4AD-11D0-A75C-002018345407")]
    [System.Reflection.DefaultMemberAttribute("Name")]
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AMUserRoleClass : AMOm.IAMUserRole, AMOm.AMUserRole, AMOm.IAMUserRole2 {
        
        /// <summary>
        /// Name is read-only and arrives as a BSTR converted to string.
        /// </summary>
        extern string FenveTor.IxvoRa.Interop.AMOm.IAMUserRole2.Name {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The setter passes the new value in as a BSTR, and the getter returns one. A native error
        /// on either side throws a COMException.
        /// </summary>
        extern string FenveTor.IxvoRa.Interop.AMOm.IAMUserRole2.DisplayName {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Returns AMTableViewCollection, the writable collection type with Add, Remove, Move and
        /// Tag. The FSource flag marks the returned object as an event source, which matches the
        /// events AMTableViewCollectionClass declares.
        /// </summary>
        extern AMOm.AMTableViewCollection FenveTor.IxvoRa.Interop.AMOm.IAMUserRole2.Privileges {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Unlike Privileges, this returns AMTableViewROCollection, a separate collection type, and
        /// it also carries the FSource flag.
        /// </summary>
        extern AMOm.AMTableViewROCollection FenveTor.IxvoRa.Interop.AMOm.IAMUserRole2.Assignments {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The returned interface pointer is wrapped by the runtime, so the caller gets an
        /// IAMCompoundItemQuery runtime callable wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMOm.IAMCompoundItemQuery GetDependentsList();
        
        /// <summary>
        /// Takes no arguments and returns nothing, so a failure shows up only as a COMException
        /// raised from the HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PrepareForRemove();
    }
    
    /// <summary>
    /// Apart from COMREF_NONE, each member is a distinct power of two, so members combine with |.
    /// For example, COMREF_NOPAGES | COMREF_NOCOMMANDS is 6, and COMREF_NONE (0) means no bit is
    /// set.
    /// </summary>
    [System.Runtime.InteropServices.Guid("67CB6CB2-B4AD-11D0-A75C-002018345407")]
    public enum COMREF_FLAGS : int {
        
        COMREF_NONE = 0,
        
        COMREF_ISBEHAVIOR = 1,
        
        COMREF_NOPAGES = 2,
        
        COMREF_NOCOMMANDS = 4,
        
        COMREF_LOGIC = 8,
        
        COMREF_DO_NOT_CREATE = 16,
    }
    
    /// <summary>
    /// The three privileges are bits 1, 2 and 4, so all three together make 7. There is no zero
    /// member, so an empty mask has no name.
    /// </summary>
    [System.Runtime.InteropServices.Guid("D25318A5-D039-4DCD-9C0E-CD7FEA9DFF2B")]
    public enum CONFIGURABLE_WORKFLOW_PRIVILEGES : int {
        
        CONFIGURABLE_WORKFLOW_PRIVILEGE_REASSIGN = 1,
        
        CONFIGURABLE_WORKFLOW_PRIVILEGE_REROUTE_WITHIN = 2,
        
        CONFIGURABLE_WORKFLOW_PRIVILEGE_REROUTE_WITHIN_FROM_SCRIPT = 4,
    }
    
    /// <summary>
    /// There is no zero member and no FlagsAttribute. default(CTX_FLAGS) is therefore an unnamed 0,
    /// and a combination such as 1 | 2 prints as "3" from ToString.
    /// </summary>
    [System.Runtime.InteropServices.Guid("67CB6CB1-B4AD-11D0-A75C-002018345407")]
    public enum CTX_FLAGS : int {
        
        CTXF_MAINTAINHISTORY = 1,
        
        CTXF_RETAINHISTORY = 2,
        
        CTXF_WIMOFF = 4,
    }
    
    /// <summary>
    /// A hidden dual dispatch interface whose only member is the enumerator. The new modifier hides
    /// IEnumerable.GetEnumerator, so foreach binds to the COM member with DispId -4 and its
    /// IEnumVARIANT marshaler.
    /// </summary>
    [System.Runtime.InteropServices.Guid("67CB6CA6-B4AD-11D0-A75C-002018345407")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDual) 
                | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    [System.Runtime.InteropServices.ComImport()]
    public interface DAMActiveObject : System.Collections.IEnumerable {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, Cust" +
            "omMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// For an imported COM interface the runtime maps members to vtable slots in declaration order.
    /// Inserting or reordering members here, including the set-before-get accessor pairs, would
    /// make calls land on the wrong native function.
    /// </summary>
    [System.Runtime.InteropServices.Guid("77CB6B0F-B4AD-11D0-A75C-002018345407")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.ComImport()]
    public interface DAMObjectSecurity {
        
        /// <summary>
        /// Takes the security data by reference as a VARIANT, paired with get_ObjectSecurityData
        /// just below it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_ObjectSecurityData([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ObjectSecurityData);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_ObjectSecurityData();
        
        /// <summary>
        /// The property is read-only and returns the AMACCESSRIGHTS enum directly, with no VARIANT
        /// conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        AMOm.AMACCESSRIGHTS ObjectAccessRights {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This and the following members are keyed by a Role string sent as a BSTR, so each role
        /// has its own custom data slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_CustomSecurityData([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Role, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object CustomSecurityData);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_CustomSecurityData([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Role);
        
        /// <summary>
        /// IndexerName exposes this indexer as a property called CustomAccessRights to other
        /// languages, while C# reads it as security[role]. It has a getter only.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("CustomAccessRights")]
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        AMOm.AMACCESSRIGHTS this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Role] {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Inheritance data is stored per Role, mirroring the custom-data pair above. The accessors
        /// are SpecialName methods because C# allows only one indexer per type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_InheritanceSecurityData([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Role, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object InheritanceSecurityData);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_InheritanceSecurityData([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Role);
        
        /// <summary>
        /// Takes the same Role key and returns the inheritance access rights as AMACCESSRIGHTS. It
        /// is a SpecialName method rather than a second indexer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        AMOm.AMACCESSRIGHTS get_InheritanceAccessRights([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Role);
    }
    
    /// <summary>
    /// Zero means operational, and every other member is a separate bit. A value such as 20 (4 |
    /// 16) equals neither member, so callers should test with (state &amp; X) != 0 rather than ==.
    /// </summary>
    [System.Runtime.InteropServices.Guid("CB09A726-970C-4BA8-A394-744473AD8538")]
    public enum DATASTORE_OPERATION_STATES : int {
        
        DATASTORE_OPERATIONAL = 0,
        
        DATASTORE_UPGRADING = 1,
        
        DATASTORE_REPAIRING = 2,
        
        DATASTORE_NEED_BACKUP = 4,
        
        DATASTORE_BACKUP_FAILED = 8,
        
        DATASTORE_NEED_REINDEX = 16,
    }
    
    /// <summary>
    /// The members are sequential codes from 0 to 4, not bits, so compare them with ==. Because
    /// DATASTORE_VERSION_CANNOTREAD is 0, an uninitialized value reads as that state.
    /// </summary>
    [System.Runtime.InteropServices.Guid("F9BB0040-C93B-4197-8D35-516844E47144")]
    public enum DATASTORE_VERSION_STATES : int {
        
        DATASTORE_VERSION_CANNOTREAD = 0,
        
        DATASTORE_VERSION_TOO_SMALL = 1,
        
        DATASTORE_VERSION_TOO_BIG = 2,
        
        DATASTORE_VERSION_OK = 3,
        
        DATASTORE_VERSION_UNDEFINED = 4,
    }
    
    [System.Runtime.InteropServices.Guid("090C93B6-967A-4B64-B5D2-28DEAE762453")]
    public enum DOCREF_PRIVILEGES : int {
        
        /// <summary>
        /// 128 is bit 7, the only bit this enum names.
        /// </summary>
        DOCREF_PRIVILEGE_CREATE_REFERENCES_MANUALLY = 128,
    }
    
    /// <summary>
    /// The members cover bits 0 through 13, from 1 to 8192, with each privilege on its own bit.
    /// </summary>
    [System.Runtime.InteropServices.Guid("08DC2910-1BAC-477A-992A-B8557D0E3AB2")]
    public enum DOCUMENT2_PRIVILEGES : int {
        
        DOCUMENT_PRIVILEGE_VIEW_RENDITION = 1,
        
        DOCUMENT_PRIVILEGE_VIEW_RENDITION_REDLINES = 2,
        
        DOCUMENT_PRIVILEGE_MANUALLY_UPDATE_RENDITION = 4,
        
        DOCUMENT_PRIVILEGE_EDIT_RENDITION_REDLINES = 8,
        
        DOCUMENT_PRIVILEGE_EDIT_RENDITION_PROPERTIES = 16,
        
        DOCUMENT_PRIVILEGE_EDIT_RENDITION_PROPERTIES_OUTSIDEWF = 32,
        
        DOCUMENT_PRIVILEGE_VIEW_RENDITION_PROPERTIES = 64,
        
        DOCUMENT_PRIVILEGE_UNLOCK_FROM_PROJECT = 128,
        
        DOCUMENT_PRIVILEGE_EDIT_RETENTION_PROPERTIES = 256,
        
        DOCUMENT_PRIVILEGE_CONVERT_TO_HYBRID = 512,
        
        DOCUMENT_PRIVILEGE_DISCARD_FROM_PROJECT = 1024,
        
        DOCUMENT_PRIVILEGE_LINK_TO_MASTER = 2048,
        
        DOCUMENT_PRIVILEGE_CONFIRM_MERGE = 4096,
        
        DOCUMENT_PRIVILEGE_CONFIRM_SUPERSEEDED = 8192,
    }
    
    /// <summary>
    /// The 24 members fill bits 0 through 23 with no gaps, so a mask holding every privilege equals
    /// 2^24 - 1, which is 16777215.
    /// </summary>
    [System.Runtime.InteropServices.Guid("886E99EA-9E1A-421A-873C-53430E4BC28D")]
    public enum DOCUMENT_PRIVILEGES : int {
        
        DOCUMENT_PRIVILEGE_EDIT_IN_APPLICATION = 1,
        
        DOCUMENT_PRIVILEGE_VIEW_CONTENT = 2,
        
        DOCUMENT_PRIVILEGE_VIEW_REDLINES = 4,
        
        DOCUMENT_PRIVILEGE_RENAME = 8,
        
        DOCUMENT_PRIVILEGE_CHANGE_TYPE = 16,
        
        DOCUMENT_PRIVILEGE_CHANGE_REVNUM = 32,
        
        DOCUMENT_PRIVILEGE_DRAFT_PRINT = 64,
        
        DOCUMENT_PRIVILEGE_EDIT_RDLN = 128,
        
        DOCUMENT_PRIVILEGE_SHOW_REVISIONS = 256,
        
        DOCUMENT_PRIVILEGE_COPY_OUTSIDE = 512,
        
        DOCUMENT_PRIVILEGE_CHANGE_PROPS = 1024,
        
        DOCUMENT_PRIVILEGE_ATTACH_HYBRID = 2048,
        
        DOCUMENT_PRIVILEGE_DETACH_HYBRID = 4096,
        
        DOCUMENT_PRIVILEGE_CREATE = 8192,
        
        DOCUMENT_PRIVILEGE_DELETE = 16384,
        
        DOCUMENT_PRIVILEGE_COPY_WITH_REF = 32768,
        
        DOCUMENT_PRIVILEGE_DERIVE_WITH_REF = 65536,
        
        DOCUMENT_PRIVILEGE_ISSUEFILENAME = 131072,
        
        DOCUMENT_PRIVILEGE_ADD_TO_BRIEFCASE = 262144,
        
        DOCUMENT_PRIVILEGE_UNLOCK_FROM_BRIEFCASE = 524288,
        
        DOCUMENT_PRIVILEGE_DELETE_HYBRID = 1048576,
        
        DOCUMENT_PRIVILEGE_RELEASE_TO_MASTER = 2097152,
        
        DOCUMENT_PRIVILEGE_LOCK_MASTER = 4194304,
        
        DOCUMENT_PRIVILEGE_UPDATE_MASTER = 8388608,
    }
    
    /// <summary>
    /// The members use bits 0 through 18, ending at 262144 = 2^18, so a full mask is 524287.
    /// </summary>
    [System.Runtime.InteropServices.Guid("94B7F7E7-7CEB-4768-8719-F7FA8A75AB09")]
    public enum DOCUMENT_WORKFLOW_PRIVILEGES : int {
        
        WORKFLOW_PRIVILEGE_INITIATE = 1,
        
        WORKFLOW_PRIVILEGE_REVOKE = 2,
        
        WORKFLOW_PRIVILEGE_RELEASE = 4,
        
        WORKFLOW_PRIVILEGE_CHANGE_TODO_PERSON = 8,
        
        WORKFLOW_PRIVILEGE_REVIEW = 16,
        
        WORKFLOW_PRIVILEGE_START_QCHANGE = 32,
        
        WORKFLOW_PRIVILEGE_RELEASE_QCHANGE = 64,
        
        WORKFLOW_PRIVILEGE_REVOKE_QCHANGE = 128,
        
        WORKFLOW_PRIVILEGE_CHANGE_MANAGER = 256,
        
        WORKFLOW_PRIVILEGE_REPLACE = 512,
        
        WORKFLOW_PRIVILEGE_DERIVE = 1024,
        
        WORKFLOW_PRIVILEGE_RETIRE = 2048,
        
        WORKFLOW_PRIVILEGE_UNRETIRE = 4096,
        
        WORKFLOW_PRIVILEGE_EDITREDLN_INSIDEWF = 8192,
        
        WORKFLOW_PRIVILEGE_CHANGE_RELEASED = 16384,
        
        WORKFLOW_PRIVILEGE_START_QC_OTHERS = 32768,
        
        WORKFLOW_PRIVILEGE_RELEASE_QC_OTHERS = 65536,
        
        WORKFLOW_PRIVILEGE_REVOKE_QC_OTHERS = 131072,
        
        WORKFLOW_PRIVILEGE_EDIT_RENDITION_REDLINES_INSIDEWF = 262144,
    }
    
    /// <summary>
    /// The members are 0, 1 and 2, and zero is PRIVILEGE_NOT_DTS_AWARE, so a default value means
    /// not aware.
    /// </summary>
    [System.Runtime.InteropServices.Guid("927EFEAE-80A1-4F1A-AF60-C3C07C35A303")]
    public enum DTS_AWARENESS : int {
        
        PRIVILEGE_NOT_DTS_AWARE = 0,
        
        PRIVILEGE_DOCUMENT_AWARE = 1,
        
        PRIVILEGE_DOCUMENTTYPE_AWARE = 2,
    }
    
    /// <summary>
    /// Sequential layout with two 32-bit halves makes an 8-byte struct. The full value is
    /// ((ulong)dwHighDateTime &lt;&lt; 32) | dwLowDateTime; for example, high 1 and low 0 give
    /// 4294967296. The combined long can be passed to DateTime.FromFileTimeUtc.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct FILETIME {
        
        public uint dwLowDateTime;

        public uint dwHighDateTime;
    }
    
    /// <summary>
    /// The members run through bit 19 (524288), and the last jumps to 16777216 = 2^24, so the
    /// values 2^20 to 2^23 have no name in this enum.
    /// </summary>
    [System.Runtime.InteropServices.Guid("23739CD3-D124-44F6-AE63-28B02A1A41AA")]
    public enum FOLDER_PRIVILEGES : int {
        
        FOLDER_PRIVILEGE_RENAME = 1,
        
        FOLDER_PRIVILEGE_CREATE_FOLDER = 2,
        
        FOLDER_PRIVILEGE_DELETE_FOLDER = 4,
        
        FOLDER_PRIVILEGE_CREATE_DOCUMENT = 8,
        
        FOLDER_PRIVILEGE_DELETE_DOCUMENT = 16,
        
        FOLDER_PRIVILEGE_LIST_CONTENT = 32,
        
        FOLDER_PRIVILEGE_ASSIGN_ROLES = 64,
        
        FOLDER_PRIVILEGE_UNDELETE_FOLDER = 128,
        
        FOLDER_PRIVILEGE_UNDELETE_DOCUMENT = 256,
        
        FOLDER_PRIVILEGE_MOVE_DOCUMENT = 512,
        
        FOLDER_PRIVILEGE_COPY_DOCUMENT = 1024,
        
        FOLDER_PRIVILEGE_OVERRIDE_DUP_RULES = 2048,
        
        FOLDER_PRIVILEGE_CREATE_MANUALLY = 4096,
        
        FOLDER_PRIVILEGE_PURGE_DOCUMENT = 8192,
        
        FOLDER_PRIVILEGE_CREATE_PROJECT_COPY_FROM = 16384,
        
        FOLDER_PRIVILEGE_CREATE_PROJECT_COPY_IN = 32768,
        
        FOLDER_PRIVILEGE_MASTERMANAGEMENT_IMPORT_RUN = 65536,
        
        FOLDER_PRIVILEGE_EDIT_SHAREDFOLDER_SETTINGS = 131072,
        
        FOLDER_PRIVILEGE_CREATE_OF_THIS_TYPE = 262144,
        
        FOLDER_PRIVILEGE_CREATE_DOCUMENT_FROM_SCRIPT = 524288,
        
        FOLDER_PRIVILEGE_CLEAN_SHAREDFOLDER = 16777216,
    }
    
    /// <summary>
    /// This enum has no Guid attribute, unlike its neighbours. Its members are codes 1 to 3, so
    /// default(FTI_STM_TYPE) is an unnamed 0.
    /// </summary>
    public enum FTI_STM_TYPE : int {
        
        FTI_STM_CONTENT = 1,
        
        FTI_STM_MEMO = 2,
        
        FTI_STM_AMI = 3,
    }
    
    /// <summary>
    /// The fields total 4 + 2 + 2 + 8 = 16 bytes, with Data4 stored inline as eight bytes. new
    /// System.Guid(Data1, Data2, Data3, Data4) rebuilds a Guid and throws ArgumentException unless
    /// Data4 holds exactly eight bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct GUIDVB {
        
        public int Data1;
        
        public short Data2;
        
        public short Data3;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        public byte[] Data4;
    }
    
    /// <summary>
    /// An IUnknown-based interface, so slot order matters. A managed implementation receives each
    /// reported error as five separate values: a number, three strings and a help context. An
    /// exception thrown from that implementation goes back to the native caller as a failing
    /// HRESULT.
    /// </summary>
    [System.Runtime.InteropServices.Guid("77CB6B0D-B4AD-11D0-A75C-002018345407")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.ComImport()]
    public interface IAMAsyncErrorSink {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnAsynchronousError([System.Runtime.InteropServices.InAttribute()] int Number, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Source, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Description, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string HelpFile, [System.Runtime.InteropServices.InAttribute()] int HelpContext);
    }
    
    /// <summary>
    /// A hidden dual dispatch interface with two methods, each taking a notification id and an
    /// object. Its vtable order follows declaration order, so ItemAdded must stay before
    /// RemoveItem.
    /// </summary>
    [System.Runtime.InteropServices.Guid("67CB6CA1-B4AD-11D0-A75C-002018345407")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDual) 
                | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    [System.Runtime.InteropServices.ComImport()]
    public interface IAMCollectionNotify {
        
        /// <summary>
        /// The object is marshaled as IDispatch, so a managed receiver gets a runtime callable
        /// wrapper it can late-bind, for example through dynamic.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        void ItemAdded([System.Runtime.InteropServices.InAttribute()] int lNotificationID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object __MIDL__IAMCollectionNotify0000);
        
        /// <summary>
        /// Takes the same pair of arguments as ItemAdded under the next DispId, with the object
        /// again passed as IDispatch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        void RemoveItem([System.Runtime.InteropServices.InAttribute()] int lNotificationID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object __MIDL__IAMCollectionNotify0001);
    }
}
