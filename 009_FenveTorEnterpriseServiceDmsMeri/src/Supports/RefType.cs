using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.EnterpriseService.Dms.Meridian.Supports
{
    /// <summary>
    /// Kinds of vault reference types, as their TypeOfRefType gives them.
    /// </summary>
    internal static class RefType
    {
        /// <summary>
        /// A reference type of the vault itself (a part reference), as opposed to one made by users.
        /// </summary>
        public const DocRefTypeFlags REF_TYPE_SYSTEM = DocRefTypeFlags.DRT_ISPART;
    }
}
