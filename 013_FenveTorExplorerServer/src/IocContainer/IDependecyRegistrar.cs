/*
 * Declares how entries are added to the container. An entry can be a factory delegate, a ready
 * instance, or a mapping from a service type to an implementation type. Each form has generic and
 * Type-based overloads and an optional name. Every registration call returns an IRegistration,
 * which GetRegistration finds again and Remove takes out.
 */
namespace FenveTor.ExplorerServer.IocContainer
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Defines methods to register types,  and is employed 
	/// by the Container class
	/// </summary>
	public interface IDependecyRegistrar
	{
		/// <summary>
		/// Property Gets and Sets the default lifetime manager used 
		/// when registering objects into <see cref="Container"/>
		/// </summary>
		ILifetimeManager DefaultLifetimeManager { get; set; }

		/// <summary>
		/// The factory receives an IDependencyResolver, so it can resolve other registered services
		/// while building its object.
		/// </summary>
		IRegistration Register<TType>(Func<IDependencyResolver, TType> func)
			where TType : class;

		IRegistration Register<TType>(string name, Func<IDependencyResolver, TType> func)
			where TType : class;

		IRegistration Register(Type type, Func<IDependencyResolver, object> func);

		IRegistration Register(string name, Type type, Func<IDependencyResolver, object> func);

		IRegistration RegisterInstance<TType>(TType instance)
			where TType : class;

		IRegistration RegisterInstance<TType>(string name, TType instance)
			where TType : class;

		IRegistration RegisterInstance(Type type, object instance);

		IRegistration RegisterInstance(string name, Type type, object instance);

		/// <summary>
		/// The constraint TImpl : class, TType makes the compiler check that the implementation is
		/// assignable to the service type. The Type-based overloads below get no such compile-time
		/// check.
		/// </summary>
		IRegistration Register<TType, TImpl>()
			where TType : class
			where TImpl : class, TType;

		IRegistration Register<TType, TImpl>(string name)
			where TType : class
			where TImpl : class, TType;

		IRegistration Register(Type tType,
								Type tImpl);

		IRegistration Register(string name, Type tType, Type tImpl);

		void Remove(IRegistration ireg);

		IRegistration GetRegistration<TType>()
			where TType : class;

		IRegistration GetRegistration<TType>(string name)
			where TType : class;

		IRegistration GetRegistration(Type type);

		IRegistration GetRegistration(string name, Type type);

		IEnumerable<IRegistration> GetRegistrations<TType>() where TType : class;

		IEnumerable<IRegistration> GetRegistrations(Type type);
	}
}
