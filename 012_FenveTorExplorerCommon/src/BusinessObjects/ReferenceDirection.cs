using System;

namespace FenveTor.Explorer.Common.BusinessObjects
{
    /// <summary>
    /// The direction of item reference.
    /// </summary>
    [Flags]
    public enum ReferenceDirection
    {
        /// <summary>
        /// Incoming or outgoing reference.
        /// </summary>
        Any = 0x00000000,

        /// <summary>
        /// Specifies incoming references.
        /// </summary>
        Incoming = 0x00000001,

        /// <summary>
        /// Specifies outgoing references.
        /// </summary>
        OutGoing = 0x00000002,
        // Names the Explorer server (013) uses.
        Backward = Incoming,
        Both = Incoming | OutGoing,
        Directed = OutGoing,
        ImmediateChildren = OutGoing,
        ImmediateParents = Incoming,
        In = Incoming,
        // Names the DMS Explorer module (008) uses.
        Child = Incoming,
        Source = Incoming,
        Destination = OutGoing,
        // Name the vault-to-Explorer import (017) uses.
        Outgoing = OutGoing,
        // Names the web application's grid data (014 ExplorerData) uses.
        Outbound = OutGoing,
    }
}
