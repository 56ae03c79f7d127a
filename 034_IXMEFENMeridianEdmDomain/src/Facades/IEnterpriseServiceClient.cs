using System;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    /// <summary>
    /// Wrapper for WCF service clients. Handles WCF connection disposal.
    /// </summary>
    public interface IEnterpriseServiceClient<out T> : IDisposable where T : class
    {
        T Client { get; }
    }
}
