/*
 * Links an import profile to a group with one permission, storing the permission as its integer
 * value and exposing it as the enum through a converting property.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    [Serializable]
    [DataContract(Namespace = Constants.enterpriseServicesNamespace)]
    public class ImportProfilePermissionLink
    {
        public ImportProfilePermissionLink() { }

        public ImportProfilePermissionLink(int profileID, int groupID, ImportProfilePermission permission)
        {
            this.ProfileID = profileID;
            this.GroupID = groupID;
            this.PermissionValue = (int) permission;
        }

        [DataMember]
        public int ProfileID { get; set; }

        [DataMember]
        public int GroupID { get; set; }

        [DataMember]
        public string GroupName { get; set; }

        /// <summary>
        /// This is the serialized form of Permission: that property has no DataMember, so data
        /// contracts carry only this integer. The cast back to ImportProfilePermission accepts any
        /// integer, including values that match no named member.
        /// </summary>
        [DataMember]
        public int PermissionValue { get; set; }

        public ImportProfilePermission Permission
        {
            get { return (ImportProfilePermission) this.PermissionValue; }
            set { this.PermissionValue = (int) value; }
        }
    }

}
