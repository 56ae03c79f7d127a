using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml;
using FenveTor.EnterpriseService.Contracts.Discovery;

namespace Enterprise.Tests.MeridianServices
{
    [ServiceContract(Namespace = "urn:any-call")]
    public interface IAnyCall
    {
        [OperationContract(Action = "*", ReplyAction = "*")]
        Message Call(Message request);
    }

    /// <summary>
    /// A fake Enterprise Service on 127.0.0.1: it serves the given contracts at their endpoints
    /// with their bindings, records each call (operation and request body) and answers an operation
    /// with the object set for it in Answers (nothing for the others).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, AddressFilterMode = AddressFilterMode.Any, UseSynchronizationContext = false)]
    public class FakeEnterpriseService : IAnyCall, IDisposable
    {
        public readonly List<string> Calls = new List<string>();
        public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
        public readonly int Port;
        private readonly ServiceHost _host;

        public FakeEnterpriseService(params Type[] contracts)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Mono's service host keeps a blocking listener loop on a pool thread per endpoint.
            ThreadPool.SetMinThreads(Math.Max(16, 4 * contracts.Length), 16);
            _host = new ServiceHost(this);
            foreach (Type contract in contracts)
                _host.AddServiceEndpoint(typeof(IAnyCall), ServiceBindingHelper.GetServiceBinding(contract), ServiceBindingHelper.CreateHttpEndpoint(contract, "127.0.0.1", Port));
            _host.Open();
        }

        public Message Call(Message request)
        {
            string action = request.Headers.Action;
            string operation = action.Substring(action.LastIndexOf('/') + 1);
            XmlDictionaryReader body = request.GetReaderAtBodyContents();
            string ns = body.NamespaceURI;
            lock (Calls) Calls.Add(operation + " " + body.ReadOuterXml());
            object answer;
            Answers.TryGetValue(operation, out answer);
            return Message.CreateMessage(request.Version, action + "Response", new Result(operation, ns, answer));
        }

        public void Dispose()
        {
            _host.Close();
        }

        private class Result : BodyWriter
        {
            private readonly string _operation, _ns;
            private readonly object _answer;

            public Result(string operation, string ns, object answer) : base(true)
            {
                _operation = operation;
                _ns = ns;
                _answer = answer;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                writer.WriteStartElement(_operation + "Response", _ns);
                if (_answer != null)
                    new DataContractSerializer(_answer.GetType(), _operation + "Result", _ns).WriteObject(writer, _answer);
                writer.WriteEndElement();
            }
        }
    }
}
