/*
 * Declares runtime-callable wrappers for two COM classes, a keyed collection and a lookup-list
 * branch. Constructing either with new asks COM to create the object registered under its Guid,
 * and the runtime forwards every extern member to that object instead of running managed code. The
 * collection adds, fetches and removes objects by string key and reads them back by integer
 * position, with ItemKey giving the key at a position. Callers can walk it with foreach through
 * its enumerator member, and strings cross the boundary as BSTRs.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// AMCollection Class
    /// </summary>
    [ComImport, Guid("67CB6C8D-B4AD-11D0-A75C-002018345407"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMCollectionClass : IAMCollection, AMCollection, System.Collections.IEnumerable
    {

        // Methods
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
        public virtual extern int Count();
        /// <summary>
        /// The key is sent as a BSTR and the result comes back as an IDispatch pointer wrapped in a
        /// managed object, so callers cast it to the interface they expect.
        /// </summary>
        [DispId(0x60020001)] [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object Get([In, MarshalAs(UnmanagedType.BStr)] string Key);
        /// <summary>
        /// Item and ItemKey take the same integer position, so calling both at one position yields
        /// an object and its key; the valid range is enforced, if at all, by the COM object, not
        /// here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0x60020002)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object Item([In] int Item);
        [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60020003)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string ItemKey([In] int Item);
        /// <summary>
        /// Obj is passed as an IDispatch pointer, the same form in which Get and Item hand objects
        /// back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020004)]
        public virtual extern void Add([In, MarshalAs(UnmanagedType.BStr)] string Key, [In, MarshalAs(UnmanagedType.IDispatch)] object Obj);
        [DispId(0x60020005)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Remove([In, MarshalAs(UnmanagedType.BStr)] string Key);
        /// <summary>
        /// FHidden hides this member from type-library browsers; it hands COM an
        /// IAMCollectionNotify object together with a caller-chosen id.
        /// </summary>
        [DispId(0x60020006), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetNotification([In] int lNotificationID, [MarshalAs(UnmanagedType.Interface), In] IAMCollectionNotify NotificationObject);
        /// <summary>
        /// DispId -4 is the standard COM enumeration member, and the custom marshaler turns the
        /// returned IEnumVARIANT into an IEnumerator, which is what lets foreach run over this
        /// class.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
    }
}

namespace FenveTor.IxvoRa.Interop.AMOm
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// AMComplexLookupListBranch Class
    /// </summary>
    [DefaultMember("Name")]
    [Guid("67CB6D37-B4AD-11D0-A75C-002018345407")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class AMComplexLookupListBranchClass : IAMComplexLookupListBranch, AMComplexLookupListBranch
    {

        // Methods
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020007)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMComplexLookupListLevel NewLevel([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] int Index = -1);
        /// <summary>
        /// Looks a level up by name in a single COM call; what comes back for an unknown name is
        /// decided by the COM object.
        /// </summary>
        [DispId(0x60020008)] [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern AMComplexLookupListLevel GetLevelWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
