using System;
using System.Collections.Generic;

namespace FenveTor.Explorer.Common.Meridian
{
    /// <summary>
    /// What the feedback page shows for a vault document: its change-management remarks, the
    /// properties and buttons its scripts define, and the request types to pick from.
    /// </summary>
    [Serializable]
    public class FeedbackPageData
    {
        public FeedbackPageData()
        {
            Properties = new Dictionary<string, string>();
            Buttons = new Dictionary<string, string>();
            RequestTypes = new List<string>();
        }

        public bool UserHasLicense { get; set; }

        public bool FeedbackInfoAvailable { get; set; }

        public string RemarksText { get; set; }

        public string RequestType { get; set; }

        /// <summary>
        /// Property name to value.
        /// </summary>
        public Dictionary<string, string> Properties { get; private set; }

        /// <summary>
        /// Button label to the event name raised when it is pressed.
        /// </summary>
        public Dictionary<string, string> Buttons { get; private set; }

        public List<string> RequestTypes { get; private set; }
    }
}
