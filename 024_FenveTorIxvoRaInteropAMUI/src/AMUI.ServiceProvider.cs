// Members of the AMUI type library that the vault API (015) uses and this part lacked; the IIDs of IAMStall and AMStall are not known, so they carry none.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMUI
{
    public partial interface DAMServiceProvider
    {
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Service([In, MarshalAs(UnmanagedType.BStr)] string bstrService);
        void set_Service([In, MarshalAs(UnmanagedType.BStr)] string bstrService, [In, MarshalAs(UnmanagedType.Struct)] object pVal);
    }

    public partial class AMServiceProviderClass
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object get_Service([In, MarshalAs(UnmanagedType.BStr)] string bstrService);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_Service([In, MarshalAs(UnmanagedType.BStr)] string bstrService, [In, MarshalAs(UnmanagedType.Struct)] object pVal);
    }

    // The stall service: a keeping place for objects of the client session, emptied by Clean.
    public partial interface IAMStall
    {
        void Clean();
    }

    // Coclass interface of AMStallClass.
    public partial interface AMStall : IAMStall
    {
    }
}
