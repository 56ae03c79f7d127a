/*
 * Holds a set of on/off options for adding exported documents to a project, packed as bits of one
 * integer, AddDocsMode, which is the only serialized value. Each boolean property reads or writes
 * just its own bit through the AddToProject masks, so the contract carries a single number
 * whatever flags are set. The constructor and the deserialization callback both run the same empty
 * initializer, so a new object has mode 0 and every flag reads false.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    [Serializable]
    public class JobExportToProjectSettings
    {
        public JobExportToProjectSettings()
        {
            OnDeserializing();
        }

        /// <summary>
        /// Internal, yet still serialized, because the data contract serializer includes non-public
        /// members marked DataMember; callers set it through the boolean properties.
        /// </summary>
        [DataMember]
        internal int AddDocsMode { get; set; }

        /// <summary>
        /// The masks are 16, 32, 64, 128, 256 and 1024; Invalid is -1, which as an int has every
        /// bit set.
        /// </summary>
        [DataContract]
        [Flags]
        public enum AddToProject
        {
            [EnumMember]
            Invalid = -1,
            [EnumMember]
            CurrentProjectCopy = 1 << 4,
            [EnumMember]
            LockProjectCopy = 1 << 5,
            [EnumMember]
            LockMaster2Project = 1 << 6,
            [EnumMember]
            CreateProjectCopy = 1 << 7,
            [EnumMember]
            CanReturnIXMEFEN = 1 << 8,
            [EnumMember]
            TargetIsIXMEFEN = 1 << 10,
        }

        /// <summary>
        /// Each setter sets or clears only its own bit and leaves the others as they are. For
        /// example, setting ToIXMEFEN on a value of 16 gives 1040.
        /// </summary>
        public bool ToIXMEFEN
        {
            // A flag reads true when its mask ANDed with the mode is nonzero; with mode 1056 this
            // returns true, while CurrentProjectCopy returns false.
            get { return (AddDocsMode & (int)AddToProject.TargetIsIXMEFEN) != 0; }
            set
            {
                if (value)
                    AddDocsMode |= (int)AddToProject.TargetIsIXMEFEN;
                else
                    AddDocsMode &= ~(int)AddToProject.TargetIsIXMEFEN;
            }
        }

        public bool CurrentProjectCopy
        {
            get { return (AddDocsMode & (int)AddToProject.CurrentProjectCopy) != 0; }
            set
            {
                if (value)
                    AddDocsMode |= (int)AddToProject.CurrentProjectCopy;
                else
                    AddDocsMode &= ~(int)AddToProject.CurrentProjectCopy;
            }
        }

        public bool LockProjectCopy
        {
            get { return (AddDocsMode & (int)AddToProject.LockProjectCopy) != 0; }
            set
            {
                // With mode 48, which holds CurrentProjectCopy and LockProjectCopy, setting this
                // false computes 48 & ~32 = 16, so CurrentProjectCopy stays set.
                if (value)
                    AddDocsMode |= (int)AddToProject.LockProjectCopy;
                else
                    AddDocsMode &= ~(int)AddToProject.LockProjectCopy;
            }
        }

        public bool LockMaster2Project
        {
            get { return (AddDocsMode & (int)AddToProject.LockMaster2Project) != 0; }
            set
            {
                if (value)
                    AddDocsMode |= (int)AddToProject.LockMaster2Project;
                else
                    AddDocsMode &= ~(int)AddToProject.LockMaster2Project;
            }
        }

        public bool CreateProjectCopy
        {
            get { return (AddDocsMode & (int)AddToProject.CreateProjectCopy) != 0; }
            set
            {
                if (value)
                    AddDocsMode |= (int)AddToProject.CreateProjectCopy;
                else
                    AddDocsMode &= ~(int)AddToProject.CreateProjectCopy;
            }
        }
        /// <summary>
        /// The getter returns true only if ToIXMEFEN is also set, but the setter stores the bit on its
        /// own. For example, a mode of 256 stores the bit yet reads false, while 1280 reads true.
        /// </summary>
        public bool CanReturnIXMEFEN
        {
            get
            {
                return ToIXMEFEN && ((AddDocsMode & (int)AddToProject.CanReturnIXMEFEN) != 0);
            }
            set
            {
                // Clearing ToIXMEFEN later leaves this bit stored: 1280 becomes 256, and the
                // getter reads false. Setting ToIXMEFEN again restores 1280, and the getter reads
                // true.
                if (value)
                    AddDocsMode |= (int)AddToProject.CanReturnIXMEFEN;
                else
                    AddDocsMode &= ~(int)AddToProject.CanReturnIXMEFEN;
            }
        }

        /// <summary>
        /// The data contract serializer does not run the constructor, so this callback, which fires
        /// before members are read, is how the shared initializer reaches deserialized objects.
        /// </summary>
        [OnDeserializing]
        // ReSharper disable once UnusedParameter.Local
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        void OnDeserializing()
        {
        }
    }
}
