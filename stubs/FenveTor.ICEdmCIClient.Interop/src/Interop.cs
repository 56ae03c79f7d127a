// Stand-in for the type library of the content-index DCOM server (FenveTor.ICEdmCIClient.Interop): the interfaces the Explorer server calls.
using System;
using System.Runtime.InteropServices;

namespace FenveTor.ICEdmCIClient
{
    internal static class NamespaceDoc { }
}

namespace FenveTor.ICEdmCIClient.Interop
{
    /// <summary>
    /// The COM enumerator of GUIDs that a content query returns its results through.
    /// </summary>
    [ComImport, Guid("0002E000-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumGUID
    {
        void Next(uint celt, out Guid rgelt, out uint pceltFetched);
        void Skip(uint celt);
        void Reset();
        void Clone(out IEnumGUID ppenum);
    }

    /// <summary>
    /// The expression side of a content query: what to search for.
    /// </summary>
    [ComImport, Guid("2D0C6B7A-93E4-4C49-9C5E-2B1F0A7C8E31")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IICCIQueryExpression
    {
        void AddContent([In, MarshalAs(UnmanagedType.LPWStr)] string Content, [In] int Flags);
    }
}
