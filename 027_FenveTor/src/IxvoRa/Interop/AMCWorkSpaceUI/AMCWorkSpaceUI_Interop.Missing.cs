namespace FenveTor.IxvoRa.Interop.AMCWorkSpaceUI {

    /// <summary>
    /// Coclass interface of the workspace location; it adds nothing to IWSLocation. Rebuilt here:
    /// the type library's IID is not known, so it carries IWSLocation's.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("EDDDE94C-3434-415E-BD33-B53933D21E3D")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface WSLocationCOM : IWSLocation {
    }

    /// <summary>
    /// Base of IAMXCommands3; no member of it is called. Rebuilt here: its IID is not known.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("C2DAA409-9A69-4C8B-AE06-5A18190C7DF2")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMXCommands2 : IAMXCommands {
    }
}

namespace FenveTor.IxvoRa.Interop.AMCWorkSpace {

    /// <summary>
    /// Base of IAMCFSObject; no member of it is called. Rebuilt here: its IID is not known.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("BD3C0C6B-A0E0-4D7B-A395-0F57E8EF98A5")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IAMCObjectWithType {
    }
}
