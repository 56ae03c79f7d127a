/*
 * Delegate matching OnChange and returning bool like it; ComVisible(false) hides it from COM.
 */
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMAutoCtrl
{
    [ComVisible(false)]
    public delegate bool _IAMTeldavioAutoControlsEvents_OnChangeEventHandler();
}
