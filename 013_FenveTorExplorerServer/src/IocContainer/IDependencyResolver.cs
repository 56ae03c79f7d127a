/*
 * Declares lookup of registered services by type and optional name. A lookup can return one
 * instance, all instances, or a Func that performs the lookup each time it is invoked. CanResolve
 * queries cover the same keys.
 */
namespace FenveTor.ExplorerServer.IocContainer
{
	using System;
	using System.Collections.Generic;

	public interface IDependencyResolver
	{
		TType Resolve<TType>()
			where TType : class;

		TType Resolve<TType>(string name)
			where TType : class;

		object Resolve(Type type);

		object Resolve(string name, Type type);

		IEnumerable<TType> ResolveAll<TType>()
			where TType : class;

		IEnumerable<object> ResolveAll(Type type);

		Func<TType> LazyResolve<TType>()
			where TType : class;

		Func<TType> LazyResolve<TType>(string name)
			where TType : class;

		Func<object> LazyResolve(Type type);

		Func<object> LazyResolve(string name, Type type);

		bool CanResolve<TType>() where TType : class;

		bool CanResolve<TType>(string name) where TType : class;

		bool CanResolve(Type type);

		bool CanResolve(string name, Type type);
	}}
