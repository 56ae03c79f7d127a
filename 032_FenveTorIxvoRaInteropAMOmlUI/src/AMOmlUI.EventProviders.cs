/*
 * Gives three COM event providers the same finalizer: while holding the provider's monitor it
 * unadvises the cookie of each sink helper in m_aEventSinkHelpers, then releases the connection
 * point's wrapper, swallowing any exception. Monitor.Enter runs before the try, so the finally
 * only exits a lock that was actually entered.
 */
using System;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMOmlUI
{
    // The finalizer its Dispose runs: stops every connection still open and releases the connection point.
    internal sealed partial class IAMPropertySheetCtlEvents_EventProvider
    {
        ~IAMPropertySheetCtlEvents_EventProvider()
        {
            // Holding the provider's monitor keeps the walk below from overlapping any other code
            // that locks the same provider.
            System.Threading.Monitor.Enter(this);
            try
            {
                // With no connection point there is nothing to unadvise or release, so the method
                // only unlocks.
                if (m_ConnectionPoint != null)
                {
                    // The count is read once and the list is left as it is; only the cookies are
                    // used.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IAMPropertySheetCtlEvents_SinkHelper sinkHelper = (IAMPropertySheetCtlEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // If one Unadvise throws, the empty catch ends the work there: later
                        // helpers keep their connection and the connection point is not released.
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    // Drops this wrapper's reference to the connection point once every cookie has
                    // been returned.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }

    // The finalizer its Dispose runs: stops every connection still open and releases the connection point.
    internal sealed partial class IAMPropertyWizardUIEvents_EventProvider
    {
        ~IAMPropertyWizardUIEvents_EventProvider()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IAMPropertyWizardUIEvents_SinkHelper sinkHelper = (IAMPropertyWizardUIEvents_SinkHelper)m_aEventSinkHelpers[i];
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }

    // The finalizer its Dispose runs: stops every connection still open and releases the connection point.
    internal sealed partial class IAMDataSourceEvents_EventProvider
    {
        ~IAMDataSourceEvents_EventProvider()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IAMDataSourceEvents_SinkHelper sinkHelper = (IAMDataSourceEvents_SinkHelper)m_aEventSinkHelpers[i];
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
