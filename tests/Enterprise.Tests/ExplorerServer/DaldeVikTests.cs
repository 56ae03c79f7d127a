/*
 * Tests for the Explorer server: the security proxy that wraps a service, whether its service
 * contracts load, startup without a reachable database, a publish import driven through a fake
 * data-access object, and the IoC container's lifetimes. The server tests share process-wide state
 * in DaldeVik.Application and in ExplorerContext.Current. The tests that change that state restore
 * it, and the collection definition runs them one at a time. The container tests each build their
 * own IocContainer and share nothing.
 */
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
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.ExplorerServer.Business.Import;
using FenveTor.ExplorerServer.Data;
using FenveTor.ExplorerServer.Data.Areas;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Transactions;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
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
        /// <summary>
        /// Points the server at SQL Server on loopback port 1 with a two-second connect timeout, so
        /// opening a connection fails within seconds instead of waiting on a real host.
        /// </summary>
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
            // The wrapper is a generated type rather than ExplorerClientService itself, which the
            // next assertion checks; calls on it pass through the proxy's checks before reaching
            // the service.
            var secured = new ProxyFactory().CreateProxy<ExplorerClientService>(service);

            Assert.NotEqual(typeof(ExplorerClientService), secured.GetType());
            // A repository-bound service refuses a call that names no repository before running it.
            Assert.Throws<InvalidOperationException>(() => secured.GetReferenceTypes(string.Empty));
        }

        /// <summary>
        /// No assertion is needed: a contract that cannot be loaded throws from GetContract and
        /// fails the test.
        /// </summary>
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

            // Resolving the first service starts the server, which cannot reach the configured
            // database and reports this as an ApplicationException.
            var ex = Assert.Throws<ApplicationException>(() => DaldeVik.Application.Resolve<IExplorerClientService>());
            Assert.Contains("failed to start", ex.Message);
        }

        /// <summary>
        /// Serves as both the facade and, through its transparent proxy, the area DAO, so every DAO
        /// call lands in Invoke. GetProjectCopyRelation answers Held,
        /// CreateOrUpdateProjectCopyRelation records its relation in Saved, and every other call
        /// returns null.
        /// </summary>
        private class OneRelationDao : RealProxy, IDaoFacade
        {
            public DbProjectCopyRelation Held, Saved;
            public OneRelationDao() : base(typeof(IAreaDao)) { }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // The relation being saved is the call's second argument, index 1.
                if (call.MethodName == "CreateOrUpdateProjectCopyRelation") Saved = (DbProjectCopyRelation)call.Args[1];
                // Passing the call's own logical call context back keeps the remoting round trip
                // consistent; null is the return value of every method except
                // GetProjectCopyRelation.
                return new ReturnMessage(call.MethodName == "GetProjectCopyRelation" ? Held : null, null, 0, call.LogicalCallContext, call);
            }
            /// <summary>
            /// The manager's DAO requests come back as this proxy, so they reach Invoke rather than
            /// a database.
            /// </summary>
            public T ResolveDaoFromTransaction<T>() where T : class { return (T)GetTransparentProxy(); }
            /// <summary>
            /// Hands out a transaction that opens no connection.
            /// </summary>
            public DbWrappedTransactionBase BeginTransaction(string repositoryName, System.Data.IsolationLevel il, TransactionSpecifications ts) { return new NoTransaction(); }
            /// <summary>
            /// Any code path that resolves a DAO by repository name throws here and fails the test.
            /// </summary>
            public T Resolve<T>(string repositoryName) where T : class { throw new NotSupportedException(); }
            public void InvalidateAllCache() { }
            public FenveTor.Afx.Extensions.Caching.GarveTia.CacheProvider Cache { get { return null; } }
            public DbWrappedConnectionBase GetAmbientTransactionProperties() { return null; }
        }

        private class NoTransaction : DbWrappedTransactionBase
        {
            /// <summary>
            /// An empty repository descriptor and null remaining arguments are enough, because the
            /// overrides below open and close nothing.
            /// </summary>
            public NoTransaction() : base(new RepositoryDescriptor(), null, null) { }
            protected override System.Data.IDbConnection ConstructNewConnection(string connectionString) { return null; }
            protected override void OpenConnectionCore(System.Data.IDbConnection connection) { }
            protected override void CloseConnection(System.Data.IDbConnection connection) { }
            protected override void CloseConnectionCore(System.Data.IDbConnection connection) { }
        }

        [Fact]
        public void InactiveCopyImportKeepsTheRecordedReleaseRevision()
        {
            // The held relation records release revision "9". The import names master "5" and
            // revision "10" with its last argument false, and the saved relation must still carry
            // "9", not "10".
            var dao = new OneRelationDao { Held = new DbProjectCopyRelation { MasterID = "5", MasterOriginalRevisionID = "8", MasterReleaseRevisionID = "9", ProjectCopyID = "11" } };
            // The constructor is non-public; the fake DAO fills the eighth of nine parameters, and
            // the rest stay null.
            var manager = (PublishManager)Activator.CreateInstance(typeof(PublishManager), BindingFlags.Instance | BindingFlags.NonPublic, null,
                new object[] { null, null, null, null, null, null, null, dao, null }, null);
            // The import reads the repository from the ambient ExplorerContext, whose Current and
            // Repository are non-public, so they are reached by reflection.
            object context = typeof(PublishManager).Assembly.GetType("FenveTor.ExplorerServer.Security.ExplorerContext")
                .GetProperty("Current", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            PropertyInfo repository = context.GetType().GetProperty("Repository", BindingFlags.Instance | BindingFlags.NonPublic);
            object previous = repository.GetValue(context);
            repository.SetValue(context, new RepositoryDescriptor { Name = "R" });
            try
            {
                manager.ImportProjectCopyRelation("5", "10", BusinessObjectCategory.Document, "11", false);
            }
            finally
            {
                // Restoring the previous repository keeps the change from leaking into later tests
                // in the process.
                repository.SetValue(context, previous);
            }

            Assert.Equal("9", dao.Saved.MasterReleaseRevisionID);
        }
    }

    public class IocContainerTests
    {
        public interface IClock { }
        public class Clock : IClock { }
        /// <summary>
        /// Takes its clock through the constructor, so resolving Alarm shows that constructor
        /// arguments are resolved from the container.
        /// </summary>
        public class Alarm { public Alarm(IClock clock) { Clock = clock; } public IClock Clock { get; private set; } }

        [Fact]
        public void LifetimeDecidesWhetherAnInstanceIsShared()
        {
            var container = new IocContainer();
            // The unnamed IClock registration shares one instance per container, while the
            // registration named "fresh" builds a new Clock on every resolve.
            container.Register<IClock, Clock>().WithLifetimeManager(new ContainerLifetime());
            container.Register<Clock, Clock>("fresh").WithLifetimeManager(new AlwaysNewLifetime());

            Assert.Same(container.Resolve<IClock>(), container.Resolve<IClock>());
            Assert.NotSame(container.Resolve<Clock>("fresh"), container.Resolve<Clock>("fresh"));
            // Unregistered classes are built on demand with their constructor arguments resolved.
            Assert.Same(container.Resolve<IClock>(), container.Resolve<Alarm>().Clock);
        }

        /// <summary>
        /// FinishInit completes CacheDependency's construction from a derived class. Change raises
        /// the dependency's changed notification on demand.
        /// </summary>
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
            // A cached instance lives until the dependency reports a change.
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
            // Sets the lifetime used for classes built on demand; with a container lifetime,
            // repeated resolves return one instance.
            container.UsesDefaultLifetimeManagerOf(new ContainerLifetime());

            Assert.Same(container.Resolve<Clock>(), container.Resolve<Clock>());
        }

        [Fact]
        public void UnregisteredInterfaceIsNotFound()
        {
            var container = new IocContainer();

            // An interface with no registration cannot be built on demand, unlike a class, so
            // CanResolve answers false and Resolve throws KeyNotFoundException.
            Assert.False(container.CanResolve<IClock>());
            Assert.Throws<KeyNotFoundException>(() => container.Resolve<IClock>());
        }
    }
}
