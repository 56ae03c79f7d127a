/*
 * Declares managed views of COM dual interfaces so that .NET code can call an external COM
 * component. Every member has no managed body: each call goes to the native object, either through
 * its vtable or, for late-bound callers, through IDispatch using the member's DispId. The
 * versioned interfaces extend earlier ones. The collection interfaces share one member layout:
 * enumerator, default indexed item, Add, Remove and RemoveAll. Strings cross the boundary as BSTR
 * and object values as VARIANT, and no state is held on the managed side.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid must equal an interface ID the native object answers to when queried, otherwise
    /// casting a COM object to this type throws InvalidCastException.
    /// </summary>
    [ComImport, Guid("1231BA24-6C30-43F5-93B4-369FD7680FDD"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkProperty2 : IAMLinkProperty1
    {
        /// <summary>
        /// The indexer is named CustomProperty in metadata, so callers without C# indexer syntax
        /// see get_CustomProperty and set_CustomProperty. The name goes across as a BSTR and the
        /// value as a VARIANT, so the returned object's runtime type follows the variant type the
        /// native side supplies.
        /// </summary>
        [IndexerName("CustomProperty"), DispId(2)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [return: MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Late-bound calls pick the member by DispId rather than by name, so each DispId must
        /// match the component's type library; the getter and setter share it as a property get/put
        /// pair.
        /// </summary>
        [DispId(11)]
        string AppName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(12)]
        string AMName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(12), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(12), MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Value travels as a VARIANT in both directions, so a stored value may come back as a
        /// different managed type than the one assigned if the native side converts it.
        /// </summary>
        [DispId(14)]
        object Value { [return: MarshalAs(UnmanagedType.Struct)] [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Only a getter is declared, so this flag, like IsChanged below, can be read but not
        /// assigned through this interface.
        /// </summary>
        [DispId(15)]
        bool IsValid { [DispId(15), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(16)]
        bool IsChanged { [DispId(16), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x11), MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
    }

    [ComImport, Guid("122CEFEE-765E-4AFF-939E-A1F8C39A8B3D"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkPropertyCollection : IAMLinkObjectCollection
    {
        /// <summary>
        /// DispId -4 is the standard new-enum identifier, which lets foreach and late-bound
        /// enumeration find this member. The custom marshaler wraps the returned COM enumerator as
        /// an IEnumerator, so each element arrives as object and must be cast.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalCookie="", MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
        /// <summary>
        /// DispId 0 makes get_Item the default member, so late-bound callers can index the
        /// collection directly. The valid index range and whether it starts at 0 or 1 are decided
        /// by the native collection.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        AMLinkObject get_Item([In] int lIndex);
        /// <summary>
        /// Add, Remove(int) and RemoveAll use DispIds 12 to 14 in every collection interface here,
        /// and Remove takes the same kind of index as get_Item.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] AMLinkObject pItem);
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In] int lIndex);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveAll();
    }

    /// <summary>
    /// Each inherited member is redeclared with new, in the base order. COM interop does not place
    /// a base interface's members in a derived interface's vtable, so these redeclarations fill the
    /// slots the native object expects. Reordering or dropping one would make calls land on the
    /// wrong native method.
    /// </summary>
    [ComImport, Guid("C2E518F9-B24F-43D7-9AC9-D67C017C643E"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkPropertyCollection1 : IAMLinkPropertyCollection
    {
        [IndexerName("CustomProperty"), DispId(2)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [return: MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalCookie="", MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        new IEnumerator GetEnumerator();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        new AMLinkObject get_Item([In] int lIndex);
        /// <summary>
        /// Count sits between get_Item and Add only in this versioned interface, so its position
        /// fixes the slot number of every member declared after it.
        /// </summary>
        [DispId(11)]
        int Count { [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        new void Add([In, MarshalAs(UnmanagedType.Interface)] AMLinkObject pItem);
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
        new void Remove([In] int lIndex);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        new void RemoveAll();
        /// <summary>
        /// By default the DateTime argument is marshalled as an OLE Automation DATE, which drops
        /// sub-millisecond ticks before the native side formats it with the Format string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall)]
        string FormatDateTimeValue([In] DateTime DateTime, [In, MarshalAs(UnmanagedType.BStr)] string Format);
    }

    [ComImport, Guid("A260DAE1-E86A-45B8-9E87-FECE252305E4"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public partial interface IAMLinkReference : IAMLinkObject
    {
        /// <summary>
        /// The versioned reference interfaces redeclare ReplaceTarget with the same DispId 0x10, so
        /// late-bound calls reach one member whichever interface is used.
        /// </summary>
        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall)]
        void ReplaceTarget();
    }

    [ComImport, Guid("E4992099-C0B3-42FB-8AB0-1A723530E3B0"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkReference1 : IAMLinkReference
    {
        [IndexerName("CustomProperty"), DispId(2)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [return: MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// RefType is marshalled as a COM interface pointer, so reading it yields a wrapper around
        /// a native object and assigning it passes that object's pointer back.
        /// </summary>
        [DispId(11)]
        AMLinkReferenceType RefType { [return: MarshalAs(UnmanagedType.Interface)] [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(12)]
        string DisplayName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(12), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(12), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall)]
        new void ReplaceTarget();
    }

    /// <summary>
    /// The new members, ReplaceName and Remove, come after all redeclared ones, leaving the earlier
    /// slot positions unchanged.
    /// </summary>
    [ComImport, Guid("8C0C57A5-C589-4B56-8769-458F4FE673A0"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkReference2 : IAMLinkReference1
    {
        [IndexerName("CustomProperty"), DispId(2)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [return: MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(11)]
        new AMLinkReferenceType RefType { [return: MarshalAs(UnmanagedType.Interface)] [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(12)]
        new string DisplayName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(12), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(12), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall)]
        new void ReplaceTarget();
        /// <summary>
        /// ReplaceName declares only a getter and is read-only here.
        /// </summary>
        [DispId(0x11)]
        string ReplaceName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x11), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Unlike the collections' Remove(int), this Remove takes no index and is called on the
        /// reference object itself.
        /// </summary>
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall)]
        void Remove();
    }

    /// <summary>
    /// Same layout and DispIds as the property collection; the Guid alone tells the two interfaces
    /// apart when the native object is queried.
    /// </summary>
    [ComImport, Guid("6058319D-090D-4554-B4DE-00FE81466B9F"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkReferenceCollection : IAMLinkObjectCollection
    {
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalCookie="", MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLinkObject get_Item([In] int lIndex);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] AMLinkObject pItem);
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In] int lIndex);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveAll();
    }

    /// <summary>
    /// As with the property collection, the inherited members are redeclared in base order and
    /// Count is inserted after get_Item, so member order here must match the native vtable.
    /// </summary>
    [ComImport, Guid("FE542411-66CE-47F2-A469-95E1B4DB1E8A"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkReferenceCollection1 : IAMLinkReferenceCollection
    {
        [IndexerName("CustomProperty"), DispId(2)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [return: MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalCookie="", MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        new IEnumerator GetEnumerator();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        new AMLinkObject get_Item([In] int lIndex);
        [DispId(11)]
        int Count { [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        new void Add([In, MarshalAs(UnmanagedType.Interface)] AMLinkObject pItem);
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
        new void Remove([In] int lIndex);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        new void RemoveAll();
    }

    [ComImport, Guid("80BAFEE4-9FF4-4208-BFB3-21A07147DD45"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public partial interface IAMLinkWorkSpace : IAMLinkObject
    {
        /// <summary>
        /// Both arguments are passed as BSTRs, and the returned BSTR is copied into a managed
        /// string and freed by the interop marshaler.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        string GetAMEnvironmentFile([In, MarshalAs(UnmanagedType.BStr)] string bsVaultAddress, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName);
        [DispId(0x13), MethodImpl(MethodImplOptions.InternalCall)]
        void Initialise();
        /// <summary>
        /// GetAMHookFlags returns the same int flags value that PutAMHookFlags takes.
        /// </summary>
        [DispId(0x15), MethodImpl(MethodImplOptions.InternalCall)]
        int GetAMHookFlags();
        /// <summary>
        /// Remove defaults to false, and C# writes that default in at the call site, so a call that
        /// omits the argument passes false to the native method.
        /// </summary>
        [DispId(0x16), MethodImpl(MethodImplOptions.InternalCall)]
        void PutAMHookFlags([In] int lFlags, [In] bool Remove = false);
        /// <summary>
        /// AllowURLs is likewise optional, and an omitted argument is compiled as false; the
        /// relative path is computed on the native side from the two BSTR paths.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x1d), MethodImpl(MethodImplOptions.InternalCall)]
        string MakeRelativePath([In, MarshalAs(UnmanagedType.BStr)] string BasePath, [In, MarshalAs(UnmanagedType.BStr)] string SourcePath, [In] bool AllowURLs = false);
    }
}
