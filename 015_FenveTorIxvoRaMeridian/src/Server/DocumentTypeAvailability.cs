/*
 * Availability levels 0 to 2. The aliases dtAvailable and dtDisabled equal 1 and 2.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum DocumentTypeAvailability
    {
        DTAV_DEFAULT = 0,
        DTAV_ALWAYS = 1,
        DTAV_OBSOLETE = 2,
        // Names the meridian proxy (016) uses.
        dtAvailable = DTAV_ALWAYS,
        dtDisabled = DTAV_OBSOLETE,
    }
}
