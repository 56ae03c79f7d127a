namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum PropertyDefFlags
    {
        /// <summary>
        /// eFailIfPDNotFound and eSetValueNullIfPDNotFound are separate bits, so both can be passed
        /// at once.
        /// </summary>
        eFailIfPDNotFound = 1,
        eSetValueNullIfPDNotFound = 2,
        eTreatStringAsObjectID = 4,
        // Names the EDM domain (034) uses.
        bcPropSessionOnly = 8,
        QueryableDisplayable = 16,
        // Names the vault module (009) uses.
        Dynamic = 32,
        IncludePropertyContents = 64,
        PrivatePropFlags = 128,
        ReadOnly = 256,
        UNIQUEVERSION = 512,
    }
}
