/*
 * Declares a COM context interface that is both dual and dispatchable and extends IAMContext3, so
 * callers can reach it through vtable slots or by DispId. Callers read a context's name,
 * identifier, creation date, host and user-context flag, list sub-contexts and user contexts as
 * collections, and read or write its security data and work-isolation state, all handled by the
 * COM object behind the wrapper.
 */
namespace FenveTor.IxvoRa.Interop.AMOm {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    [Guid("EE070F63-20EB-47D5-90B4-852836A3301A")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public partial interface IAMContext4 : IAMContext3 {
        [DispId(0)]
        string Name {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610743809)]
        string DisplayName {
            [DispId(1610743809)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // DisplayName is the only property here with a setter, and its string goes in as a
            // BSTR.
            [DispId(1610743809)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(1610743811)]
        string ID {
            [DispId(1610743811)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610743814)]
        bool IsUserContext {
            [DispId(1610743814)]
            get;
        }
        
        /// <summary>
        /// C# callers index the context directly, while other .NET languages see this indexer as
        /// SubContexts. Omitted arguments become false, a DispatchWrapper around null for the
        /// property definitions, and -1 for the sort key.
        /// </summary>
        [DispId(1610743815)]
        [IndexerName("SubContexts")]
        FenveTor.IxvoRa.Interop.AMOm.AMTableViewROCollection this[[In()] [Optional()] [DefaultParameterValue(false)] bool fContextHosts, [In()] [Optional()] [MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant()] object PropertyDefCollection, [In()] int SortOn = -1] {
            [DispId(1610743815)]
            [TypeLibFunc(TypeLibFuncFlags.FSource)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Security data travels as a VARIANT in both directions through an explicit get_/set_ pair
        /// that shares one DispId instead of a property, and the setter takes its value by ref.
        /// </summary>
        [DispId(1610743819)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_SecurityData();
        
        [DispId(1610743819)]
        void set_SecurityData([In()] [MarshalAs(UnmanagedType.Struct)] ref object SecurityData);
        
        [DispId(1610743824)]
        System.DateTime CreationDate {
            [DispId(1610743824)]
            get;
        }
        
        [DispId(1610743825)]
        object ContextHost {
            [DispId(1610743825)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Takes the same optional arguments, with the same defaults, as the SubContexts indexer.
        /// </summary>
        [DispId(1610743826)]
        [TypeLibFunc(TypeLibFuncFlags.FSource)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FenveTor.IxvoRa.Interop.AMOm.AMTableViewROCollection get_UserContexts([In()] [Optional()] [DefaultParameterValue(false)] bool fContextHosts, [In()] [Optional()] [MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant()] object PropertyDefCollection, [In()] int SortOn = -1);
        
        [DispId(1610809346)]
        bool IsWorkIsolationContext {
            [DispId(1610809346)]
            get;
        }
        
        /// <summary>
        /// The work-isolation state is written through this method, because IsWorkIsolationContext
        /// has only a getter.
        /// </summary>
        [DispId(1610874880)]
        void SetWorkIsolationContext([In()] bool WorkIsolationContext);
    }
}
