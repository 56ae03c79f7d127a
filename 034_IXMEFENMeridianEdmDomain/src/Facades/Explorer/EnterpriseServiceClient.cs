/*
 * Exposes the typed client held by a ServiceClientWrapper<T> and ties disposal of that wrapper to
 * disposal of this object.
 */
using FenveTor.EnterpriseService.Contracts.Discovery;
using System;
using System.Diagnostics.CodeAnalysis;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Explorer
{
    [ExcludeFromCodeCoverage]
    public class EnterpriseServiceClient<T> : IEnterpriseServiceClient<T>, IDisposable where T : class
    {
        private readonly ServiceClientWrapper<T> _wrapper;

        public EnterpriseServiceClient(ServiceClientWrapper<T> wrapper)
        {
            _wrapper = wrapper;
        }

        public T Client
        {
            get
            {
                return _wrapper.Client;
            }
        }

        public void Dispose()
        {
            // The null-conditional call lets Dispose run without error when the constructor was
            // given a null wrapper; reading Client in that case would throw.
            _wrapper?.Dispose();
        }
    }
}
