// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): workpackages.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public partial interface IAMWorkIsolationMode2
    {
    }

    public partial interface IAMWorkList
    {
    }

    public partial interface IAMWorkList4 : IAMWorkList
    {
    }

    public partial interface IAMWorkPackage
    {
    }

    public partial interface IAMWorkPackage2 : IAMWorkPackage
    {
    }

    public partial interface IAMWorkPackageState
    {
    }

    public partial interface IAMWorkPackageTemplate
    {
    }

    public partial interface IAMWorkPackageTemplate3 : IAMWorkPackageTemplate
    {
    }

    public partial interface IAMWorkPackageTransition
    {
    }

    public partial interface IAMWorkPackageTransition2 : IAMWorkPackageTransition
    {
    }

    /// <summary>Coclass interface of AMWorkListClass.</summary>
    public partial interface AMWorkList : IAMWorkList4
    {
    }

    /// <summary>Coclass interface of AMWorkPackageClass.</summary>
    public partial interface AMWorkPackage : IAMWorkPackage2
    {
    }

    /// <summary>Coclass interface of AMWorkPackageTemplateClass.</summary>
    public partial interface AMWorkPackageTemplate : IAMWorkPackageTemplate3
    {
    }
}
