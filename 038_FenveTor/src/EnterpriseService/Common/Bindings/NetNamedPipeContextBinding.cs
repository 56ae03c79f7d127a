using System;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;

namespace FenveTor.EnterpriseService.Common.Bindings
{
    /// <summary>
    /// A named-pipe binding that also carries the WCF context (e.g. a durable instance id) in a
    /// SOAP header, as NetTcpContextBinding does for TCP.
    /// </summary>
    public class NetNamedPipeContextBinding : NetNamedPipeBinding
    {
        public NetNamedPipeContextBinding()
        {
            ContextProtectionLevel = ProtectionLevel.Sign;
        }

        public ProtectionLevel ContextProtectionLevel { get; set; }

        public override BindingElementCollection CreateBindingElements()
        {
            BindingElementCollection elements = base.CreateBindingElements();
            elements.Insert(0, new ContextBindingElement(ContextProtectionLevel, ContextExchangeMechanism.ContextSoapHeader));
            return elements;
        }
    }

    /// <summary>
    /// Configuration element of <see cref="NetNamedPipeContextBinding"/>; it takes the
    /// attributes of netNamedPipeBinding.
    /// </summary>
    public class NetNamedPipeContextBindingElement : NetNamedPipeBindingElement
    {
        protected override Type BindingElementType
        {
            get { return typeof(NetNamedPipeContextBinding); }
        }
    }
}
