/*
 * Checks the event provider that COM interop names for the image control's event interface. The
 * provider is built around a fake control that is both the connection-point container and the
 * point, and it records each advised sink under a cookie. The test fires OnDblClick through every
 * recorded sink and counts how many calls each handler gets before and after one handler is
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using FenveTor.IxvoRa.Interop.AMUI;
using Xunit;

namespace Enterprise.Tests.InteropAMUI
{
    public class ImageCtrlEventProviderTests
    {
        // The control side of the connection: records the sinks the provider advises.
        sealed class Control : IConnectionPointContainer, IConnectionPoint
        {
            /// <summary>
            /// Holds the interface ID passed to the last FindConnectionPoint call, so the test can
            /// check which event interface the provider asked for.
            /// </summary>
            public Guid Requested;
            public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
            int _next;
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { ppEnum = null; }
            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { Requested = riid; ppCP = this; }
            public void GetConnectionInterface(out Guid pIID) { pIID = Requested; }
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }
            /// <summary>
            /// Cookies start at 1 and rise by one per Advise; Unadvise removes the sink by that
            /// cookie.
            /// </summary>
            public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = ++_next; Sinks.Add(pdwCookie, pUnkSink); }
            public void Unadvise(int dwCookie) { Sinks.Remove(dwCookie); }
            public void EnumConnections(out IEnumConnections ppEnum) { ppEnum = null; }
        }

        [Fact]
        public void Provider_named_by_the_event_interface_delivers_to_each_handler_until_it_is_removed()
        {
            var control = new Control();
            var attr = typeof(_IAMImageCtrlEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>();
            // The provider's constructor is not public, hence NonPublic; its one argument is the
            // container.
            var events = (_IAMImageCtrlEvents_Event)Activator.CreateInstance(attr.EventProvider,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { control }, null);
            int first = 0, second = 0;
            _IAMImageCtrlEvents_OnDblClickEventHandler h1 = () => first++, h2 = () => second++;

            events.add_OnDblClick(h1);
            events.add_OnDblClick(h2);
            Assert.Equal(typeof(_IAMImageCtrlEvents).GUID, control.Requested);
            // However many sinks the provider advises, each handler must run exactly once per
            // fired event.
            foreach (var sink in control.Sinks.Values) ((_IAMImageCtrlEvents)sink).OnDblClick();
            Assert.Equal(1, first);
            Assert.Equal(1, second);

            // After h1 is removed, only h2 runs: first stays at 1 and second goes from 1 to 2.
            events.remove_OnDblClick(h1);
            foreach (var sink in control.Sinks.Values) ((_IAMImageCtrlEvents)sink).OnDblClick();
            Assert.Equal(1, first);
            Assert.Equal(2, second);
        }
    }
}
