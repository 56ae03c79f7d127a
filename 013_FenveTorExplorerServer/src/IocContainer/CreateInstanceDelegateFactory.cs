/*
 * Compiles a delegate that builds an implementation type by calling its public constructor with
 * the most parameters. Each constructor argument is fetched from the resolver the delegate
 * receives. Create builds the expression tree through BuildExpression and GetConstructorInfo and
 * compiles it once, so each later call only runs the compiled code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace FenveTor.ExplorerServer.IocContainer
{
  class CreateInstanceDelegateFactory
    {
        public static Func<IDependencyResolver, object> Create(Type tImpl)
        {
            var container = Expression.Parameter(typeof(IDependencyResolver), "container");

            var expr = BuildExpression( tImpl, container );

            return Expression.Lambda<Func<IDependencyResolver, object>>( expr, container ).Compile();
        }

        private static NewExpression BuildExpression( Type type, ParameterExpression container )
        {
            var constructorInfo = GetConstructorInfo( type );
            var parameters = constructorInfo.GetParameters();
            var parameterExpresions = new List<Expression>();

            foreach(var parameterInfo in parameters)
            {
                // No arguments are passed, so this binds to a generic Resolve method on
                // IDependencyResolver that takes one type argument and no parameters; each call
                // resolves the argument's declared type back through the container.
                var methodInfo = Expression.Call(container, "Resolve", new[] { parameterInfo.ParameterType } );

                parameterExpresions.Add( methodInfo );
            }

            return Expression.New( constructorInfo, parameterExpresions );
        }

        private static ConstructorInfo GetConstructorInfo( Type implType )
        {
            // GetConstructors yields public instance constructors only, and the last one after
            // sorting by parameter count is picked. For example, with constructors taking 0 and 2
            // parameters, the 2-parameter one is used, and every argument must then be resolvable.
            var constructorInfo = implType.GetConstructors()
                                          .OrderBy( c => c.GetParameters().Length )
                                          .LastOrDefault();

            if(constructorInfo == null)
            {
                throw new ArgumentException("The requested class does not have a public constructor.");
            }

            return constructorInfo;
        }
    }


}
