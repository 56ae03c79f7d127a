/*
 * Stores a file extension with three action strings, which the marker constants can fill; the
 * constants are not data members and are not serialized. The constructor and the deserialization
 * callback share one initializer.
 */
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    public class JobExtensionMap
    {
        public const string PublishUnrenderedID = "_PublishUnrendered_";
        public const string DoNotPublishID = "_DoNotPublish_";
        public const string UseTemplateID = "_UseTemplate_";
        public const string BlankID = "_Blank_";
        public const string FailID = "_Fail_";
        public const string OtherID = "_Other_";
        public const string EmptyID = "_Empty_";

        public JobExtensionMap()
        {
            OnDeserializing();
        }

        [DataMember]
        public string Extension { get; set; }

        [DataMember]
        public string FirstAction { get; set; }
        [DataMember]
        public string SecondAction { get; set; }
        [DataMember]
        public string ThirdAction { get; set; }


        [OnDeserializing()]
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        public const int CurrentUpgradeVersion = 1;

        /// <summary>
        /// Defaults are extension OtherID, first action DoNotPublishID, and second and third
        /// FailID. The callback runs this before members are read, so any member missing from
        /// stored data keeps these values.
        /// </summary>
        void OnDeserializing()
        {
            Extension = OtherID;
            FirstAction = DoNotPublishID;
            SecondAction = FailID;
            ThirdAction = FailID;
        }
    }
}
