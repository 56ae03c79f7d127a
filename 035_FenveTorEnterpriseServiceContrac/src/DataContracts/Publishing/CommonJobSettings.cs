using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    ///     General Settings for the Jobs
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class CommonJobSettings
    {
        /// <summary>
        /// The timeout is kept between 60 and 3600 seconds.
        /// </summary>
        private const int MinimumSecondsTimeout = 60;
        private const int MaximumSecondsTimeout = 3600;

        private int _secondsTimeout;

        public CommonJobSettings()
        {
            OnDeserializing();
        }

        /// <summary>
        ///     Seconds until a job cancels itself if it is stuck or has a lot of processing to do.
        /// </summary>
        [DataMember]
        public int SecondsTimeout
        {
            get { return _secondsTimeout; }
            set
            {
                // An out-of-range value is not clamped to the nearest bound but reset to the
                // 60-second minimum, so 5000 becomes 60.
                if (value > MaximumSecondsTimeout || value < MinimumSecondsTimeout)
                {
                    _secondsTimeout = MinimumSecondsTimeout;
                }
                else
                {
                    _secondsTimeout = value;
                }
            }
        }

        /// <summary>
        ///     Check to see if an existing rendition exists.
        /// </summary>
        [DataMember]
        public bool PublishExistingRendition { get; set; }

        [DataMember]
        public bool PublishOutdatedRenditions { get; set; }

        [DataMember]
        public bool PublishNativeWhenNoRendition { get; set; }

        [DataMember]
        public bool PublishPdfTemplateWhenNoRendition { get; set; }

        [DataMember]
        public bool PublishPdfTemplateForEmptyContent { get; set; }


        /// <summary>
        /// Defaults to false.
        /// </summary>
        [DataMember]
        public bool LabelItemAsFailed { get; set; }

        /// <summary>
        ///     Add annotations to the final rendition?
        /// </summary>
        [DataMember]
        public bool IncludeRedlinesInRendition { get; set; }

        /// <summary>
        ///     Create XML redline data for annotations?
        /// </summary>
        [DataMember]
        public bool PublishRedlineData { get; set; }

        /// <summary>
        ///     Create a thumbnail image for web display?
        /// </summary>
        [DataMember]
        public bool PublishThumbnail { get; set; }

        /// <summary>
        ///     Create hotspot data for web display?
        /// </summary>
        [DataMember]
        public bool PublishHotspots { get; set; }

        /// <summary>
        ///     Publish using a template?
        /// </summary>
        [DataMember]
        public bool PublishTemplate { get; set; }

        /// <summary>
        ///     Template options for publishing.
        /// </summary>
        [DataMember]
        public PublishingTemplate Template { get; set; }

        /// <summary>
        ///     Feedback property name to send to document server.
        /// </summary>
        [DataMember]
        public string FeedbackPropertyName { get; set; }

        /// <summary>
        ///     Systems to send document feedback to.
        /// </summary>
        [DataMember]
        public Collection<string> TargetSystemAliases { get; set; }

        /// <summary>
        ///     The extension mapping used by this job.
        /// </summary>
        [DataMember]
        public Collection<JobExtensionMap> ExtensionMap { get; set; }

        /// <summary>
        ///     Migration/Upgrade version for additional settings, like
        ///     thumbnail, retry etc.
        ///     0 – For already existing customers of any ECM version
        ///     1 – For any newly installed job
        /// </summary>
        [DataMember]
        public int UpgradeVersion { get; set; }

        /// <summary>
        /// DataContractSerializer skips constructors, so this hook sets defaults before incoming
        /// members overwrite them.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            // Goes through the setter, which accepts 60 as in range.
            SecondsTimeout = MinimumSecondsTimeout;
            TargetSystemAliases = new Collection<string>();
            // Collections and the template start non-null, so members absent from older data never
            // leave nulls behind.
            Template = new PublishingTemplate();
            ExtensionMap = new Collection<JobExtensionMap>();
            // 0 marks settings that were read without an upgrade version.
            UpgradeVersion = 0;
            LabelItemAsFailed = false;
        }
    }
}
