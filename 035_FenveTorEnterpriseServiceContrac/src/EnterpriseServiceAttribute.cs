namespace FenveTor.EnterpriseService.Contracts
{
    using System;

    /// <summary>
    /// Only one is allowed per interface. Without it, ServiceBindingHelper builds no address and
    /// treats callback and security as off.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false)]
    public class EnterpriseServiceAttribute : Attribute
    {
        // the endpoint name is used to build the service address
        public string EndpointName { get; set; }

        // set to true if and only if the service needs callback support
        // callback support is present only in Duplex Bindings
        public bool HasCallback { get; set; }

        // not all the services get secured, this depends on the type of the service
        public bool DisableMessageSecurity { get; set; }

        public EnterpriseServiceAttribute(string endpointName)
        {
            EndpointName = endpointName;
        }
    }
}
