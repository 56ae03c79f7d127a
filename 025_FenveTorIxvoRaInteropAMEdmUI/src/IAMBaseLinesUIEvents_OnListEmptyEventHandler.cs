/*
 * Delegate matching IAMBaseLinesUIEvents.OnListEmpty with its int flag, and hidden from COM.
 */
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
  [ComVisible(false)]
  public delegate void IAMBaseLinesUIEvents_OnListEmptyEventHandler(int bTrue);
}
