/*
 * Numbers three picker modes from one to three, so the enum's default value of zero matches no
 * named member.
 */
namespace FenveTor.IxvoRa.Interop.AMAutoCtrl
{
    public enum _AMDATETIMEPKSTYLES
    {
        AM_DT_TIME = 1,
        AM_DT_DATE = 2,
        AM_DT_DATETIME = 3,
    }
}
