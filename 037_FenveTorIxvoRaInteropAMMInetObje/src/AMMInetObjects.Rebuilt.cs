using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMMInetObjects
{
    // Rebuilt from its callers (015 wraps every server and object of this library as one); its IID is not known, so it carries none.
    public partial interface IAMXObject
    {
    }

    // Rebuilt from its callers (015's object wrapper queries it); its IID and DispIds are not known, so it carries none.
    public partial interface IAMXObject2 : IAMXObject
    {
    }

    // Rebuilt from the members IAMXServer2 redeclares with new; its IID is not known, so it carries none.
    public partial interface IAMXServer : IAMXObject
    {
        void StartSession([In, MarshalAs(UnmanagedType.BStr)] string ProductCode, [MarshalAs(UnmanagedType.BStr)] out string Warning, [MarshalAs(UnmanagedType.BStr)] out string ServerVersion);
        void EndSession();
        void OpenRepository([In] int CloseIfOpen);
        void CloseRepository([In] int Submit);
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCollectionElements([In] int StartRow = 0, [In] int RowsNumber = -1);
        [return: MarshalAs(UnmanagedType.Struct)]
        object CallRemote([In, MarshalAs(UnmanagedType.BStr)] string Script, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object Arguments, [In] int Flags = 0);
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_NavigationPath([In, MarshalAs(UnmanagedType.BStr)] string bstrId, [In, MarshalAs(UnmanagedType.BStr)] string strNavViewID);
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_ResolveAssemblyMatchingFile([In, MarshalAs(UnmanagedType.BStr)] string bsFilePath, [In, MarshalAs(UnmanagedType.BStr)] string bsMissingFileName, [In, MarshalAs(UnmanagedType.BStr)] string bsExcludeFolder);
    }

    // Rebuilt from the members IAMXInternal3 redeclares with new; its IID and DispIds are not known, so it carries none.
    public partial interface IAMXInternal2
    {
        void CollectAllInfo([In, MarshalAs(UnmanagedType.IDispatch)] object XmlDoc);
        void New([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string DocTypeID, [In] int Options, [MarshalAs(UnmanagedType.BStr)] out string WizardURL, [Optional, In, MarshalAs(UnmanagedType.BStr)] string BatchID);
        void InvokeCommandByURL([In, MarshalAs(UnmanagedType.BStr)] string URL);
        void SetUploadDetails([In] int FireReplaceContent, [Optional, In, MarshalAs(UnmanagedType.BStr)] string ReplacementFileName);
        object SiteCacheUsers { get; }
        string ClientType { set; }
        bool SiteCacheConfig { get; }
    }
}
