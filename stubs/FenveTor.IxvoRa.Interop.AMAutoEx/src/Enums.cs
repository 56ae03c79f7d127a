// Stand-in for the vault's COM type library AMAutoEx (interop assembly FenveTor.IxvoRa.Interop.AMAutoEx): enums.
namespace FenveTor.IxvoRa.Interop.AMAutoEx
{
    public enum AE_EMN_FORMAT
    {
    }

    public enum AE_EMN_PROFILE
    {
    }

    public enum AE_TDPF
    {
    }
}
