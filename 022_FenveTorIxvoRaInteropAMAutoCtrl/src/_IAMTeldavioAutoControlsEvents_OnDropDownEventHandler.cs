/*
 * Delegate matching the parameterless OnDropDown event; ComVisible(false) hides it from COM.
 */
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMAutoCtrl
{
    [ComVisible(false)]
    public delegate void _IAMTeldavioAutoControlsEvents_OnDropDownEventHandler();
}
