/*
 * Declares the COM command and settings interfaces. IAMCCommandUI and IAMXCommands run commands
 * chosen from the AMCCMD_TYPES and AMXCMD_TYPE enumerations. IAMXCommands3 carries an IAMCVault
 * reference from the workspace interop. IICVaultUI returns a selected string ID, and IWSLocation
 * holds a base URL and location ID pair that IWSLocationInit can set from outside. Every interface
 * is ComImport, so the COM object behind it supplies all behavior; managed code only casts to
 * these interfaces and calls them. Enum values travel to COM as plain 32-bit integers, and flag
 * values are combined with bitwise OR before being passed.
 */
namespace FenveTor.IxvoRa.Interop.AMCWorkSpaceUI {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// This interface has no InterfaceType attribute, so the runtime treats it as dual, and its
    /// DispIds apply when its members are reached through IDispatch.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("A4C60FE1-817D-4AAB-8A22-C45E969E51FD", "FenveTor.IxvoRa.Interop.AMCWorkSpaceUI.IAMCCommandUI")]
    [System.Runtime.InteropServices.GuidAttribute("D29A8557-045A-426C-86E0-0443D209CAE7")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMCCommandUI {
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Caption {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Only a getter is declared. The value arrives as a VARIANT, so its runtime type depends
        /// on what the object stores, and callers must test it before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        object SelectedItemValue {
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// HostObject is passed as a raw IUnknown pointer. ParentWindow defaults to 0 and Flags to
        /// AMCCMD_FLAG_NONE, so a minimal call supplies only HostObject and Type. Flags takes an OR
        /// of AMCCMD_FLAGS bits, for example AMCCMD_FLAG_READONLY | AMCCMD_FLAG_MAXIMIZE = 4 | 8 =
        /// 12. pVarArgs is a VARIANT passed by reference and defaults to null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Execute([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object HostObject, [System.Runtime.InteropServices.InAttribute()] FenveTor.IxvoRa.Interop.AMCWorkSpaceUI.AMCCMD_TYPES Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] int ParentWindow, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(FenveTor.IxvoRa.Interop.AMCWorkSpaceUI.AMCCMD_FLAGS.AMCCMD_FLAG_NONE)] FenveTor.IxvoRa.Interop.AMCWorkSpaceUI.AMCCMD_FLAGS Flags, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(null)] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pVarArgs);
    }
    
    /// <summary>
    /// Supplies the Type argument of IAMCCommandUI.Execute. AMCCMD_OPEN is the only zero member and
    /// the rest are negative and non-contiguous, so default(AMCCMD_TYPES) is AMCCMD_OPEN. Casting
    /// an arbitrary int gives an unnamed value rather than an error.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("A4C60FE1-817D-4AAB-8A22-C45E969E51FD", "FenveTor.IxvoRa.Interop.AMCWorkSpaceUI.AMCCMD_TYPES")]
    public enum AMCCMD_TYPES {
        
        AMCCMD_OPEN = 0,
        
        AMCCMD_VIEWDOC = -1,
        
        AMCCMD_OPENSAVE = -2,
        
        AMCCMD_PROPERTIES = -13,
        
        AMCCMD_DRAFTPRINT = -20,
        
        AMCCMD_PRINTPREVIEW = -21,
        
        AMCCMD_SELECTCONTEXT = -28,
    }
    
    /// <summary>
    /// Bit values for the Flags argument of IAMCCommandUI.Execute. No [Flags] attribute is applied,
    /// so ToString on a combination that matches no single member prints the integer rather than
    /// member names.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("A4C60FE1-817D-4AAB-8A22-C45E969E51FD", "FenveTor.IxvoRa.Interop.AMCWorkSpaceUI.AMCCMD_FLAGS")]
    public enum AMCCMD_FLAGS {
        
        AMCCMD_FLAG_NONE = 0,
        
        AMCCMD_FLAG_CREATENEW = 1,
        
        AMCCMD_FLAG_SELECTMODE = 2,
        
        AMCCMD_FLAG_READONLY = 4,
        
        AMCCMD_FLAG_MAXIMIZE = 8,
        
        AMCCMD_FLAG_MULTIPLESELECTION = 16,
        
        AMCCMD_FLAG_CONFIRM = 32,
        
        AMCCMD_FLAG_SHOWPROGRESS = 64,
        
        AMCCMD_FLAG_RECURSIVE = 256,
        
        AMCCMD_FLAG_REMOTE = 512,
        
        AMCCMD_FLAG_CREATEFOLDERS = 1024,
        
        AMCCMD_FLAG_SKIPCONFLICT = 2048,
        
        AMCCMD_FLAG_RESOLVECONFLICT = 4096,
        
        AMCCMD_FLAG_HIDEWA = 8192,
        
        AMCCMD_FLAG_SHIFT = 32768,
        
        /// <summary>
        /// Declared before SHIFT even though its bit is lower: declaration order has no effect on
        /// the values, only the numbers matter.
        /// </summary>
        AMCCMD_FLAG_ALLOWHIDDENDOCTYPES = 16384,
        
        AMCCMD_FLAG_SKIPCHILDREN = 65536,
        
        AMCCMD_FLAG_OB_SHOWDOCS = 131072,
        
        AMCCMD_FLAG_NOPREFERABLEWF = 262144,
        
        AMCCMD_FLAG_OB_DISABLEFOLDERSEL = 2097152,
        
        AMCCMD_FLAG_OB_SHOWMASKEDDOCS = 4194304,
        
        AMCCMD_FLAG_OB_DISABLEFOLDERCREATION = 8388608,
        
        AMCCMD_FLAG_OPENFOLDER = 16777216,
        
        AMCCMD_FLAG_OPENINAPP = 33554432,
        
        AMCCMD_FLAG_GETBEFOREUPLOAD = 67108864,
        
        AMCCMD_FLAG_ALLOWAUTOLOCK = 134217728,
        
        AMCCMD_FLAG_UPDATEVAULTINFO = 268435456,
        
        AMCCMD_FLAG_SKIPREFS = 536870912,
        
        AMCCMD_FLAG_ADDTORECENTDOCS = 1073741824,
        
        /// <summary>
        /// Equals int.MinValue, the sign bit, so any combination that includes it is negative. For
        /// example, SKIPLWSUPDATE | RECURSIVE = -2147483648 + 256 = -2147483392. Test it with
        /// (flags &amp; AMCCMD_FLAG_SKIPLWSUPDATE) != 0, not with a sign or range check.
        /// </summary>
        AMCCMD_FLAG_SKIPLWSUPDATE = -2147483648,
        
        /// <summary>
        /// From here to the end, every member reuses a bit already named above. NOEDIT_FPR and
        /// COMPARE_REND share 131072 with OB_SHOWDOCS; NOEDIT_DOCNAME shares 2097152, SKIPWIZARD
        /// 4194304, ISFOLDER 8388608, SKIPTBU 16777216, UPDATEREFS 33554432, USE_SC_FOR_COMPARE
        /// 8192 and NOLOCALFOLDERS 16384. Setting any of them sets its alias too, and Enum.GetName
        /// returns one of the aliases with no guaranteed choice.
        /// </summary>
        AMCCMD_FLAG_NOEDIT_FPR = 131072,
        
        AMCCMD_FLAG_COMPARE_REND = 131072,
        
        AMCCMD_FLAG_NOEDIT_DOCNAME = 2097152,
        
        AMCCMD_FLAG_SKIPWIZARD = 4194304,
        
        AMCCMD_FLAG_ISFOLDER = 8388608,
        
        AMCCMD_FLAG_SKIPTBU = 16777216,
        
        AMCCMD_FLAG_UPDATEREFS = 33554432,
        
        AMCCMD_FLAG_USE_SC_FOR_COMPARE = 8192,
        
        AMCCMD_FLAG_NOLOCALFOLDERS = 16384,
    }
    
    /// <summary>
    /// Each member is a distinct single bit: 1, 2, then powers of two from 256 to 2097152 with 1024
    /// skipped, plus the sign bit. Any combination therefore splits back into its members
    /// unambiguously, for example AMCOFDLG_OPEN | AMCOFDLG_SHOW_LOCKED = 1 + 2048 = 2049.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("A4C60FE1-817D-4AAB-8A22-C45E969E51FD", "FenveTor.IxvoRa.Interop.AMCWorkSpaceUI.AMCOFDLG_FLAGS")]
    public enum AMCOFDLG_FLAGS {
        
        AMCOFDLG_OPEN = 1,
        
        AMCOFDLG_SAVEAS = 2,
        
        AMCOFDLG_ALLOW_OTHER_VAULT = 256,
        
        AMCOFDLG_ALLOW_OTHER_WP = 512,
        
        AMCOFDLG_SHOW_LOCKED = 2048,
        
        AMCOFDLG_NO_CREATEFILE = 4096,
        
        AMCOFDLG_EXPLORER_PREF_INWA = 8192,
        
        AMCOFDLG_DONTCREATE_WC = 16384,
        
        AMCOFDLG_RESULTS_ISVALID = 32768,
        
        AMCOFDLG_RESULTS_OVERLOADED = 65536,
        
        AMCOFDLG_RESULTS_CANCELED = 131072,
        
        AMCOFDLG_RESULTS_NEWCREATED = 262144,
        
        AMCOFDLG_DONT_SWITCH_TO_ORIGINAL = 524288,
        
        AMCOFDLG_RESULTS_SUBSCRIBED = 1048576,
        
        AMCOFDLG_MULTISELECTION = 2097152,
        
        /// <summary>
        /// This is the sign bit again, so any value that includes it is negative, for example
        /// SHOW_UPDATE | OPEN = -2147483648 + 1 = -2147483647.
        /// </summary>
        AMCOFDLG_SHOW_UPDATE = -2147483648,
    }
    
    /// <summary>
    /// A single-method command entry point whose Options argument is a plain int rather than an
    /// enum, so an enum value passed there must be cast explicitly.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("A4C60FE1-817D-4AAB-8A22-C45E969E51FD", "FenveTor.IxvoRa.Interop.AMCWorkSpaceUI.IAMXCommands")]
    [System.Runtime.InteropServices.GuidAttribute("C2DAA409-9A69-4C8B-AE06-5A18190C7DF0")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMXCommands {
        /// <summary>
        /// IDs goes by reference as a VARIANT and so can hold a single value or an array boxed as
        /// object. Command selects the AMXCMD_TYPE to run, and the result is a VARIANT whose type
        /// the caller must check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object Execute(
                    [System.Runtime.InteropServices.InAttribute()] int ParentWindow, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object IDs, 
                    [System.Runtime.InteropServices.InAttribute()] FenveTor.IxvoRa.Interop.AMCWorkSpaceUI.AMXCMD_TYPE Command, 
                    [System.Runtime.InteropServices.InAttribute()] int Options);
    }
    
    /// <summary>
    /// The values are non-contiguous: -333, then -10 through -1, 0 through 11, 14, 36, 51 through
    /// 61, and finally 78 and 79. Looping by increment or range checks hits unnamed values, and a
    /// cast such as (AMXCMD_TYPE)12 succeeds silently, so validate an int with Enum.IsDefined
    /// before casting it.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("A4C60FE1-817D-4AAB-8A22-C45E969E51FD", "FenveTor.IxvoRa.Interop.AMCWorkSpaceUI.AMXCMD_TYPE")]
    public enum AMXCMD_TYPE {
        
        AMX_CMD_DONOTHING = -333,
        
        AMX_CMD_DOWNLOADTOFOLDER = -10,
        
        AMX_CMD_GETRENDITION = -9,
        
        AMX_CMD_REMOVEFROMSELECTION = -8,
        
        AMX_CMD_CREATEPROJECTCOPYANDLOCK = -7,
        
        AMX_CMD_CREATEPROJECTCOPY = -6,
        
        AMX_CMD_AUTOCOMMAND = -5,
        
        AMX_CMD_NEWDOCUMENT = -4,
        
        AMX_CMD_IMPORTFILES = -3,
        
        AMX_CMD_EXECCWFTRANS = -2,
        
        AMX_CMD_CHSDWFSTATE = -1,
        
        /// <summary>
        /// As the zero member, this is what default(AMXCMD_TYPE) and an uninitialized field of this
        /// type hold.
        /// </summary>
        AMX_CMD_GETDATA = 0,
        
        AMX_CMD_CHECKOUT = 1,
        
        AMX_CMD_UPLOAD = 2,
        
        AMX_CMD_CHECKIN = 3,
        
        AMX_CMD_UNDOCHECKOUT = 4,
        
        AMX_CMD_LOCK = 5,
        
        AMX_CMD_UNLOCK = 6,
        
        AMX_CMD_RMVFRMLWS = 7,
        
        AMX_CMD_DLTFRMVLT = 8,
        
        AMX_CMD_REVOKE = 9,
        
        AMX_CMD_CHMANAGER = 10,
        
        AMX_CMD_CHTODOPER = 11,
        
        AMX_CMD_PROPERTIES = 14,
        
        AMX_CMD_ADD2SELECTION = 36,
        
        AMX_CMD_REASSIGNTODOPER = 51,
        
        AMX_CMD_REASSIGNMANAGER = 52,
        
        AMX_CMD_REROUTE = 53,
        
        AMX_CMD_REASSIGNPRJMANAGER = 54,
        
        AMX_CMD_RELEASETOMASTER = 55,
        
        AMX_CMD_DISCARDFROMPROJECT = 56,
        
        AMX_CMD_LOCKMASTERDOC = 57,
        
        AMX_CMD_UNLOCKMASTERDOC = 58,
        
        AMX_CMD_UNLOCKFROMPROJECT = 59,
        
        AMX_CMD_SUPERSEDEDBYMASTER = 60,
        
        AMX_CMD_MERGEDWITHMASTER = 61,
        
        AMX_CMD_CONVERT2HYBRID = 78,
        
        AMX_CMD_COPY = 79,
    }
    
    /// <summary>
    /// Extends IAMXCommands2. Code reaches Vault, ImportFiles and OpenIdConnectHandler by casting a
    /// command object to this interface, and the cast throws if the object does not support this
    /// IID.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("A4C60FE1-817D-4AAB-8A22-C45E969E51FD", "FenveTor.IxvoRa.Interop.AMCWorkSpaceUI.IAMXCommands3")]
    [System.Runtime.InteropServices.GuidAttribute("EDBD8942-25C5-437D-B968-789720A68ED2")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMXCommands3 : FenveTor.IxvoRa.Interop.AMCWorkSpaceUI.IAMXCommands2 {
        /// <summary>
        /// Connects this file to the workspace interop: the value crosses as an IAMCVault interface
        /// pointer and is wrapped for managed code on the way back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        FenveTor.IxvoRa.Interop.AMCWorkSpace.IAMCVault Vault {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// TargetFolder, FullPaths and IsFolders are all BSTR strings, with IsFolders a string
        /// rather than a bool, so whatever it encodes must be formatted as text. Options is an
        /// untyped int, and the VARIANT result must be inspected by the caller.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object ImportFiles([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string TargetFolder, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string FullPaths, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string IsFolders, [System.Runtime.InteropServices.InAttribute()] int Options);

        /// <summary>
        /// Exchanged as a raw IUnknown, so any COM object can be assigned here. The getter returns
        /// an untyped wrapper that must be cast to a specific interface before its members can be
        /// called.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
        object OpenIdConnectHandler {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            set;
        }
    }
    
    /// <summary>
    /// Declared InterfaceIsIUnknown, so it has no IDispatch and is reached only through early-bound
    /// calls; the DispId on SelectedID takes no part in those calls. The TypeIdentifier without
    /// arguments takes its type identity from the Guid attribute.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("BD5027DE-A800-4C9F-9441-0870C16E4DEA")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IICVaultUI {
        
        /// <summary>
        /// Readable and writable, and the value crosses in both directions as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        string SelectedID {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// hwndParent and Options default to 0 and inServices is optional, so SelectFolder() can be
        /// called with no arguments. The window handle is a 32-bit int, and the result comes back
        /// as a string.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string SelectFolder([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] int hwndParent, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] int Options, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object inServices);
    }
    
    /// <summary>
    /// Also IUnknown-only. BaseURL has only a getter, so the base URL can be changed only through
    /// ChangeLocation, which takes the URL together with a LocationID. LocationID alone can also be
    /// set directly.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("EDDDE94C-3434-415E-BD33-B53933D21E3D")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IWSLocation {
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string BaseURL {
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string LocationID {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ChangeLocation([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string BaseURL, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string LocationID);
        
        /// <summary>
        /// inParentWnd defaults to 0, so SelectLocation() needs no argument, and the method returns
        /// nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SelectLocation([System.Runtime.InteropServices.InAttribute()] int inParentWnd = 0);

        /// <summary>
        /// Has the same IUnknown get and set shape as IAMXCommands3.OpenIdConnectHandler, so the
        /// value read back is untyped and must be cast before use.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678277)]
        object OpenIdConnectHandler {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            set;
        }
    }
    
    /// <summary>
    /// A separate IUnknown interface with the single SetLocation method, so an object receives a
    /// location when a caller casts that object to IWSLocationInit.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("4B891690-4730-4B1F-96E2-369B9023E54A")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IWSLocationInit {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetLocation([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] WSLocationCOM Location);
    }
}
