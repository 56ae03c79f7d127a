namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    /// <summary>
    /// Defines the direction of the reference between 2 DMS entities (either document or folders)
    /// </summary>
    public enum DmsEntityReferenceDirection
    {
        /// <summary>
        /// Any direction from/to required object to the other entity
        /// </summary>
        Any = 0,
        /// <summary>
        /// Direction from the other entity to the required object
        /// </summary>
        Incoming = 1,
        /// <summary>
        /// Direction from the required entity to the other
        /// </summary>
        OutGoing = 2,
        // Names the Explorer server (013) uses.
        Directed = 3,
        Reverse = 4,
        // Names the vault module (009) uses.
        From = Incoming,
        To = OutGoing,
        Outgoing = OutGoing,
        // Names the DMS Explorer module (008) uses.
        Destination = OutGoing,
    }
}
