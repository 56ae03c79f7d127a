namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum PropertyDefFlags
    {
        eFailIfPDNotFound = 1,
        eSetValueNullIfPDNotFound = 2,
        eTreatStringAsObjectID = 4
    }
}
