// Stand-in for the vault's COM type library AMAutoEx (interop assembly FenveTor.IxvoRa.Interop.AMAutoEx): the workflow-state and wizard-page interfaces that the EDM domain (034) reads.
namespace FenveTor.IxvoRa.Interop.AMAutoEx
{
    public partial interface IAEWFState
    {
        object ToDoPersonsOptions { get; }
    }

    public partial interface IAEWizardPages
    {
        int Count { get; }
    }
}
