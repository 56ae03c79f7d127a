using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;

namespace FenveTor.Hyperion.LocalDtos.JsonWrapper.Repository
{
    /// <summary>
    /// A registered repository as the administration pages list and edit it: an Explorer repository,
    /// a registered vault or a Meridian 360 tenancy.
    /// </summary>
    public class JsonRepositoryDescriptor
    {
        public JsonRepositoryDescriptor()
        {
        }

        /// <summary>An Explorer repository; its provider is the database provider.</summary>
        public JsonRepositoryDescriptor(RepositoryDescriptor repository)
        {
            Name = repository.Name;
            Category = DmsCategory.Explorer;
            Provider = repository.Provider.ToString();
        }

        /// <summary>A registered vault or tenancy; a vault's provider is its server, a tenancy carries its credentials.</summary>
        public JsonRepositoryDescriptor(DmsSpecification spec)
        {
            Name = spec.Name;
            Category = spec.Category;

            var vault = spec as MeridianSpecification;
            if (vault != null)
            {
                Provider = vault.Server;
            }

            var tenancy = spec as Meridian360Specification;
            if (tenancy != null)
            {
                UserName = tenancy.UserName;
                Password = tenancy.UnsafePassword;
            }
        }

        public string Name { get; set; }

        public DmsCategory Category { get; set; }

        public string Provider { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
