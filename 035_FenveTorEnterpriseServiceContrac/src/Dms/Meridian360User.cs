/*
 * Data contract describing one user by id, names, email, company, title, initials and active flag,
 * in the shared service namespace. Each property is a DataMember without an explicit Name, so
 * renaming a property changes its name on the wire.
 */
namespace FenveTor.EnterpriseService.Contracts.Dms
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using FenveTor.EnterpriseService.Contracts;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Serializable]
    public class Meridian360User
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Initials { get; set; }

        [DataMember]
        public bool IsActive { get; set; }
    }
}
