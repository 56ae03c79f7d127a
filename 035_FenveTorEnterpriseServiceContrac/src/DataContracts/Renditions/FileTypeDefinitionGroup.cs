/*
 * Groups file type definitions under a name for data contract serialization. The parameterless
 * constructor chains to the named one with an empty name. Both construction and deserialization
 * run the shared OnDeserializing, which resets Name to empty and Items to a new empty collection
 * before any supplied values are applied.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;


namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    [Serializable]
    [DataContract(Name = "FileTypeDefinitionGroup", Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class FileTypeDefinitionGroup
    {

        public FileTypeDefinitionGroup()
            : this(String.Empty)
        {
        }

        /// <summary>
        /// Creates a FileTypeDefinitionGroup using the specified name.
        /// </summary>
        /// <param name="name">The name of the group.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="name"/> is null (Nothing in Visual Basic).</exception>
        public FileTypeDefinitionGroup(string name)
        {
            //Arguments
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            //OnDeserializing
            OnDeserializing();

            // Assigned after the reset so that it replaces the empty default written by
            // OnDeserializing.
            Name = name;
        }



        [DataMember]
        public string Name
        {
            get;
            set;
        }



        [DataMember]
        public Collection<FileTypeDefinition> Items
        {
            get;
            set;
        }



        #region Serialize/Deserialize

        /// <summary>
        /// The data contract serializer does not run constructors, so this callback is what gives a
        /// deserialized group a non-null Items collection when the payload leaves that member out.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            Name  = String.Empty;
            Items = new Collection<FileTypeDefinition>();
        }

        #endregion

    }

}
