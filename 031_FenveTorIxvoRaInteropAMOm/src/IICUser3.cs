/*
 * Declares a managed view of a COM dual interface for a user record, which .NET callers reach
 * through a runtime-callable wrapper over an unmanaged object. It exposes scalar properties backed
 * by BSTR strings, VARIANT_BOOL flags and DATE timestamps; VARIANT-typed identifiers handled
 * through explicit get_/set_ method pairs; and add, delete and delete-all methods for group,
 * account and e-mail lists. None of these members has a managed body, so each call is forwarded to
 * the unmanaged object with the marshaling that its attributes declare.
 */
namespace FenveTor.IxvoRa.Interop.AMOm {
    /// <summary>
    /// ComImport with the Guid below makes the runtime use that value as the IID when a wrapper is
    /// cast to this interface, so changing it makes those casts fail. The CLR lays out the vtable
    /// of a ComImport interface only from members declared in it, in declaration order, after the
    /// IUnknown and IDispatch slots. Reordering, inserting or removing members therefore shifts
    /// every later slot and breaks early-bound calls, even though members of IICUser2 are not part
    /// of this layout.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.Guid("6B631246-C70F-4A8F-B4AC-0032B6D2F4E5")]
    public interface IICUser3 : IICUser2 {
        /// <summary>
        /// Late-bound IDispatch callers find members by these DispIds, so every accessor of one
        /// property must carry the same id. ID has only a getter, so the next member takes the very
        /// next id.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743808)]
        int ID {
            [System.Runtime.InteropServices.DispId(1610743808)]
            get;
        }
        /// <summary>
        /// Each property with both a getter and a setter takes two ids in sequence. WorkList is
        /// 1610743809 and DisplayName is 1610743811, and this pattern holds down to DefaultAccount
        /// at 1610743825.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743809)]
        string WorkList {
            [System.Runtime.InteropServices.DispId(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispId(1610743809)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// For BStr strings the marshaler allocates a BSTR for an [In] setter argument and frees it
        /// after the call. For a getter it converts the returned BSTR to a managed string and
        /// releases the native copy, so callers never own native memory.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743811)]
        string DisplayName {
            [System.Runtime.InteropServices.DispId(1610743811)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispId(1610743811)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(1610743813)]
        string Initials {
            [System.Runtime.InteropServices.DispId(1610743813)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispId(1610743813)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(1610743815)]
        string Email {
            [System.Runtime.InteropServices.DispId(1610743815)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispId(1610743815)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(1610743817)]
        string Title {
            [System.Runtime.InteropServices.DispId(1610743817)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispId(1610743817)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(1610743819)]
        string OrgUnit {
            [System.Runtime.InteropServices.DispId(1610743819)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispId(1610743819)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(1610743821)]
        string Description {
            [System.Runtime.InteropServices.DispId(1610743821)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispId(1610743821)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// ManagerID is declared as a pair of explicit methods rather than as a property, so
        /// managed code calls get_ManagerID() and set_ManagerID(ref value). MarshalAs Struct on
        /// object means the value crosses the boundary as a VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743823)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_ManagerID();
        /// <summary>
        /// The value is passed by reference, so callers need an object variable even for a
        /// constant, for example object id = 5; user.set_ManagerID(ref id); which sends a VARIANT
        /// holding a 32-bit integer.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743823)]
        void set_ManagerID([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.In] ref object ManagerID);
        [System.Runtime.InteropServices.DispId(1610743825)]
        string DefaultAccount {
            [System.Runtime.InteropServices.DispId(1610743825)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispId(1610743825)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// By default a bool on a COM interface marshals as VARIANT_BOOL, where true is -1 and
        /// false is 0, and the marshaler converts it both ways.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743827)]
        bool Active {
            [System.Runtime.InteropServices.DispId(1610743827)]
            get;
            [System.Runtime.InteropServices.DispId(1610743827)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// Cancel defaults to false, so a C# call written as Update() passes false across the
        /// boundary. Late-bound callers must supply the argument themselves, because only the
        /// managed signature carries this default.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743829)]
        void Update([System.Runtime.InteropServices.In] bool Cancel = false);
        /// <summary>
        /// Groups is returned as an interface pointer wrapped in its own runtime-callable wrapper.
        /// There is no setter, so group membership changes only through AddToGroup and
        /// RemoveFromGroup.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743830)]
        IICGroups Groups {
            [System.Runtime.InteropServices.DispId(1610743830)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// GroupNameOrID is a VARIANT passed by reference, so a boxed string or a boxed number can
        /// be sent through the same method. As with set_ManagerID, callers must pass an object
        /// variable.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743831)]
        void AddToGroup([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.In] ref object GroupNameOrID);
        [System.Runtime.InteropServices.DispId(1610743832)]
        void RemoveFromGroup([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.In] ref object GroupNameOrID);
        /// <summary>
        /// Accounts is typed only as object, holding whatever VARIANT the unmanaged side returns.
        /// Callers must test its runtime type before casting it.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743833)]
        object Accounts {
            [System.Runtime.InteropServices.DispId(1610743833)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// Prior defaults to 0 when a C# caller omits it. DeleteAccount takes only the string, and
        /// DeleteAllAccounts takes no arguments.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743834)]
        void AddAccount([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string Account, [System.Runtime.InteropServices.In] int Prior = 0);
        [System.Runtime.InteropServices.DispId(1610743835)]
        void DeleteAccount([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string Account);
        [System.Runtime.InteropServices.DispId(1610743836)]
        void DeleteAllAccounts();
        /// <summary>
        /// AllEMails is a read-only VARIANT, like Accounts, and is kept apart from the single Email
        /// string property above. The list is changed only through AddEMail, DeleteEMail and
        /// DeleteAllEMails.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743837)]
        object AllEMails {
            [System.Runtime.InteropServices.DispId(1610743837)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// The Email parameter name here is independent of the Email property. Prior again defaults
        /// to 0 for C# callers.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610743838)]
        void AddEMail([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string Email, [System.Runtime.InteropServices.In] int Prior = 0);
        [System.Runtime.InteropServices.DispId(1610743839)]
        void DeleteEMail([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string Email);
        [System.Runtime.InteropServices.DispId(1610743840)]
        void DeleteAllEMails();
        /// <summary>
        /// From External on, the DispIds move into a separate block that starts at 1610809344.
        /// Within it, read-write properties still take two ids each, so ExternalKey is 1610809346
        /// and Address is 1610809348.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610809344)]
        bool External {
            [System.Runtime.InteropServices.DispId(1610809344)]
            get;
            [System.Runtime.InteropServices.DispId(1610809344)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(1610809346)]
        string ExternalKey {
            [System.Runtime.InteropServices.DispId(1610809346)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispId(1610809346)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(1610809348)]
        string Address {
            [System.Runtime.InteropServices.DispId(1610809348)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispId(1610809348)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// By default System.DateTime marshals as a COM DATE, a double that counts days from 30
        /// December 1899. Values outside the range that DATE can represent fail to convert when
        /// they are set.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610809350)]
        System.DateTime DateAdded {
            [System.Runtime.InteropServices.DispId(1610809350)]
            get;
            [System.Runtime.InteropServices.DispId(1610809350)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        /// <summary>
        /// AddedByID and ModifiedByID follow the same VARIANT get_/set_ pattern as ManagerID, each
        /// pair sharing one DispId. Their setters also need an object variable passed by ref.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610809352)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_AddedByID();
        [System.Runtime.InteropServices.DispId(1610809352)]
        void set_AddedByID([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.In] ref object AddedByID);
        [System.Runtime.InteropServices.DispId(1610809354)]
        System.DateTime DateModified {
            [System.Runtime.InteropServices.DispId(1610809354)]
            get;
            [System.Runtime.InteropServices.DispId(1610809354)]
            [param: System.Runtime.InteropServices.In]
            set;
        }
        [System.Runtime.InteropServices.DispId(1610809356)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_ModifiedByID();
        [System.Runtime.InteropServices.DispId(1610809356)]
        void set_ModifiedByID([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.In] ref object ModifiedByID);
        /// <summary>
        /// GetSubordinates has a DispId from yet another block. It returns an IICUsers collection
        /// interface, and Not defaults to true when a C# caller omits it.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1610874880)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IICUsers GetSubordinates([System.Runtime.InteropServices.In] bool Not = true);
    }
}
