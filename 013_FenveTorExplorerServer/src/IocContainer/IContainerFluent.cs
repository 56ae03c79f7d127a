namespace FenveTor.ExplorerServer.IocContainer
{
	/// <summary> 
	/// A Fluent interface to configure the IoC Container
	/// </summary>
	public interface IContainerFluent
	{
		/// <summary>
		/// Configure the Default Lifetime Manager 
		/// </summary>
		/// <returns>An IContainerFluent that lets you call methods in a fluent  
		/// <c>fashion</c>method. This means method calls can be chained</returns>
		IContainerFluent UsesDefaultLifetimeManagerOf(ILifetimeManager lifetimeManager);
	}
}
