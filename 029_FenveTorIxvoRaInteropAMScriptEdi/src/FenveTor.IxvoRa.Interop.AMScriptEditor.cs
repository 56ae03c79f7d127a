/*
 * Declares managed views of native COM types for a script editor: a font picker interface, two
 * script host interfaces, two sequential structs and a creatable editor dialog class. Managed code
 * creates the dialog through AMScriptEditorDlgClass. The runtime forwards each extern member to
 * the native object through the interface it is called on. A host object reaches the dialog as an
 * IDispatch pointer through SetScriptHost or SetScriptHostEx. No member has a managed body, so
 * GUIDs, declaration order and marshaling attributes must agree with the native type library;
 * warning 1591 about missing XML documentation is silenced up to the matching restore.
 */
#pragma warning disable 1591

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// No InterfaceType attribute is given, so the runtime treats this interface as dual and
    /// managed calls go through the vtable. SetAttributes sits in slot 7, after IUnknown's three
    /// and IDispatch's four methods, and EnableControl sits in slot 8, whatever their DispIds.
    /// Reordering or inserting members shifts the slots, and a call would then reach a different
    /// native method.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("BC1CFB60-8E44-4336-99E9-BCB8C71E0C41")]
    public interface IAMFontPicker
    {
        /// <summary>
        /// The face name is copied into a temporary BSTR that the marshaler frees after the call,
        /// and the five ints go by value. Because PreserveSig is not set, a failing HRESULT is
        /// raised as a COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        void SetAttributes([In()] [MarshalAs(UnmanagedType.BStr)] string bstrFace, [In()] int lSize, [In()] int Color, [In()] int fBold, [In()] int fItalic, [In()] int fSysColor);

        /// <summary>
        /// In a COM interface signature a bool marshals by default as a 2-byte VARIANT_BOOL (true
        /// becomes -1), not as a 4-byte BOOL. The ctl argument goes as its underlying enum value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        void EnableControl([In()] [ComAliasName("FenveTor.IxvoRa.Interop.AMScriptEditor.AMFONTPICKERCTLS")] AMFONTPICKERCTLS ctl, [In()] bool fEnable);
    }
    
    /// <summary>
    /// This interface is also dual by default, so declaration order fixes the vtable: Execute is
    /// slot 7, CloseEngine slot 8, and so on up to GetTypeLibsEnum at slot 23, for 17 methods. The
    /// DispIds skip 1 and 3, but those gaps leave no gaps in the vtable; only late-bound IDispatch
    /// callers use the DispIds.
    /// </summary>
    [ComImport()]
    [Guid("AE368A47-7160-4FB8-8147-5BEDB41DB5D4")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMMScriptHost
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void Execute([In()] [MarshalAs(UnmanagedType.BStr)] string bstrCode, [In()] int fParseOnly);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void CloseEngine();

        /// <summary>
        /// The runtime hands native code an IDispatch pointer for ptrItem, and a managed object is
        /// wrapped in a COM callable wrapper first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void AddNamedItem([In()] [MarshalAs(UnmanagedType.BStr)] string bstrName, [In()] [MarshalAs(UnmanagedType.IDispatch)] object ptrItem, [In()] uint dwFalgs);

        /// <summary>
        /// The returned IDispatch arrives as a runtime callable wrapper, and a null pointer comes
        /// back as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetScriptDisp([In()] [MarshalAs(UnmanagedType.BStr)] string bstrName);

        /// <summary>
        /// UnmanagedType.Struct on an object return means a VARIANT, which is converted to the
        /// matching managed type. For example, VT_I4 becomes int, VT_BSTR becomes string and
        /// VT_EMPTY becomes null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object EvaluateExp([In()] [MarshalAs(UnmanagedType.BStr)] string bstrExp);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void CreateEngineWithID([In()] [MarshalAs(UnmanagedType.BStr)] string bstrClsID);

        /// <summary>
        /// The library id is passed as a string BSTR rather than a Guid, so the caller has to
        /// format it. dwMin, dwMax and dwFlags are 32-bit unsigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        void AddTypeLib([In()] [MarshalAs(UnmanagedType.BStr)] string bstrGUID, [In()] uint dwMin, [In()] uint dwMax, [In()] uint dwFlags);

        /// <summary>
        /// ptrSink goes as a plain IUnknown pointer rather than IDispatch. UnAdvise takes no
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void Advise([In()] [MarshalAs(UnmanagedType.IUnknown)] object ptrSink);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        void UnAdvise();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        void LoadFromFile([In()] [MarshalAs(UnmanagedType.BStr)] string bstrFileName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        void Run();

        /// <summary>
        /// The result comes back as an untyped IUnknown wrapper. Casting it to an interface makes
        /// the runtime call QueryInterface, and a refused cast throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetNamedItemsEnum();

        /// <summary>
        /// The native HRESULT is checked by the runtime, and the int is the method's retval.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        int IsValid();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        void ResetDisabledFunctions();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        void AddDisabledFunction([In()] [MarshalAs(UnmanagedType.BStr)] string bstrName);

        /// <summary>
        /// lVarType is a 16-bit short, so a value such as 0x8000 has to be passed as
        /// unchecked((short)0x8000), which is -32768.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        void ForceTypeCheck([In()] short lVarType);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetTypeLibsEnum();
    }
    
    /// <summary>
    /// InterfaceIsIUnknown makes managed callers see no IDispatch methods, despite the dual flag.
    /// The vtable starts right after IUnknown's three methods, so GetClone is slot 3 and
    /// IsDebuggerAvailable slot 11. DispIds play no part in these calls, so declaration order alone
    /// must match the native layout.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual)]
    [Guid("71554E1F-7410-41D0-A4DE-28E43E4367C8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMMScriptHost2
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678272)]
        int GetClone();

        /// <summary>
        /// Execute, Run, GetScriptDisp and CloseEngine repeat the IAMMScriptHost members of the
        /// same names, each with an extra leading int lId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678273)]
        void Execute([In()] int lId, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrCode, [In()] int fParseOnly);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678274)]
        void Run([In()] int lId);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678275)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetScriptDisp([In()] int lId, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678276)]
        void CloseEngine([In()] int lId);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void StartDebugger();

        /// <summary>
        /// The bool return marshals as VARIANT_BOOL, so native 0 maps to false and any nonzero
        /// value maps to true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        bool CanLaunchDebugger();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void BreakOnNextStatement();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        bool IsDebuggerAvailable();
    }
    
    /// <summary>
    /// Pack = 4 caps field alignment at 4 bytes. On 64-bit the BSTR pointer is at offset 0,
    /// m_dwFlags at 8 and m_ptrDips at 12 rather than 16, for a size of 20. On 32-bit the offsets
    /// are 0, 4 and 8 and the size is 12. Reordering fields or changing Pack breaks agreement with
    /// native copies of the struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct AM_NAMEDITEM_INFO
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_bstrItemName;

        public uint m_dwFlags;

        /// <summary>
        /// Crosses to native code as an IDispatch pointer, and the BSTR field above crosses as a
        /// BSTR pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.IDispatch)]
        public object m_ptrDips;
    }
    
    /// <summary>
    /// The 16-byte Guid sits at 0, the two ushorts at 16 and 18, and m_dwFlags at 20, for a size of
    /// 24 on both 32-bit and 64-bit, since no field needs more than 4-byte alignment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct AM_TYPELIB_INFO
    {
        public System.Guid m_libID;

        /// <summary>
        /// m_dwVerMaj and m_dwVerMin are ushort, 2 bytes each. Widening either one moves m_dwFlags
        /// off offset 20.
        /// </summary>
        public ushort m_dwVerMaj;

        public ushort m_dwVerMin;

        public uint m_dwFlags;
    }
    

    /// <summary>
    /// ComImport together with this Guid makes new AMScriptEditorDlgClass() create the native
    /// object through COM activation by class id, and FCanCreate marks the class as creatable.
    /// ClassInterface None means no class interface is generated, so members are reached only
    /// through the listed interfaces. Each extern member is forwarded by the runtime to the native
    /// object through the interface its declaration belongs to.
    /// </summary>
    [ComImport()]
    [Guid("8D09D87F-9721-4D99-903C-756499FEE67B")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class AMScriptEditorDlgClass : IAMScriptEditorDlg, AMScriptEditorDlg, IAMScriptEditorDlg2, IAMScriptEditorDlg3, IAMScriptEditorDlg4, IAMScriptEditorDlg5
    {
        
        /// <summary>
        /// The public DoModal and SetScriptHost implicitly implement the matching member of any
        /// listed interface that has no explicit implementation below. IAMScriptEditorDlg2 through
        /// IAMScriptEditorDlg5 each implement DoModal explicitly, so calls made through them never
        /// reach this method.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual int DoModal([In()] int hWnd);
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void SetScriptHost([In()] [MarshalAs(UnmanagedType.IDispatch)] object ptrHost);

        /// <summary>
        /// From here each interface version repeats its members as explicit implementations, so a
        /// call through IAMScriptEditorDlg2 uses that interface's own vtable slot. If this DoModal
        /// were removed, the public DoModal would serve IAMScriptEditorDlg2 instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IAMScriptEditorDlg2.DoModal([In()] int hWnd);

        /// <summary>
        /// The getter converts the returned BSTR to a string and the marshaler frees it. The setter
        /// copies the string into a temporary BSTR for the duration of the call.
        /// </summary>
        extern string IAMScriptEditorDlg2.Caption
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IAMScriptEditorDlg2.CodeOrFile
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// WarningOnExit, FileAsSource and HelpButton are plain ints in both directions, so no bool
        /// conversion takes place.
        /// </summary>
        extern int IAMScriptEditorDlg2.WarningOnExit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        extern int IAMScriptEditorDlg2.FileAsSource
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMScriptEditorDlg2.SetScriptHost([In()] [MarshalAs(UnmanagedType.IDispatch)] object ptrHost);

        extern int IAMScriptEditorDlg2.HelpButton
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        extern string IAMScriptEditorDlg2.CustomPropsName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// CloneID defaults to -1 only when the call is made on the class type. C# takes optional
        /// values from the static type of the call, so calls through an interface use that
        /// interface's own default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void SetScriptHostEx([In()] [MarshalAs(UnmanagedType.IDispatch)] object SH, [In()] int CloneID = -1);

        /// <summary>
        /// The IAMScriptEditorDlg3 block repeats the IAMScriptEditorDlg2 block and adds an explicit
        /// SetScriptHostEx.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IAMScriptEditorDlg3.DoModal([In()] int hWnd);

        extern string IAMScriptEditorDlg3.Caption
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IAMScriptEditorDlg3.CodeOrFile
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern int IAMScriptEditorDlg3.WarningOnExit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        extern int IAMScriptEditorDlg3.FileAsSource
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMScriptEditorDlg3.SetScriptHost([In()] [MarshalAs(UnmanagedType.IDispatch)] object ptrHost);

        extern int IAMScriptEditorDlg3.HelpButton
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        extern string IAMScriptEditorDlg3.CustomPropsName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMScriptEditorDlg3.SetScriptHostEx([In()] [MarshalAs(UnmanagedType.IDispatch)] object SH, [In()] int CloneID = -1);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IAMScriptEditorDlg4.DoModal([In()] int hWnd);

        extern string IAMScriptEditorDlg4.Caption
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IAMScriptEditorDlg4.CodeOrFile
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern int IAMScriptEditorDlg4.WarningOnExit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        extern int IAMScriptEditorDlg4.FileAsSource
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMScriptEditorDlg4.SetScriptHost([In()] [MarshalAs(UnmanagedType.IDispatch)] object ptrHost);

        extern int IAMScriptEditorDlg4.HelpButton
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        extern string IAMScriptEditorDlg4.CustomPropsName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMScriptEditorDlg4.SetScriptHostEx([In()] [MarshalAs(UnmanagedType.IDispatch)] object SH, [In()] int CloneID = -1);

        /// <summary>
        /// ReadOnly is implemented explicitly for IAMScriptEditorDlg4 and IAMScriptEditorDlg5 only,
        /// so it is reachable only through a cast to one of them. Its int value reaches the native
        /// side unchanged.
        /// </summary>
        extern int IAMScriptEditorDlg4.ReadOnly
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// The IAMScriptEditorDlg5 block implements the same members as the IAMScriptEditorDlg4
        /// block, plus Modeless.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern int IAMScriptEditorDlg5.DoModal([In()] int hWnd);

        extern string IAMScriptEditorDlg5.Caption
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IAMScriptEditorDlg5.CodeOrFile
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern int IAMScriptEditorDlg5.WarningOnExit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        extern int IAMScriptEditorDlg5.FileAsSource
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMScriptEditorDlg5.SetScriptHost([In()] [MarshalAs(UnmanagedType.IDispatch)] object ptrHost);

        extern int IAMScriptEditorDlg5.HelpButton
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        extern string IAMScriptEditorDlg5.CustomPropsName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMScriptEditorDlg5.SetScriptHostEx([In()] [MarshalAs(UnmanagedType.IDispatch)] object SH, [In()] int CloneID = -1);

        extern int IAMScriptEditorDlg5.ReadOnly
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Only IAMScriptEditorDlg5 is given Modeless here, and only as an explicit implementation,
        /// so code needs a cast to that interface to read or set it.
        /// </summary>
        extern int IAMScriptEditorDlg5.Modeless
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
    }
}

#pragma warning restore 1591
