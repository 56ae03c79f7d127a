/*
 * Sealed, hidden COM sink for one event interface, creatable only inside this assembly; its cookie
 * starts at zero.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;
    

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IAMEdmComDlgEvents_SinkHelper : IAMEdmComDlgEvents
    {
        public int m_dwCookie;
        internal IAMEdmComDlgEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }
}
