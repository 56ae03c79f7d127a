// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): environment.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public partial interface IAMEDMEnvironment
    {
    }

    public partial interface IAMEDMEnvironment9 : IAMEDMEnvironment
    {
    }

    public partial interface IAMEDMEnvironment10 : IAMEDMEnvironment9
    {
    }

    public partial interface IAMEDMEnvironment11 : IAMEDMEnvironment10
    {
    }

    public partial interface IAMEDMEnvironment12 : IAMEDMEnvironment11
    {
    }

    public partial interface IAMEDMEnvironment13 : IAMEDMEnvironment12
    {
    }

    /// <summary>Coclass interface of AMEDMEnvironmentClass.</summary>
    public partial interface AMEDMEnvironment : IAMEDMEnvironment13
    {
    }
}
