/*
 * Declares the COM interfaces for a vault and for the file-system objects it hands out.
 * IAMCVault.GetFSObject returns an IAMCFSObject, whose indexed values can then be read or written
 * and committed through Update. Both interfaces are ComImport, so no managed class implements
 * them: a COM object is cast to them, and each call crosses into that object. Strings cross as
 * BSTRs and object values cross as VARIANTs. The TypeIdentifier scope and name let the runtime
 * treat these interfaces as the same type as declarations in other assemblies that carry the same
 * pair.
 */
namespace FenveTor.IxvoRa.Interop.AMCWorkSpace {
  using System.Runtime.InteropServices;
  
  
  /// <summary>
  /// Casting a COM object to this interface queries it for the IID in the Guid attribute, and the
  /// cast throws InvalidCastException if the object does not support that IID.
  /// </summary>
  [System.Runtime.InteropServices.TypeIdentifierAttribute("A4C60FE1-817D-4AAB-8A22-C45E969E51FD", "FenveTor.IxvoRa.Interop.AMCWorkSpace.IAMCVault")]
  [System.Runtime.InteropServices.GuidAttribute("6F5FC2D0-027C-4961-B09B-21F4084D8ECB")]
  [System.Runtime.InteropServices.ComImportAttribute()]
  public interface IAMCVault {
    
    [System.Runtime.InteropServices.DispIdAttribute(0)]
    string Context {
      [System.Runtime.InteropServices.DispIdAttribute(0)]
      [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
    }
    
    /// <summary>
    /// IndexerName exposes this indexer as Attribute to late-bound and other-language callers,
    /// while C# code still writes vault[index]. Both the index and the value are VARIANTs, so any
    /// COM-compatible value can be passed, and the COM object decides which keys it accepts.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
    [System.Runtime.CompilerServices.IndexerNameAttribute("Attribute")]
    object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] {
      [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
      [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
      [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [param: System.Runtime.InteropServices.InAttribute()]
      [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
      set;
    }
    
    /// <summary>
    /// Path and ID both default to empty strings, so a caller can supply just one of them by named
    /// argument. The result arrives as an interface pointer wrapped as IAMCFSObject, or as null if
    /// the callee returns a null pointer.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    IAMCFSObject GetFSObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path = "", [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ID = "");
    
    /// <summary>
    /// Readable and writable, and the setter passes the new string to the COM object as a BSTR.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(1610743824)]
    string BaseVaultURL {
      [System.Runtime.InteropServices.DispIdAttribute(1610743824)]
      [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
      [System.Runtime.InteropServices.DispIdAttribute(1610743824)]
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [param: System.Runtime.InteropServices.InAttribute()]
      [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
      set;
    }
  }
  
  [System.Runtime.InteropServices.TypeIdentifierAttribute("A4C60FE1-817D-4AAB-8A22-C45E969E51FD", "FenveTor.IxvoRa.Interop.AMCWorkSpace.IAMCFSObject")]
  [System.Runtime.InteropServices.GuidAttribute("BD3C0C6B-A0E0-4D7B-A395-0F57E8EF98A4")]
  [System.Runtime.InteropServices.ComImportAttribute()]
  public interface IAMCFSObject : FenveTor.IxvoRa.Interop.AMCWorkSpace.IAMCObjectWithType {
    /// <summary>
    /// Late-bound and other-language callers see this indexer under the name DBAttribute. Like the
    /// vault's indexer, it takes and returns VARIANTs, so callers must check the runtime type of
    /// what they read back.
    /// </summary>
    [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
    [System.Runtime.CompilerServices.IndexerNameAttribute("DBAttribute")]
    object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Index] {
      [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      get;
      [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
      [param: System.Runtime.InteropServices.InAttribute()]
      [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
      set;
    }
    
    /// <summary>
    /// Cancel defaults to false, so calling Update() with no argument passes false to the object.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    void Update([System.Runtime.InteropServices.InAttribute()] bool Cancel = false);
  }
}
