/*
 * Numbers four combo box styles starting at one, so default(_AMCOMBOXSTYLES), which is zero,
 * matches no named member.
 */
namespace FenveTor.IxvoRa.Interop.AMAutoCtrl
{
    public enum _AMCOMBOXSTYLES
    {
        AM_CBS_SIMPLE = 1,
        AM_CBS_DROPDOWN = 2,
        AM_CBS_DROPDOWNLIST = 3,
        AM_CBS_MULTIDROPLIST = 4,
    }
}
