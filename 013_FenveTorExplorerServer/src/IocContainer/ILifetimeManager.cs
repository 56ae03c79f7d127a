namespace FenveTor.ExplorerServer.IocContainer
{
	/// <summary>
	/// An interface for for getting objects
	/// </summary> 
	public interface ILifetimeManager
	{
		/// <summary>
		/// The lifetime manager decides whether a cached instance or a new one is returned for the
		/// registration.
		/// </summary>
		object GetInstance(IRegistration registration);

		/// <summary>
		/// Dropping the cached instance makes the next GetInstance produce a fresh one.
		/// </summary>
		void InvalidateInstanceCache(IRegistration registration);
	}
}
