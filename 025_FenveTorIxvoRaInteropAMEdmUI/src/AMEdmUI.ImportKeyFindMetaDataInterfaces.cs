/*
 * Declares managed views of native COM interfaces for process hook setup, file import hosting and
 * import options, command callbacks, a key-find dialog and a metadata service. None of these types
 * has a managed body. Because each is ComImport, a call becomes a vtable or IDispatch call on a
 * native object, and strings, objects and variants are converted as the MarshalAs attributes
 * direct. IAMImportHost2, IAMImportHost3 and IAMMetaDataService2 restate inherited members with
 * new before adding their own, so each derived layout begins with its base layout. No member uses
 * PreserveSig, so a failing HRESULT from native code is thrown as a managed exception, and any
 * declared return value comes from the native retval parameter.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    #pragma warning disable 1591

    /// <summary>
    /// Binds by vtable slot only (InterfaceIsIUnknown), so declaration order, not the member name,
    /// picks the native function. Inserting or reordering a member shifts every later slot and
    /// sends calls to different native code. Casting a COM object to this type queries for the GUID
    /// above and throws InvalidCastException if the object does not answer. Some members key dialog
    /// state by a process name string and others by an integer process ID.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("F577DEA4-9864-43B4-9BE2-CED8A5A1A560")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMHookSetup2 : IAMHookSetup
    {
        /// <summary>
        /// The name is marshaled as a BSTR and vtlLink as an IDispatch pointer, so the object
        /// passed must be exposable through IDispatch. A null reference arrives as a null pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDefProcessNameContext([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrProcessName, [System.Runtime.InteropServices.In] int lFlags, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object vtlLink);
        
        /// <summary>
        /// Flags are keyed by process name here, not by the integer ID that the Ex methods below
        /// use, so a caller must know which key each call expects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetProcessDialogFlags([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrProcess, [System.Runtime.InteropServices.In] int Flgs);
        
        /// <summary>
        /// Takes only the name, so it pairs with SetProcessDialogFlags for the same process string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveProcessDialogFlags([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrProcess);
        
        /// <summary>
        /// The native BSTR result is copied into a managed string and freed by the marshaler, so
        /// the caller owns nothing native afterward.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetProcessDialogFileName([System.Runtime.InteropServices.In] int lProcessID);
        
        /// <summary>
        /// Same lookup shape as GetProcessDialogFileName, keyed by process ID and returning a BSTR
        /// copied into a managed string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetProcessDialogAMFSObjectID([System.Runtime.InteropServices.In] int lProcessID);
        
        /// <summary>
        /// Returns the whole 32-bit flag word. Changing one bit takes a read here, masking by the
        /// caller, then SetProcessDialogFlagsEx, because the set call receives the full value and
        /// no mask. For example, a word of 6 with the bit of value 2 cleared is sent back as 6
        /// &amp; ~2 = 4.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetProcessDialogFlagsEx([System.Runtime.InteropServices.In] int lProcessID);
        
        /// <summary>
        /// Writes the complete flag word for the process ID. Any bits the caller leaves out of
        /// lFlags are passed as zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetProcessDialogFlagsEx([System.Runtime.InteropServices.In] int lProcessID, [System.Runtime.InteropServices.In] int lFlags);
        
        /// <summary>
        /// The template path travels as a BSTR alongside the integer process ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetProcessDialogNewTemplateFile([System.Runtime.InteropServices.In] int lProcessID, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrTemplateFile);
        
        /// <summary>
        /// Takes only the process ID. Its effect on the other per-ID values is decided by native
        /// code.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ClearProcessDialogInfo([System.Runtime.InteropServices.In] int lProcessID);
        
        /// <summary>
        /// The bool result is the native retval. A failing HRESULT raises an exception instead of
        /// returning false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool ReserveProcessDialogInfo([System.Runtime.InteropServices.In] int lProcessID);
    }

    /// <summary>
    /// Dual interface (FDual with the default interface type), so early-bound calls use vtable
    /// order and late-bound callers use the DispIds, which must both match the native type. Each
    /// property's get and set accessors repeat the property's DispId because both halves share one
    /// dispatch member.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("5E3AF902-BD33-11D3-A4B1-00E0291B82AD")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMImportHost
    {
        
        /// <summary>
        /// Read-only. ComAliasName only records the type-library alias for tools, and the value
        /// crosses as the enum's underlying integer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")]
        FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE Type { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743808)] [return: System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] get; }
        
        /// <summary>
        /// Read-write BSTR property. Assigning a string copies it into a new BSTR for the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        string File { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743809)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743809)] [param: System.Runtime.InteropServices.In()][param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// Read-write BSTR like File, with its own DispId that a late-bound caller must use to
        /// reach it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        string TemplateID { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743811)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743811)] [param: System.Runtime.InteropServices.In()][param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
    }

    /// <summary>
    /// The runtime builds a COM interface's vtable only from members declared on that interface.
    /// Type, File and TemplateID are restated with new so they occupy the first slots, with Details
    /// after them. Dropping the restatement would move Details into the first slot.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("11A3277E-B8D1-47B7-8339-8C4BD2A0CD78")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMImportHost2 : FenveTor.IxvoRa.Interop.AMEdmUI.IAMImportHost
    {
        /// <summary>
        /// Restated members keep the base attributes and DispIds unchanged, so late-bound and
        /// early-bound callers reach the same native member through either interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")]
        new FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE Type { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743808)] [return: System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        new string File { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743809)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743809)] [param: System.Runtime.InteropServices.In()][param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        new string TemplateID { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743811)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743811)] [param: System.Runtime.InteropServices.In()][param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// Read-only here. IAMImportHost3 adds a separate set-only member to write it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_DETAILS")]
        FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_DETAILS Details { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610809344)] [return: System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_DETAILS")] get; }
    }

    /// <summary>
    /// Extends IAMImportHost2 by restating its four members in the same order and DispIds, then
    /// appending a write path for the import details.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("40D1F0DB-220D-4FF2-904E-2BAAA5750C8E")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMImportHost3 : FenveTor.IxvoRa.Interop.AMEdmUI.IAMImportHost2
    {

        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")]
        new FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE Type { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743808)] [return: System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_TYPE")] get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        new string File { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743809)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743809)] [param: System.Runtime.InteropServices.In()][param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }

        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        new string TemplateID { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743811)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610743811)] [param: System.Runtime.InteropServices.In()][param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// Restated read accessor for the details. A caller holding IAMImportHost3 reads through
        /// this member and writes through Details_2.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_DETAILS")]
        new FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_DETAILS Details { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610809344)] [return: System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_DETAILS")] get; }
        
        /// <summary>
        /// Set-only with a DispId different from Details, so assigning the details goes to a
        /// different native member than reading them. Whether a value written here comes back from
        /// Details is decided by native code.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_DETAILS")]
        FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_DETAILS Details_2 { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispIdAttribute(1610874880)] [param: System.Runtime.InteropServices.In()][param: System.Runtime.InteropServices.ComAliasNameAttribute("FenveTor.IxvoRa.Interop.AMEdmUI.AMIMPORT_DETAILS")] set; }
    }

    /// <summary>
    /// Dual interface with small DispIds 1 to 4 that late-bound callers use. The methods take file
    /// paths and pass flags in both directions through ref parameters.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("E3ED00B2-9C11-47D6-A98D-23DBE7A343D7")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMImportOptions
    {
        /// <summary>
        /// Receives the full path as a BSTR and answers with a bool retval.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool BeforeImportFile([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFilePathName);
        
        /// <summary>
        /// Maps a file path to a string result. The native BSTR is copied into a managed string and
        /// freed.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string DocTypeMapping([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFilePathName);
        
        /// <summary>
        /// plOverwriteFlags is [In, Out] ref, so the caller's value goes in and the callee's value
        /// is copied back into the same variable. pbsComments is out only and carries no input.
        /// pOverwriteDoc crosses as IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OverwriteBehavior([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsOverwritePathName, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object pOverwriteDoc, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.Out()] ref int plOverwriteFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pbsComments);
        
        /// <summary>
        /// Both counts are in/out. Callers should initialize them, because the current values are
        /// sent to native code before it writes back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ImportOptions([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.Out()] ref int plAmifFlags, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.Out()] ref int plDocsPerTransaction);
    }

    /// <summary>
    /// Vtable-only with FOleAutomation, which marks the interface as using only
    /// automation-compatible types. Calls go through slots, so the DispId on Canceled plays no part
    /// in early-bound dispatch. The members report per-item results, running counts and free-text
    /// messages.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("6FC89875-0D33-44A7-82BD-939CBD14E942")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMInvokeCommandCallBack
    {
        /// <summary>
        /// Read-write 32-bit integer rather than bool, so callers compare a number and must agree
        /// with native code on which values count as cancelled.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678272)]
        int Canceled { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: System.Runtime.InteropServices.In()] set; }

        /// <summary>
        /// Hr is a plain int here, so a failure code reported through this callback is data for the
        /// receiver and raises no exception on the call itself. ID and Msg cross as BSTRs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Result([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ID, [System.Runtime.InteropServices.In()] int Hr, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Msg, [System.Runtime.InteropServices.In()] int Flags);

        /// <summary>
        /// Three independent counts. The signature does not tie Total to Succeeded plus Failed, so
        /// receivers should not assume that sum.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Progress([System.Runtime.InteropServices.In()] int Total, [System.Runtime.InteropServices.In()] int Succeeded, [System.Runtime.InteropServices.In()] int Failed);
        
        /// <summary>
        /// Carries one BSTR message and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Message([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Msg);
    }

    /// <summary>
    /// Vtable-only interface for a search dialog. Initialize receives two IDispatch objects and a
    /// step count, and InvokeDialog opens the dialog with a parent window given as a 32-bit int and
    /// returns a result string through GoTo.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("9958238B-A504-4C9C-AD38-FC6F960F3A37")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMKeyFindUI
    {
        /// <summary>
        /// Omitting FindMoreStep from C# passes 250. That default is compiled into each caller, so
        /// changing it here has no effect until callers are rebuilt. Native code receives the int
        /// either way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Initialize([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Repository, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Services, [System.Runtime.InteropServices.In()] int FindMoreStep = 250);
        
        /// <summary>
        /// If PropertyName is omitted, C# passes the string "0" given by DefaultParameterValue, not
        /// null or an empty string. SearchValue is marshaled as a VARIANT (UnmanagedType.Struct),
        /// and GoTo comes back as a BSTR copied into a managed string. The bool is the native
        /// retval.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool InvokeDialog([System.Runtime.InteropServices.In()] int ParentWindow, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string GoTo, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.Optional()][System.Runtime.InteropServices.DefaultParameterValue("0")][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropertyName, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.Optional()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object SearchValue);
    }

    /// <summary>
    /// Vtable-only service whose context is set and read as a triple (an IDispatch object, a parent
    /// window int and an IDispatch services object), plus calls to load, save, close and query page
    /// files. Slot order follows declaration order here.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("CD0AA9D2-5CE4-41F5-A849-72A1DCF6E393")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMMetaDataService
    {

        /// <summary>
        /// The three values go to native code by value. GetContext returns the same three kinds in
        /// the same order through out parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetContext([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Object, [System.Runtime.InteropServices.In()] int ParentWindow, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Services);
        
        /// <summary>
        /// Each out value is produced by native code. The two objects arrive as runtime-callable
        /// wrappers, or null if native code returns null pointers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetContext([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] out object Object, out int ParentWindow, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] out object Services);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LoadMetaData();
        
        /// <summary>
        /// IfModified is sent as a bool. The choice between saving always and saving only changed
        /// data is left to native code.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveMetaData([System.Runtime.InteropServices.In()] bool IfModified);
        
        /// <summary>
        /// Page is passed by reference as a VARIANT. Marked [In] only, so changes native code makes
        /// to it are not copied back into the caller's variable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetPageFile([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Page);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Close();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveAutoProperties();
        
        /// <summary>
        /// The message is passed by value as a BSTR, so it is input only even without an [In]
        /// marking.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DebugAssert([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Message);

        /// <summary>
        /// The metadata object (IDispatch); the callers (016, 036) read it through this interface.
        /// </summary>
        object MetaData { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] get; }
    }

    /// <summary>
    /// Restates base members with new and interleaves new properties among them. The slots are
    /// taken from this declaration's own order, not the base's, so members here must stay in the
    /// order of the native layout they map to.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("2BE32FF4-AC7A-468B-8AD7-3E4BF8D0C097")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMMetaDataService2 : FenveTor.IxvoRa.Interop.AMEdmUI.IAMMetaDataService
    {        
        /// <summary>
        /// Restated so it keeps its slot within this interface's vtable. The signature matches the
        /// base declaration.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void SetContext([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Object, [System.Runtime.InteropServices.In()] int ParentWindow, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Services);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void GetContext([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] out object Object, out int ParentWindow, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] out object Services);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void LoadMetaData();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void SaveMetaData([System.Runtime.InteropServices.In()] bool IfModified);

        /// <summary>
        /// Carries its own DispId and getter marking. Through a reference typed as this interface,
        /// this declaration's slot is used.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678276)]
        object MetaData { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] get; }
        
        /// <summary>
        /// Marshaled as IUnknown in both directions, so any COM object can be stored and the getter
        /// returns a wrapper without querying for IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678277)]
        object CurrentAutoObject { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: System.Runtime.InteropServices.In()][param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] set; }
                
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string GetPageFile([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Page);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void Close();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void SaveAutoProperties();

        /// <summary>
        /// Read-write BSTR. Setting copies the managed string into a new BSTR for the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678282)]
        string TempLocation { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: System.Runtime.InteropServices.In()][param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }

        /// <summary>
        /// The window is carried as a 32-bit int, so a handle must fit in that range to pass
        /// through unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678284)]
        int ParentWindow { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: System.Runtime.InteropServices.In()] set; }

        /// <summary>
        /// MarshalAs Interface makes the runtime hand back the returned pointer as the
        /// AMDocumentRepository interface type from the AMEdm namespace.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678286)]
        FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository Repository { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
        
        /// <summary>
        /// Read-only, returned as the AMEDMEnvironment interface type in the same way as
        /// Repository.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678287)]
        FenveTor.IxvoRa.Interop.AMEdm.AMEDMEnvironment Environment { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
        
        /// <summary>
        /// Read-only, returned as the AMDocument interface type in the same way as Repository.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678288)]
        FenveTor.IxvoRa.Interop.AMEdm.AMDocument Document { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
        
        /// <summary>
        /// Read-write bool property with its own DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678289)]
        bool RunTime { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: System.Runtime.InteropServices.In()] set; }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new void DebugAssert([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Message);
        
        /// <summary>
        /// Returns a VARIANT, which arrives as a boxed value, a string or a COM wrapper depending
        /// on what native code stores.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ReleaseContext();
        
        /// <summary>
        /// Takes a VARIANT by reference, the same marshaled shape ReleaseContext returns, so a
        /// value from one can be handed to the other unchanged. Marked [In] only, so callee changes
        /// are not copied back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RestoreContext([System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object Context);
    }

    #pragma warning restore 1591
}
