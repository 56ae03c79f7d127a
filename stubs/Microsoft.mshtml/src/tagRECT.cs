// Stand-in for the browser type library's interop assembly (Microsoft.mshtml), of which 022 uses only tagRECT.
namespace mshtml
{
    using System.Runtime.InteropServices;

    // The Win32 RECT layout: four 32-bit edges.
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct tagRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
