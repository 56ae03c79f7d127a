namespace FenveTor.IxvoRa.Interop.AMCWorkSpaceUI
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of WSVaultUIClass, built from the class's interface list. Rebuilt here:
    /// the type library's IID is not known, so it carries IICVaultUI's.
    /// </summary>
    [ComImport(), Guid("BD5027DE-A800-4C9F-9441-0870C16E4DEA"), CoClass(typeof(WSVaultUIClass))]
    public interface WSVaultUI : IICVaultUI
    {
    }
}

namespace FenveTor.IxvoRa.Interop.AMCWorkSpaceUI
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial class WSVaultUIClass
    {
        /// <summary>
        /// IICVaultUI's property, which the class's interface list implies.
        /// </summary>
        [DispId(3)]
        public virtual extern string SelectedID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
