/*
 * Delegate matching OnChangeWithID, taking the ID as a BSTR-marshaled string; ComVisible(false)
 * hides it from COM.
 */
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMAutoCtrl
{
    [ComVisible(false)]
    public delegate void _IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bstrUniqueID);
}
