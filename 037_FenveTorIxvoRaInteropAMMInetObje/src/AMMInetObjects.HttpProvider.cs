// Members of the AMMInetObjects type library (the web vault's HTTP objects) that the vault API (015) uses and this part lacked; the IIDs of IAMHttpProvider, IICGCF and AMHttpProvider are not known, so they carry none.
using System;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMMInetObjects
{
    public partial interface IAMXObject2
    {
        string ID { get; set; }
        int ObjectFlags { get; set; }
        AMHttpProvider Provider { get; set; }
        string WebVaultContext { get; set; }
    }

    public partial interface IAMHttpProvider
    {
        void Init([In, MarshalAs(UnmanagedType.BStr)] string Url, [In, MarshalAs(UnmanagedType.BStr)] string UserName, [In, MarshalAs(UnmanagedType.BStr)] string Password);
        void Advise([In, MarshalAs(UnmanagedType.IUnknown)] object Window);
    }

    // The upload functions of the HTTP provider.
    public partial interface IICGCF
    {
        void GCFInit([In, MarshalAs(UnmanagedType.BStr)] string Url, [In, MarshalAs(UnmanagedType.BStr)] string VaultName, [In, MarshalAs(UnmanagedType.BStr)] string UserName, [In, MarshalAs(UnmanagedType.BStr)] string Password);
        void GCFUpload([In, MarshalAs(UnmanagedType.BStr)] string DestFileName, [In, MarshalAs(UnmanagedType.BStr)] string SrcFilePath);
    }

    // Coclass interface of AMHttpProviderClass.
    public partial interface AMHttpProvider : IAMHttpProvider
    {
    }
}
