/*
 * Delegate matching IAMBaseLinesUIEvents.OnListDblClk, hidden from COM by ComVisible(false).
 */
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
  [ComVisible(false)]
  public delegate void IAMBaseLinesUIEvents_OnListDblClkEventHandler();
}
