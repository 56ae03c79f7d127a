using System;

namespace FenveTor.Hyperion.LocalDtos
{
    /// <summary>
    /// One named link for one revision in a web access download answer.
    /// </summary>
    [Serializable]
    public class WebAccessUrlFormatResponse
    {
        public string RevisionID { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }

    }
}
