namespace FenveTor.ExplorerServer.IocContainer
{
	using System;

    /// <summary>
    /// Name tells apart several registrations of the same type; Key identifies the registration
    /// itself.
    /// </summary>
    public interface IRegistration
    {
        string Name { get; }

        string Key { get; }

		/// <summary>
        /// The type that the container should 
        /// return when we ask it for this registration
		/// </summary>
		Type ResolvesTo { get; }

		/// <returns>IRegistration</returns>
		IRegistration WithLifetimeManager(ILifetimeManager manager);

		/// <summary>
		/// CLears the Cache
		/// </summary>
        void InvalidateInstanceCache();

        /// <summary>
        /// Creates an instance of the registered type
        /// </summary>
        object CreateInstance();
    }

    /// <summary>
    /// Equals and GetHashCode are redeclared so that keys can be compared by value in dictionary
    /// lookups.
    /// </summary>
    internal interface IRegistrationKey
    {
		/// <summary>
		/// Gets the instance's type.
		/// </summary>
		Type GetInstanceType();

		/// <summary>
		/// Determines whether the specified instance is equal.
		/// </summary>
		/// <param name="obj">The specified instance.</param>
		/// <returns>
		///   <c>true</c> if the specified instance is equal; otherwise, <c>false</c>.
		/// </returns>
        bool Equals(object obj);

		/// <summary>
		/// Gets the object's hash code.
		/// </summary>
        int GetHashCode();
    }
}
