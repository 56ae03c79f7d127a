/*
 * Binds a managed class to a COM coclass by its GUID, so creating it with new activates the COM
 * object. Each member is an extern InternalCall, so the runtime forwards calls to that object and
 * marshals the arguments.
 */
namespace FenveTor.IxvoRa.Interop.AMCWorkSpaceUI
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMCWorkSpace;
    using FenveTor.IxvoRa.Interop.AMEdm;

    [ComImport(), Guid("2A48658C-F514-412A-8BB6-5E40937BB504"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public partial class WSVaultUIClass : IICVaultUI, WSVaultUI, IWSLocationInit
    {

        /// <summary>
        /// An omitted window handle or options value arrives as 0. inServices is marshalled as an
        /// IDispatch pointer, and the returned BSTR becomes a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string SelectFolder([Optional(), DefaultParameterValue(0)] [In()] int hwndParent, [Optional(), DefaultParameterValue(0)] [In()] int Options, [Optional()] [In()] [MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant()] object inServices);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetLocation([In()] [MarshalAs(UnmanagedType.Interface)] WSLocationCOM Location);

        /// <summary>
        /// Returns the COM interface pointer wrapped as WSLocationCOM. An omitted parent window is
        /// passed as 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern WSLocationCOM SelectLocation([Optional(), DefaultParameterValue(0)] [In()] int inParentWnd);
    }
}
