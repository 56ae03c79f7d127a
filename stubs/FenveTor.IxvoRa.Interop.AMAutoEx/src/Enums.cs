// Stand-in for the vault's COM type library AMAutoEx (interop assembly FenveTor.IxvoRa.Interop.AMAutoEx): enums.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMAutoEx
{
    public enum AE_EMN_FORMAT
    {
        EMFORMAT_HTML,
    }

    public enum AE_EMN_PROFILE
    {
        EMPROFILE_MANAGER,
        EMPROFILE_OWNER,
        EMPROFILE_SUBSCRIBER,
    }

    public enum AE_TDPF
    {
        AE_TDPF_NODEFVALUE,
        AE_TDPF_NOSELECTION,
        AE_TDPF_TAKEFROM_TRANSITION,
    }
}
