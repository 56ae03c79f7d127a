using System;
using System.Collections.Generic;
using System.Reflection;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.ExplorerServer;
using FenveTor.ExplorerServer.Business.Core.Proxy;
using FenveTor.ExplorerServer.Services;
using FenveTor.ExplorerServer.IocContainer;
using FenveTor.ExplorerServer.IocContainer.LifetimeManagers;
using FenveTor.ExplorerServer.Services.Explorer;
using FenveTor.ExplorerServer.Services.Personalization;
using Xunit;

namespace Enterprise.Tests.ExplorerServer
{
    /// <summary>
    /// DaldeVik is one process-wide server; its tests run one after another.
    /// </summary>
    [CollectionDefinition("DaldeVik", DisableParallelization = true)]
    public class DaldeVikCollection { }

    [Collection("DaldeVik")]
    public class DaldeVikTests
    {
        private static void ConfigureUnreachable(string database)
        {
            DaldeVik.Application.Configure(new DatabaseDescriptor
            {
                ConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=" + database + ";User ID=u;Password=p;Connect Timeout=2",
                Provider = DbProviderCategory.Sql
            });
        }

        [Fact]
        public void SecuredServiceChecksTheRepositoryBeforeTheCall()
        {
            // The service facade hands out every service wrapped this way.
            var service = new ExplorerClientService(null, null, new BusinessManagers(), FenveTor.Logging.BCEvents.Log, true);
            var secured = new ProxyFactory().CreateProxy<ExplorerClientService>(service);

            Assert.NotEqual(typeof(ExplorerClientService), secured.GetType());
            // A repository-bound service refuses a call that names no repository before running it.
            Assert.Throws<InvalidOperationException>(() => secured.GetReferenceTypes(string.Empty));
        }

        [Fact]
        public void ServiceContractsCanBeHosted()
        {
            // A host or channel loads the contract first; it refuses two operations of one name.
            foreach (var contract in new[] { typeof(IExplorerClientService), typeof(IExplorerConfigurationService), typeof(IPreferenceService) })
                System.ServiceModel.Description.ContractDescription.GetContract(contract);
        }

        [Fact]
        public void ServerDoesNotStartWithoutItsDatabase()
        {
            ConfigureUnreachable("Unreachable");

            var ex = Assert.Throws<ApplicationException>(() => DaldeVik.Application.Resolve<IExplorerClientService>());
            Assert.Contains("failed to start", ex.Message);
        }
    }

    public class IocContainerTests
    {
        public interface IClock { }
        public class Clock : IClock { }
        public class Alarm { public Alarm(IClock clock) { Clock = clock; } public IClock Clock { get; private set; } }

        [Fact]
        public void LifetimeDecidesWhetherAnInstanceIsShared()
        {
            var container = new IocContainer();
            container.Register<IClock, Clock>().WithLifetimeManager(new ContainerLifetime());
            container.Register<Clock, Clock>("fresh").WithLifetimeManager(new AlwaysNewLifetime());

            Assert.Same(container.Resolve<IClock>(), container.Resolve<IClock>());
            Assert.NotSame(container.Resolve<Clock>("fresh"), container.Resolve<Clock>("fresh"));
            // Unregistered classes are built on demand with their constructor arguments resolved.
            Assert.Same(container.Resolve<IClock>(), container.Resolve<Alarm>().Clock);
        }

        public class ChangingDependency : System.Web.Caching.CacheDependency
        {
            public ChangingDependency() { FinishInit(); }
            public void Change() { NotifyDependencyChanged(this, EventArgs.Empty); }
        }

        [Fact]
        public void CachedInstanceIsCachedAgainAfterItsDependencyChanged()
        {
            var dependency = new ChangingDependency();
            var container = new IocContainer();
            container.Register<Clock, Clock>().WithLifetimeManager(new CachedLifetime().IsDependentOn(dependency));

            var first = container.Resolve<Clock>();
            Assert.Same(first, container.Resolve<Clock>());
            // The change drops the cached instance; the new one is cached in its place.
            dependency.Change();
            var second = container.Resolve<Clock>();
            Assert.NotSame(first, second);
            Assert.Same(second, container.Resolve<Clock>());
        }

        [Fact]
        public void UnregisteredClassFollowsTheDefaultLifetime()
        {
            var container = new IocContainer();
            container.UsesDefaultLifetimeManagerOf(new ContainerLifetime());

            Assert.Same(container.Resolve<Clock>(), container.Resolve<Clock>());
        }

        [Fact]
        public void UnregisteredInterfaceIsNotFound()
        {
            var container = new IocContainer();

            Assert.False(container.CanResolve<IClock>());
            Assert.Throws<KeyNotFoundException>(() => container.Resolve<IClock>());
        }
    }
}
