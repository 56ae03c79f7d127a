namespace FenveTor.EnterpriseService.Contracts
{
    /// <summary>
    /// XML namespaces of the data contracts; the values are the namespace the part writes out in full.
    /// </summary>
    public static class Constants
    {
        public const string Namespace = "http://fenvetor.com/enterpriseservices";

        public const string enterpriseServicesNamespace = Namespace;
    }

    public static class ServiceConstants
    {
        public const string WS_NAMESPACE = Constants.Namespace;
    }

    public static class EnterpriseServices
    {
        public const string WCF_XML_NAMESPACE = Constants.Namespace;
    }
}
