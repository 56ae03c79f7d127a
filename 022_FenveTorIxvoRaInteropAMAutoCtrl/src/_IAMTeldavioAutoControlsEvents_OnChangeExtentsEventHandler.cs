/*
 * Delegate matching OnChangeExtents with the same four int arguments; ComVisible(false) hides it
 * from COM.
 */
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMAutoCtrl
{
    [ComVisible(false)]
    public delegate void _IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler([In] int x, [In] int y, [In] int cx, [In] int cy);
}
