/*
 * Defines paged result containers for identity queries. A generic base holds one page in Items and
 * the full match count in ActualCount, and four closed subclasses give each element type its own
 * data contract. Items is created both in the constructor and in the OnDeserializing hook, because
 * the serializer skips constructors; a page with no items therefore arrives as an empty list, not
 * null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Identity
{
    /// <summary>
    /// One page of items and the count of all items that the query matched.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public abstract class EnterpriseIdentityCollection<T>
    {
        /// <summary>
        /// Protected because only the concrete subclasses below are instantiated; each one fixes T
        /// to a single identity type.
        /// </summary>
        protected EnterpriseIdentityCollection()
        {
            OnDeserializing(default(StreamingContext));
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            Items = new List<T>();
        }

        [DataMember]
        public List<T> Items { get; set; }

        /// <summary>Count of all matching items, not only of this page.</summary>
        [DataMember]
        public int ActualCount { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class EnterpriseUserCollection : EnterpriseIdentityCollection<EnterpriseUser>
    {
    }

    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class EnterpriseUserGroupCollection : EnterpriseIdentityCollection<EnterpriseUserGroup>
    {
    }

    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class EnterpriseSiteCollection : EnterpriseIdentityCollection<EnterpriseSite>
    {
    }

    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class EnterpriseUserInfoCollection : EnterpriseIdentityCollection<EnterpriseUserInfo>
    {
    }
}
