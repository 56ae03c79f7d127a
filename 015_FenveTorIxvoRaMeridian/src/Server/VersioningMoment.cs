/*
 * Versioning moments numbered implicitly 0 to 2. The VERN_ names continue explicitly at 3 to 5, so
 * none of them collide.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum VersioningMoment
    {
        VM_ONCREATEDRAFT,
        VM_ONSUBMITDRAFT,
        VM_ONCREATEDRAFT_FOR_PROJECTS,
        // Names the meridian proxy (016) uses.
        VERN_WF_STATE_BEGIN = 3,
        VERN_END_OF_PROJ = 4,
        VERN_BEGIN_OF_PROJ = 5,
    }
}
