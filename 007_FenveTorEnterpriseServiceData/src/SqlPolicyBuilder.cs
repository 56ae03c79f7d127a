/*
 * Builds the Polly policies that wrap SQL Server calls: a policy with no retry and a retrying
 * policy, both passing each attempt through a shared circuit-breaker chain. An exception counts as
 * transient when any SqlError in it has a number from SqlErrorNumbers.TransientErrors. The
 * retrying policy also retries TimeoutException. A single instance, created through the nested
 * holder class and exposed by Default, owns the breakers, so their open or closed state is shared
 * by every caller.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Sockets;
using Polly;
using Polly.CircuitBreaker;
using Polly.Wrap;

namespace FenveTor.EnterpriseService.Data
{
    public sealed class SqlPolicyBuilder
    {
        private const int RetryCount = 3;
        private const int ExceptionsBeforeBreaking = 3;

        /// <summary>
        /// In the retrying policy the retry sits outermost, so every attempt runs through the
        /// breakers. Once the breakers are open they throw BrokenCircuitException, which the retry
        /// does not handle, so it reaches the caller at once.
        /// </summary>
        private SqlPolicyBuilder()
        {
            // Builds one breaker per listed error number, 19 in all, and each uses the same
            // IsRetryableError test. One transient SqlException is therefore counted by every
            // breaker, and three consecutive ones without a success between them open all of them
            // for BreakDuration.
            CircuitBreakerPolicy = Policy.Wrap(SqlErrorNumbers.TransientErrors
                .Select(errCode => Policy.Handle<SqlException>(IsRetryableError).CircuitBreaker(ExceptionsBeforeBreaking, BreakDuration))
                .Cast<ISyncPolicy>()
                .ToArray());

            // By default do not retry at all
            DefaultPolicy = Policy.Wrap(Policy.NoOp(), CircuitBreakerPolicy);

            // Transient faults are intermittent with varying causes that correct themselves after a short
            // period. These can include momentary loss of network connectivity to components, the temporary "
            // "unavailability of a service because it is overloaded, and so on. They are typically self-correcting
            //
            // Senario examples include Azure db scale-up/down, Network connectiviy loss, deadlock, etc.
            // https://msdn.microsoft.com/en-us/library/hh680901(v=pandp.50).aspx?f=255&MSPPError=-2147217396#retry

            // where they are triggered by
            // https://msdn.microsoft.com/en-us/library/hh680905(v=pandp.50).aspx
            TransientErrorsPolicy = Policy.Wrap(
                Policy.Handle<SqlException>(IsRetryableError).Or<TimeoutException>().WaitAndRetry(RetryCount, ExponentialBackOff),
                CircuitBreakerPolicy
                );
        }

        /// <summary>
        /// Polly numbers retry attempts from 1, so the three waits are 2, 4 and 8 seconds, 14
        /// seconds in total before the last failure is rethrown.
        /// </summary>
        private static TimeSpan ExponentialBackOff(int attempt) => TimeSpan.FromSeconds(Math.Pow(2, attempt));
        private static readonly TimeSpan BreakDuration = TimeSpan.FromSeconds(30);

        public ISyncPolicy DefaultPolicy { get; }
        public ISyncPolicy TransientErrorsPolicy { get; }
        
        private ISyncPolicy CircuitBreakerPolicy { get; }

        /// <summary>
        /// True when any error in the exception's collection is listed, not only the first.
        /// </summary>
        private static bool IsRetryableError(SqlException ex) => ex.Errors.Cast<SqlError>().Select(e => e.Number).Any(
            errNumber => SqlErrorNumbers.TransientErrors.Contains(errNumber));

        private static class SqlErrorNumbers
        {
            private const int InstanceDoesNotSupportEncryption = 20;
            private const int ConnectedButLoginFailed = 64;
            private const int UnableToEstablishConnection = 233;
            private const int TransportLevelErrorReceivingResult = 10053;
            private const int TransportLevelErrorWhenSendingRequestToServer = 10054;
            private const int NetworkRelatedErrorDuringConnect = 10060;
            private const int DatabaseLimitReached = 10928;
            private const int ResourceLimitReached = 10929;
            private const int ErrorProcessingRequest = 40197;
            private const int ServiceCurrentlyBusy = 40501;
            private const int ServiceRequestProcessFail = 40540;
            private const int ServiceExperiencingAProblem = 40545;
            private const int SessionTerminatedLongTransaction = 40549;
            private const int SessionTerminatedToManyLocks = 40550;
            private const int DatabaseNotCurrentlyAvailable = 40613;
            private const int SqlErrorOperationInProgress = 40627;
            private const int NotEnoughResources = 49918;
            private const int TooManyCreateOrUpdateOperationsInProgress = 49919;
            private const int TooManyOperationsInProgress = 49920;

            /// <summary>
            /// Both the breaker chain and the retry test read this array.
            /// </summary>
            public static readonly int[] TransientErrors =
            {
                InstanceDoesNotSupportEncryption,
                ConnectedButLoginFailed,
                UnableToEstablishConnection,
                TransportLevelErrorReceivingResult,
                TransportLevelErrorWhenSendingRequestToServer,
                NetworkRelatedErrorDuringConnect,
                DatabaseLimitReached,
                ResourceLimitReached,
                ErrorProcessingRequest,
                ServiceCurrentlyBusy,
                ServiceRequestProcessFail,
                ServiceExperiencingAProblem,
                SessionTerminatedLongTransaction,
                SessionTerminatedToManyLocks,
                DatabaseNotCurrentlyAvailable,
                SqlErrorOperationInProgress,
                NotEnoughResources,
                TooManyCreateOrUpdateOperationsInProgress,
                TooManyOperationsInProgress
            };
        }

        /// <summary>
        /// The static field initializer runs once, on first use of Default, under the runtime's
        /// type-initialization lock.
        /// </summary>
        private static class InstanceHolder
        {
            internal static readonly SqlPolicyBuilder Instance = new SqlPolicyBuilder();
        }

        public static SqlPolicyBuilder Default => InstanceHolder.Instance;
    }
}
