using System;

namespace FenveTor.Hyperion.LocalDtos.Security
{
    /// <summary>
    /// Pairs one user role with one permission level and gives the number of assignments that use
    /// the pair.
    /// </summary>
    [Serializable]
    public class AreaProfile
    {
        public Int32 UserRoleID { get; set; }
        public String UserRole { get; set; }
        public Int32 PermissionLevelID { get; set; }
        public String PermissionLevel { get; set; }
        public Int32 AssignmentCount { get; set; }
    }
}
