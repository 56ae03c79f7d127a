using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    /// <summary>
    /// Defines the permissions associated with an import profile
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum ImportProfilePermission
    {
        //Savedqueries
        [EnumMember]
        View = 1,
        //Add
        //Properties.Update
        //Delete
        [EnumMember]
        CreateAndEdit = 2,
        //Queue-based operations which actually requires a saveablequeery
        [EnumMember]
        Scan = 3,
        /// <summary>
        /// Update.Action.Properties permission required
        /// </summary>
        [EnumMember]
        Approve = 4,
        /// <summary>
        /// Numbering starts at 1, so 0 is not a permission and marks an unset value.
        /// </summary>
        [EnumMember]
        Import = 5,
        /// <summary>
        /// Update.Security permission required
        /// </summary>
        [EnumMember]
        Manage = 6,
        //This is a proxy permission by the client to enable the UI to provide an entry point for import profile configuration
        [EnumMember]
        ConfigureImportProfile = 7,
        // Names the package part (010) uses.
        Read = View,
        Admin = Manage,
        Create = 8,
        Update = 9,
        Delete = 10,
    }
}
