using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FenveTor.IxvoRa.Meridian.Interop;

namespace FenveTor.IxvoRa.Meridian.Helpers
{
    /// <summary>
    /// Hands a Windows Forms owner window to a COM server as an OLE window.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class OleWindowWrapper : IOleWindow, IWin32Window
    {
        private readonly IWin32Window _owner;

        public OleWindowWrapper(IWin32Window owner)
        {
            if (owner == null)
                throw new ArgumentNullException("owner");
            _owner = owner;
        }

        public IntPtr Handle
        {
            get { return _owner.Handle; }
        }

        void IOleWindow.GetWindow(out IntPtr phwnd)
        {
            phwnd = _owner.Handle;
        }
    }
}
