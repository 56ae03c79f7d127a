/*
 * Lets WCF configuration files declare NetNamedPipeContextBinding entries, each configured through
 * a NetNamedPipeContextBindingElement.
 */
using System.ServiceModel.Configuration;

namespace FenveTor.EnterpriseService.Common.Bindings
{
    public class NetNamedPipeContextBindingCollectionElement
        : StandardBindingCollectionElement<NetNamedPipeContextBinding, NetNamedPipeContextBindingElement>
    {
    }
}
