/*
 * Wraps the COM lookup-list class, whose operations can be reached two ways: through public
 * virtual members carrying DispIds, and through explicit IAMComplexLookupList2 implementations
 * that run only when the object is held through that interface. Both routes are extern and reach
 * the same COM object. Callers set a value root, build named levels, assign objects at string
 * paths and ask for an object's path. The interface route adds name, id, display name, link roles
 * and a levels collection, and public members without DispIds map value objects to levels.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// AMComplexLookupList Class
    /// </summary>
    [ComImport, Guid("67CB6D35-B4AD-11D0-A75C-002018345407"), DefaultMember("Name"), ClassInterface(ClassInterfaceType.None)]
    public class AMComplexLookupListClass : IAMComplexLookupList, AMComplexLookupList, IAMComplexLookupList2
    {

        // Methods
        [DispId(0x60020009)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetValueRoot([In] bool fOwning, [MarshalAs(UnmanagedType.Interface), In] AMObject ValueRoot);
        /// <summary>
        /// Optional lets callers leave Object out; Path is passed to COM as a BSTR without any
        /// managed-side checking.
        /// </summary>
        [DispId(0x6002000a)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AssignObject([In, MarshalAs(UnmanagedType.BStr)] string Path, [Optional, In, MarshalAs(UnmanagedType.Interface)] AMObject Object);
        /// <summary>
        /// Shaped as the reverse of AssignObject: it takes an object and gets back a path string
        /// from COM.
        /// </summary>
        [DispId(0x6002000b)] [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string GetValuePath([In, MarshalAs(UnmanagedType.Interface)] AMObject Object);
        /// <summary>
        /// When a caller omits Index, C# supplies -1; any other value is passed through unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000d)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMComplexLookupListLevel NewLevel([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] int Index = -1);
        [DispId(0x6002000e)] [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern AMComplexLookupListLevel GetLevelWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// UnmanagedType.Struct on an object return means the result arrives as a VARIANT, so the
        /// managed type of the value depends on the variant type COM sets.
        /// </summary>
        [DispId(0x6002000f)] [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object ApplyProperties();

        /// <summary>
        /// The explicit implementations from here on carry no DispId and can only be called through
        /// an IAMComplexLookupList2 reference; they repeat the public members above with the same
        /// marshaling.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IAMComplexLookupList2.ApplyProperties();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMComplexLookupList2.AssignObject([In, MarshalAs(UnmanagedType.BStr)] string Path, [MarshalAs(UnmanagedType.Interface), Optional, In] AMObject Object);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern AMComplexLookupListLevel IAMComplexLookupList2.GetLevelWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string IAMComplexLookupList2.GetValuePath([In, MarshalAs(UnmanagedType.Interface)] AMObject Object);
        /// <summary>
        /// C# ignores this default on an explicit implementation, because callers go through the
        /// interface, and the interface's own declaration decides what is passed when Index is left
        /// out.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern AMComplexLookupListLevel IAMComplexLookupList2.NewLevel([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] int Index = -1);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAMComplexLookupList2.SetValueRoot([In] bool fOwning, [MarshalAs(UnmanagedType.Interface), In] AMObject ValueRoot);

        /// <summary>
        /// Takes a value object as IAMObject and a level; UnMap takes only a level.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MapValueObject([In, MarshalAs(UnmanagedType.Interface)] IAMObject ValueObject, [In, MarshalAs(UnmanagedType.Interface)] AMComplexLookupListLevel Level);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UnMap([In, MarshalAs(UnmanagedType.Interface)] AMComplexLookupListLevel Level);
        /// <summary>
        /// Takes no arguments and returns nothing, so any input it uses must already be held by the
        /// COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ApplyRoot();

        // Properties
        extern string IAMComplexLookupList2.DisplayName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        /// <summary>
        /// Only a getter is declared, so through this interface ID is read-only, unlike
        /// DisplayName.
        /// </summary>
        extern string IAMComplexLookupList2.ID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Levels comes back as an AMTableViewCollection interface, so it is read through that
        /// interface's members rather than as a managed list.
        /// </summary>
        extern AMTableViewCollection IAMComplexLookupList2.Levels { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        extern string IAMComplexLookupList2.Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// ObjectLinkRole and ValuesLinkRole are both read-write and pass their strings to COM as
        /// BSTRs.
        /// </summary>
        extern string IAMComplexLookupList2.ObjectLinkRole { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        /// <summary>
        /// No setter is declared, so within this class SetValueRoot is the only way to change the
        /// value root.
        /// </summary>
        extern AMObject IAMComplexLookupList2.ValueRoot { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        extern string IAMComplexLookupList2.ValuesLinkRole { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
