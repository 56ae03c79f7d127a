// Stand-in for ASP.NET SignalR 2 server (Microsoft.AspNet.SignalR.Core): hubs, hub contexts and MapSignalR; messages sent to clients are traced, since no client connects here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Hubs;

namespace Microsoft.AspNet.SignalR
{
    public abstract partial class Hub : IHub, IDisposable
    {
        public IHubCallerConnectionContext<dynamic> Clients { get; set; }

        public void Dispose()
        {
        }
    }

    public partial interface IHubContext
    {
        IHubConnectionContext<dynamic> Clients { get; }
    }

    public partial interface IConnectionManager
    {
        IHubContext GetHubContext<T>() where T : IHub;
    }

    public static partial class GlobalHost
    {
        public static IConnectionManager ConnectionManager { get; } = new HubConnectionManager();

        private sealed class HubConnectionManager : IConnectionManager
        {
            private readonly ConcurrentDictionary<Type, IHubContext> _contexts = new ConcurrentDictionary<Type, IHubContext>();

            public IHubContext GetHubContext<T>() where T : IHub
            {
                return _contexts.GetOrAdd(typeof(T), t => new HubContext(HubNameAttribute.GetName(t)));
            }
        }

        private sealed class HubContext : IHubContext
        {
            public HubContext(string hubName)
            {
                Clients = new HubConnectionContext(hubName);
            }

            public IHubConnectionContext<dynamic> Clients { get; }
        }

        private sealed class HubConnectionContext : IHubCallerConnectionContext<object>
        {
            private readonly string _hubName;

            public HubConnectionContext(string hubName)
            {
                _hubName = hubName;
            }

            public object All { get { return new ClientProxy(_hubName, "all"); } }

            public object User(string userId) { return new ClientProxy(_hubName, "user " + userId); }

            public object Users(IList<string> userIds) { return new ClientProxy(_hubName, "users " + string.Join(",", userIds)); }

            /// <summary>
            /// excludeConnectionIds is ignored in this stub, unlike SignalR, which leaves those
            /// connections out of the call to the group.
            /// </summary>
            public object Group(string groupName, params string[] excludeConnectionIds) { return new ClientProxy(_hubName, "group " + groupName); }
        }

        private sealed class ClientProxy : DynamicObject, IClientProxy
        {
            private readonly string _hubName;
            private readonly string _target;

            public ClientProxy(string hubName, string target)
            {
                _hubName = hubName;
                _target = target;
            }

            public Task Invoke(string method, params object[] args)
            {
                // Nothing reaches any client in this stub. The call is only written to the trace,
                // and a completed task comes back. SignalR instead sends the invocation to the
                // connected clients of the target.
                Trace.WriteLine(string.Format("SignalR {0} -> {1}: {2}({3} argument(s))", _hubName, _target, method, args == null ? 0 : args.Length));
                return Task.FromResult<object>(null);
            }

            public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
            {
                result = Invoke(binder.Name, args);
                return true;
            }
        }
    }
}

namespace Microsoft.AspNet.SignalR.Hubs
{
    public partial interface IHub
    {
    }

    public partial interface IClientProxy
    {
        Task Invoke(string method, params object[] args);
    }

    public partial interface IHubConnectionContext<T>
    {
        T All { get; }

        T User(string userId);

        T Users(IList<string> userIds);

        T Group(string groupName, params string[] excludeConnectionIds);
    }

    public partial interface IHubCallerConnectionContext<T> : IHubConnectionContext<T>
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed partial class HubNameAttribute : Attribute
    {
        public HubNameAttribute(string hubName)
        {
            HubName = hubName;
        }

        public string HubName { get; private set; }

        internal static string GetName(Type hubType)
        {
            var attributes = hubType.GetCustomAttributes(typeof(HubNameAttribute), true);
            return attributes.Length > 0 ? ((HubNameAttribute)attributes[0]).HubName : hubType.Name;
        }
    }
}

namespace Owin
{
    public static partial class OwinExtensions
    {
        /// <summary>Maps the SignalR hubs to "/signalr".</summary>
        public static IAppBuilder MapSignalR(this IAppBuilder builder)
        {
            builder.Properties["signalr.Path"] = "/signalr";
            return builder.Use("SignalR hubs");
        }
    }
}
