/*
 * Lifetime policy with no cache: every GetInstance call runs the registration's factory again, so
 * invalidation has nothing to do.
 */
namespace FenveTor.ExplorerServer.IocContainer.LifetimeManagers
{
    public class AlwaysNewLifetime : ILifetimeManager
    {
        public object GetInstance(IRegistration registration)
        {
            return registration.CreateInstance();
        }


        public void InvalidateInstanceCache(IRegistration registration)
        {
            
        }
    }
}
