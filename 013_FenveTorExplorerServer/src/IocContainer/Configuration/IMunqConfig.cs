namespace FenveTor.ExplorerServer.IocContainer.Configuration 
{
	/// <summary>
	/// Interface for registering classes
	/// </summary>
	public interface IMunqConfig 
	{
		/// <summary>
		/// Registers classes in a container
		/// </summary>
		void RegisterIn(IocContainer container);
	}
}
