using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    [Serializable]
    [DataContract(Namespace = Constants.Namespace)]
    public class MeridianSpecification : DmsSpecification
    {
        /// <summary>
        /// Category is set both in the constructor and on deserializing, since the constructor is
        /// not run then.
        /// </summary>
        public MeridianSpecification()
        {
            OnDeserializing();
        }

        /// <summary>
        /// Gets or sets the name of server that holds the data store in meridian enterprise
        /// </summary>
        [DataMember]
        public string Server { get; set; }

        /// <summary>
        /// Gets or sets the name of the data store for the meridian enterprise
        /// </summary>
        [DataMember]
        public string DataStore { get; set; }

        /// <summary>
        /// Gets or sets the stream root
        /// </summary>
        [DataMember]
        public string StreamRoot { get; set; }

        [DataMember]
        public string WebAccessLocationID { get; set; }

        [DataMember]
        public string WebAccessRoot { get; set; }

        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        void OnDeserializing()
        {
            Category = DmsCategory.Meridian;
        }

        /// <summary>
        /// Shows "DataStore@Server", the shape that s_fnIsTheSameDmsName splits on '@'.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}@{1}", DataStore, Server);
        }

        /// <summary>
        /// Order is [0] name, [1] data store, [2] server; StreamRoot and the web access fields are
        /// not encoded.
        /// </summary>
        internal static List<string> EncodeMeridian(MeridianSpecification specification)
        {
            if (specification == null) return new List<string>();
            return new List<string>
                        {
                                specification.Name,
                                specification.DataStore,
                                specification.Server,
                        };
        }

        internal static DmsSpecification DecodeMeridian(string[] detParts)
        {
            var ret = new MeridianSpecification();
            if (detParts != null && detParts.Length >= 3)
            {
                /// [0] Meridian Vault Name
                ret.Name = detParts[0];
                /// [1] Data Store Name
                ret.DataStore = detParts[1];
                /// [2] Server Name
                ret.Server = detParts[2];
            }
            return ret;
        }

    }
}
