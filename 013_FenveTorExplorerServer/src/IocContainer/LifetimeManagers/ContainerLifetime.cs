namespace FenveTor.ExplorerServer.IocContainer.LifetimeManagers
{
    public class ContainerLifetime : ILifetimeManager
    {
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <param name="registration">The registration.</param>
        /// <returns>
        /// The configured instance of the subscriber function.
        /// </returns>
        public object GetInstance(IRegistration registration)
        {
            // The registration must be a Registration; any other IRegistration leaves the cast
            // null and the call throws.
            var typedRegistration = registration as Registration;
            return typedRegistration.GetCachedInstance();
        }

        /// <summary>
        /// Invalidates the subscriber cache.
        /// </summary>
        /// <param name="registration">The registration.</param>
        public void InvalidateInstanceCache(IRegistration registration)
        {
            var typedRegistration = registration as Registration;
            if (typedRegistration != null)
            {
                // Other registration types are ignored. Only the reference is dropped; the old
                // object is not disposed here.
                typedRegistration.Instance = null;
            }
        }
    }
}
