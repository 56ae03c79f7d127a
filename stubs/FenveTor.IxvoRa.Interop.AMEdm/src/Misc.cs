// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): misc.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public partial interface IAMCommandSetInitialize
    {
    }

    public partial interface IAMExtensionMapping
    {
    }

    public partial interface IAMFSObject
    {
    }

    public partial interface IAMPropertySource
    {
    }

    public partial interface IAMReport
    {
    }

    public partial interface IAMStoredPropertyDefCollection
    {
    }

    public partial interface _IAMTask
    {
    }

    /// <summary>Coclass interface of AMStoredPropertyDefCollectionClass.</summary>
    public partial interface AMStoredPropertyDefCollection : IAMStoredPropertyDefCollection
    {
    }
}

namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>The task interface that a task object implements for the task server.</summary>
    public partial interface _IAMTask
    {
    }
}
