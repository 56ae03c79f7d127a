using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using FenveTor.EnterpriseService.Data;
using Polly;
using Polly.CircuitBreaker;
using Polly.Wrap;
using Xunit;

namespace Enterprise.Tests.EnterpriseServiceData
{
    public class SqlPolicyTests
    {
        private const BindingFlags Internal = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

        /// <summary>
        /// SqlClient builds SqlExceptions only internally; this makes one carrying one error number.
        /// </summary>
        private static SqlException SqlError(int number)
        {
            var ctor = typeof(SqlError).GetConstructors(Internal).First(c => c.GetParameters()[0].ParameterType == typeof(int));
            var args = ctor.GetParameters().Select(p => p.ParameterType == typeof(int) ? number : p.ParameterType == typeof(string) ? "test" : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            args[0] = number;
            var errors = (SqlErrorCollection)Activator.CreateInstance(typeof(SqlErrorCollection), true);
            typeof(SqlErrorCollection).GetMethod("Add", Internal).Invoke(errors, new[] { ctor.Invoke(args) });
            var create = typeof(SqlException).GetMethods(Internal).First(m => m.Name == "CreateException" && m.GetParameters().Length == 2 && m.GetParameters()[1].ParameterType == typeof(string));
            return (SqlException)create.Invoke(null, new object[] { errors, "test" });
        }

        /// <summary>
        /// Other errors pass straight through; three transient SQL errors in a row open the breaker,
        /// after which calls fail fast without running.
        /// </summary>
        [Fact]
        public void TransientSqlErrorsOpenTheBreakerOthersPassThrough()
        {
            var policy = SqlPolicyBuilder.Default.DefaultPolicy;
            // The breakers are process-wide: closed before, whatever earlier tests met, and again
            // after, for the tests that follow.
            var breakers = ((IPolicyWrap)policy).GetPolicies<ICircuitBreakerPolicy>().ToList();
            breakers.ForEach(b => b.Reset());
            var runs = 0;
            try
            {
                for (var i = 0; i < 4; i++)
                    Assert.Throws<SqlException>(() => policy.Execute(() => { runs++; throw SqlError(208); }));
                Assert.Throws<InvalidOperationException>(() => SqlPolicyBuilder.Default.TransientErrorsPolicy.Execute(() => { runs++; throw new InvalidOperationException(); }));
                Assert.Equal(5, runs);

                for (var i = 0; i < 3; i++)
                    Assert.Throws<SqlException>(() => policy.Execute(() => { runs++; throw SqlError(40501); }));
                Assert.Throws<BrokenCircuitException>(() => policy.Execute(() => { runs++; }));
                Assert.Equal(8, runs);
            }
            finally
            {
                breakers.ForEach(b => b.Reset());
            }
        }
    }
}
