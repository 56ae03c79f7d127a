using FenveTor.EnterpriseService.Contracts.DataContracts;

namespace FenveTor.Hyperion.LocalDtos.JsonWrapper.Repository
{
    /// <summary>
    /// A Meridian 360 tenancy as the administration page registers, tests and saves it: the tenancy's
    /// name and credentials, its portal configuration and its vault settings (Meridian360Settings).
    /// </summary>
    public class JsonMeridian360RepositoryDescriptor
    {
        public JsonRepositoryDescriptor Tenancy { get; set; }

        public Meridian360Portal Portal { get; set; }

        public string ExplorerRepositoryName { get; set; }

        public string ProxyAddress { get; set; }

        public string ProxyUserName { get; set; }

        public string ProxyUserPassword { get; set; }
    }
}
