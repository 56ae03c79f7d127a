/*
 * Declares managed views of native COM interfaces so .NET code can call a client application
 * object and receive document property and reference update callbacks. The IAMClientApp family
 * consists of dual interfaces, callable through the vtable or late-bound through IDispatch by
 * DispId. IAMContentFilter and the IAMDocCADLinkEvents pair are IUnknown-only, so calls bind
 * purely by vtable position. Each derived interface repeats its base's members in the same order
 * before adding its own. .NET builds a COM interface's vtable only from the members that interface
 * itself declares, so the repetition keeps slot numbers in line with the native layout.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Guid: {8720fa27-8c5f-44c2-a749-9e6bd723e3e4}
    /// </summary>
    [ComImport, Guid("8720fa27-8c5f-44c2-a749-9e6bd723e3e4"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMClientApp
    {
        /// <summary>
        /// CommandID, varParam and the result all cross as VARIANTs, so any automation type can be
        /// passed, such as a number, string, array or COM object. DispId 1 is the number late-bound
        /// callers use to reach this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ExecuteCommand([In, MarshalAs(UnmanagedType.Struct)] object CommandID, [In, MarshalAs(UnmanagedType.Struct)] object varParam);
        /// <summary>
        /// The event is named by a plain 32-bit integer, and its payload and reply travel as
        /// VARIANTs, as in ExecuteCommand.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object HandleEvent([In] int lEventID, [In, MarshalAs(UnmanagedType.Struct)] object varParam);
        /// <summary>
        /// FHidden only hides the method from type browsers; the method can still be called.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        int ShowAssistant([In] int lAssID);
        /// <summary>
        /// The caller passes in a VARIANT and the callee may replace it, and the marshaler copies
        /// the new value back into the managed variable. The int result is separate from that out
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        int GetSelection([In, Out, MarshalAs(UnmanagedType.Struct)] ref object pvarSelection);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        int ShowAssistantFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        /// <summary>
        /// In COM interface methods a C# bool marshals by default as VARIANT_BOOL, a 16-bit value
        /// where true is -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        bool CanExecuteCommand([In, MarshalAs(UnmanagedType.Struct)] object CommandID);
        /// <summary>
        /// hParent is a 32-bit int rather than IntPtr, and Document is handed over as an IDispatch
        /// pointer, so the object passed must expose IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        bool ShowReferences([In] int hParent, [In, MarshalAs(UnmanagedType.IDispatch)] object Document);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        int GetFeatures();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        int GetClientID();

        /// <summary>
        /// IndexerName makes COM see this property as "Argument" instead of the default "Item".
        /// Both accessors share DispId 10, so late-bound callers see a single string-keyed
        /// property.
        /// </summary>
        [IndexerName("Argument"), DispId(10)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string Name]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// C# cannot declare a named property that takes a parameter, so Confirmation is written as
        /// a SpecialName get_/set_ pair sharing DispId 11. Managed callers must call these as
        /// methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(11)]
        bool get_Confirmation([In] int lConfID);
        /// <summary>
        /// The new value comes last, after the lConfID index, which follows the COM convention for
        /// a property put.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(11)]
        void set_Confirmation([In] int lConfID, [In] bool pvbResult);
        /// <summary>
        /// Takes a feature number and returns an int, like GetFeatures; the meaning of the values
        /// is not defined here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        int GetRestrictions([In] int lFeature);
    }

    /// <summary>
    /// Guid: {5f501b11-4fbd-443d-8167-43ce9fb0e3f9}
    /// </summary>
    [ComImport, Guid("5f501b11-4fbd-443d-8167-43ce9fb0e3f9"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMClientApp2 : IAMClientApp
    {
        /// <summary>
        /// Each inherited member is repeated in base order before CanExecuteCommandEx. Dropping or
        /// reordering any of them would shift later vtable slots, and calls would reach the wrong
        /// native function.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ExecuteCommand([In, MarshalAs(UnmanagedType.Struct)] object CommandID, [In, MarshalAs(UnmanagedType.Struct)] object varParam);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object HandleEvent([In] int lEventID, [In, MarshalAs(UnmanagedType.Struct)] object varParam);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        int ShowAssistant([In] int lAssID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        int GetSelection([In, Out, MarshalAs(UnmanagedType.Struct)] ref object pvarSelection);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        int ShowAssistantFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        bool CanExecuteCommand([In, MarshalAs(UnmanagedType.Struct)] object CommandID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        bool ShowReferences([In] int hParent, [In, MarshalAs(UnmanagedType.IDispatch)] object Document);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        int GetFeatures();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        int GetClientID();

        [IndexerName("Argument"), DispId(10)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string Name]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(11)]
        bool get_Confirmation([In] int lConfID);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(11)]
        void set_Confirmation([In] int lConfID, [In] bool pvbResult);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        int GetRestrictions([In] int lFeature);
        /// <summary>
        /// This is the only member IAMClientApp2 adds. It takes slot 13, right after
        /// GetRestrictions, and extends CanExecuteCommand with an integer command group.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        bool CanExecuteCommandEx([In, MarshalAs(UnmanagedType.Struct)] object CommandID, [In] int lCommandGroup);
    }

    /// <summary>
    /// Guid: {484c03bb-2ce6-4906-8d6f-d7f508aba362}
    /// </summary>
    [ComImport, Guid("484c03bb-2ce6-4906-8d6f-d7f508aba362"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAMClientApp3 : IAMClientApp2
    {
        /// <summary>
        /// IAMClientApp3 repeats all thirteen IAMClientApp2 members, CanExecuteCommandEx included,
        /// so GetMappedString lands in the next slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ExecuteCommand([In, MarshalAs(UnmanagedType.Struct)] object CommandID, [In, MarshalAs(UnmanagedType.Struct)] object varParam);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object HandleEvent([In] int lEventID, [In, MarshalAs(UnmanagedType.Struct)] object varParam);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        int ShowAssistant([In] int lAssID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        int GetSelection([In, Out, MarshalAs(UnmanagedType.Struct)] ref object pvarSelection);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        int ShowAssistantFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        bool CanExecuteCommand([In, MarshalAs(UnmanagedType.Struct)] object CommandID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        bool ShowReferences([In] int hParent, [In, MarshalAs(UnmanagedType.IDispatch)] object Document);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        int GetFeatures();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        int GetClientID();

        [IndexerName("Argument"), DispId(10)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string Name]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(11)]
        bool get_Confirmation([In] int lConfID);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(11)]
        void set_Confirmation([In] int lConfID, [In] bool pvbResult);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        int GetRestrictions([In] int lFeature);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        bool CanExecuteCommandEx([In, MarshalAs(UnmanagedType.Struct)] object CommandID, [In] int lCommandGroup);
        /// <summary>
        /// Both arguments and the result are BSTRs. The marshaler turns the returned BSTR into a
        /// managed string and frees the native copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMappedString([In, MarshalAs(UnmanagedType.BStr)] string bstrSource, [In, MarshalAs(UnmanagedType.BStr)] string bstrCategory);
    }

    /// <summary>
    /// Guid: {c8548430-179a-4c6d-9059-fe69fce48e01}
    /// </summary>
    [ComImport, Guid("c8548430-179a-4c6d-9059-fe69fce48e01"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMContentFilter
    {
        /// <summary>
        /// The interface has no IDispatch, so there are no DispIds and the position in the vtable
        /// alone binds the call. Options is passed by reference but marked only [In], so the
        /// marshaler copies it into the call without copying changes back. Progress is passed as a
        /// raw interface pointer of the IAMProgress type from the AMOm namespace.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoFilter([In, MarshalAs(UnmanagedType.BStr)] string AmfsCtx, [In, MarshalAs(UnmanagedType.Struct)] ref object Options, [In, MarshalAs(UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOm.IAMProgress Progress);
    }

    /// <summary>
    /// Guid: {78fc54f7-fd01-4fc9-b259-2d3c48ad7b80}
    /// </summary>
    [ComImport, Guid("78fc54f7-fd01-4fc9-b259-2d3c48ad7b80"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FRestricted | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FHidden)]
    public interface IAMDocCADLinkEvents
    {
        /// <summary>
        /// FRestricted and FHidden keep this callback interface out of scripting and type browsers.
        /// A managed implementer must supply every method, and the native side binds them by slot
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeUpdateProperties([In] bool ToFile);
        /// <summary>
        /// Each callback in this group receives the ToFile flag as a separate argument, so an
        /// implementer cannot learn it from any shared state here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeUpdateProperties([In] bool ToFile);
        /// <summary>
        /// Value is [In, Out] by reference, so an implementation can replace the VARIANT before it
        /// is written, and the replacement is copied back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeWriteProperty([In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value);
        /// <summary>
        /// This mirrors BeforeWriteProperty for the read path: an implementation may rewrite Value
        /// after it is read, and the change flows back through the by-reference VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterReadProperty([In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterUpdateProperties([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateUpdateProperties([In] bool ToFile);
        /// <summary>
        /// The reference callbacks follow the same Initialize, Before, After and Terminate naming
        /// as the property group, each with its own ToFile flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateUpdateReferences([In] bool ToFile);
        /// <summary>
        /// RefFile arrives as a BSTR along with two VARIANT_BOOL flags.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnUpdateReference([In, MarshalAs(UnmanagedType.BStr)] string RefFile, [In] bool IsCreated, [In] bool ToFile);
    }

    /// <summary>
    /// Guid: {7becdf67-f362-4e13-987a-60e37b2c59ce}
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("7becdf67-f362-4e13-987a-60e37b2c59ce"), TypeLibType(TypeLibTypeFlags.FRestricted | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FHidden)]
    public interface IAMDocCADLinkEvents2 : IAMDocCADLinkEvents
    {
        /// <summary>
        /// IAMDocCADLinkEvents2 repeats all eleven base callbacks in the same order before
        /// appending two more, since vtable position is the only binding for this IUnknown
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeUpdateProperties([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeUpdateProperties([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeWriteProperty([In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterReadProperty([In, MarshalAs(UnmanagedType.BStr)] string PropertyName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterUpdateProperties([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateUpdateProperties([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitializeUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TerminateUpdateReferences([In] bool ToFile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnUpdateReference([In, MarshalAs(UnmanagedType.BStr)] string RefFile, [In] bool IsCreated, [In] bool ToFile);
        /// <summary>
        /// MTBProperties is passed by value, unlike the per-property hooks, so an implementation
        /// cannot replace the VARIANT the caller holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeWriteMTBProperties([In, MarshalAs(UnmanagedType.Struct)] object MTBProperties);
        /// <summary>
        /// This is the last slot in the interface; any new callback would have to follow it to keep
        /// the existing positions stable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterReadMTBProperties([In, MarshalAs(UnmanagedType.Struct)] object MTBProperties);
    }
}
