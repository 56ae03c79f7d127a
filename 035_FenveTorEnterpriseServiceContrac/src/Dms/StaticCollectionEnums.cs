using System;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
    /// <summary>
    /// The numeric values are set explicitly. Persisted or transmitted values depend on them, so
    /// existing numbers must not be reordered or reused.
    /// </summary>
    [Serializable]
    public enum StaticCollectionFilterOperatorKind
    {
        /// <summary>
        /// Equal is zero, so it is also the default for an unset field of this type.
        /// </summary>
        Equal = 0,
        NotEqual = 1,
        LessThan = 2,
        GreaterThan = 3,
        LessThanEqual = 4,
        GreaterThanEqual = 5,
        /// <summary>
        /// Like has no fixed wildcard syntax in this enum. The pattern rules belong to whatever
        /// evaluates the filter.
        /// </summary>
        Like = 6,
        // Names the Explorer server (013) uses.
        GreaterThanOrEqualTo = GreaterThanEqual,
        LessThanOrEqualTo = LessThanEqual,
        NotEquals = NotEqual,
        Equals = Equal,
    }

    /// <summary>
    /// These values pick the column a filter or sort works on. Their numbers must not change once
    /// stored.
    /// </summary>
    [Serializable]
    public enum StaticCollectionProperty
    {
        /// <summary>
        /// Type is zero and so is the default property.
        /// </summary>
        Type = 0,
        Name = 1,
        Description = 2,
        Created = 3,
        JobName = 4,
        Status = 5,
        // Names the Explorer server (013) uses.
        ID = 6,
    }

    /// <summary>
    /// Current is the only negative value, which keeps it apart from the stored lifecycle states
    /// that start at zero.
    /// </summary>
    [Serializable]
    public enum StaticCollectionStatus
    {
        /// <summary>
        /// A value of -1 means the default of zero is Open, not Current.
        /// </summary>
        Current = -1,
        /// <summary>
        /// Open is zero, so an uninitialised status reads as Open.
        /// </summary>
        Open = 0,
        Pending = 1,
        Sent = 2,
        Failed = 3,
        Closed = 4,
        Ready = 5,
        /// <summary>
        /// Sending was added after Ready with the next free number rather than placed beside Sent,
        /// so the numeric order is not the lifecycle order.
        /// </summary>
        Sending = 6,
        // Status the PortalExport shell (019) exports a package with: picked up by the export job.
        AutoPickup = 7,
        // The name 008's BCDataPackageService (another version) gives the contract's default,
        // Current: no status given, so the package is exported instead of only changing state.
        Unknown = -1,
        // 008's names (another version) for the package run: being sent, ended with errors,
        // published and waiting for its finalization, turned down by the recipient.
        InProcess = Sending,
        EndedWithErrors = Failed,
        Released = 8,
        Rejected = 9,
        // Name 014's collections use for no status (no status filter), as Current.
        None = Current
    }

    /// <summary>
    /// Both, numbered 3, is Package (1) plus Collection (2), so a caller may treat the low two bits
    /// as flags.
    /// </summary>
    [Serializable]
    public enum StaticCollectionType
    {
        /// <summary>
        /// Any is zero, so an unset type filter matches everything.
        /// </summary>
        Any = 0,
        Package = 1,
        Collection = 2,
        Both = 3,
        // Names the Explorer server (013) uses.
        List = 4,
        Permanent = 5,
        Unspecified = 6,
        // Name 014 and 019 use.
        DataPackage = Package,
        // Names the DMS Explorer module (008) uses.
        Public = Collection,
        // Name 014's collections use for no type (no type filter), as Any.
        None = Any,
    }
}
