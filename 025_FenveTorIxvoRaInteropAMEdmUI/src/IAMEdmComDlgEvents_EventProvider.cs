/*
 * Holds the connection-point plumbing for one COM event interface: a weak link to the event
 * source, a list of sink helpers and the connection point found on demand. Init resolves the
 * connection point through the container; Dispose runs the finalizer early.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;
    


    internal sealed partial class IAMEdmComDlgEvents_EventProvider : IAMEdmComDlgEvents_Event, IDisposable
    {
        /// <summary>
        /// Weak, so the provider does not keep the COM source alive; Init dereferences it and needs
        /// it still live.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        // COM event sink provider for Event interface 
        // Used by the consumer to sink events from a COM object.
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp;
            Guid tmpGuid;
            byte[] tmpGuidData = new byte[16];
             tmpGuidData[0] = 161;
             tmpGuidData[1] = 47;
             tmpGuidData[2] = 123;
             tmpGuidData[3] = 48;
             tmpGuidData[4] = 86;
             tmpGuidData[5] = 133;
             tmpGuidData[6] = 211;
             tmpGuidData[7] = 17;
             tmpGuidData[8] = 164;
             tmpGuidData[9] = 85;
             tmpGuidData[10] = 0;
             tmpGuidData[11] = 224;
             tmpGuidData[12] = 41;
             tmpGuidData[13] = 27;
             tmpGuidData[14] = 130;
             tmpGuidData[15] = 173;
            // The 16 bytes form the event interface ID that FindConnectionPoint looks up on the
            // container.
            tmpGuid = new Guid(tmpGuidData);
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref tmpGuid, out tmp);
            // If FindConnectionPoint throws, these fields keep their previous values.
            m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmp));
            m_aEventSinkHelpers = (new ArrayList());
        }
        
        public IAMEdmComDlgEvents_EventProvider(object pContainer)
        {
            object pTmp = pContainer;
            this.m_wkConnectionPointContainer = new WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pTmp)), false);
        }
        
        public void Dispose()
        {
            // Invoking the virtual Object.Finalize through reflection dispatches to this
            // instance's finalizer, so cleanup runs now; SuppressFinalize stops the collector
            // running it a second time.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}
