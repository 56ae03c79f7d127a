/*
 * Abstract base for post-render definitions, carrying a name and page media size and orientation
 * strings as data members. It has no deserializing callback, so these values stay null unless a
 * subclass or the payload sets them.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public abstract class PostRenderDefinition
    {

        protected PostRenderDefinition()
        {
        }



        [DataMember]
        public string Name
        {
            get;
            set;
        }



        [DataMember]
        public string PageMediaSize
        {
            get;
            set;
        }



        [DataMember]
        public string PageOrientation
        {
            get;
            set;
        }

    }

}
