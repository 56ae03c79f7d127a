// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): fieldpath.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public partial interface IAMFieldPathBranch
    {
    }

    public partial interface IAMFieldPathDefinition
    {
    }

    public partial interface IAMFieldPathDefinition2 : IAMFieldPathDefinition
    {
    }

    public partial interface IAMFieldPathLevel
    {
    }

    public partial interface IAMFieldPathNamePart
    {
    }

    /// <summary>Coclass interface of AMFieldPathLevelClass.</summary>
    public partial interface AMFieldPathLevel : IAMFieldPathLevel
    {
    }
}
