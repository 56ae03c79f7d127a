namespace FenveTor.Hyperion.LocalDtos.Publisher
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A list of DMS locations for the configuration screens, or the error that stopped it from
    /// being read.
    /// </summary>
    [Serializable]
    public class DmsAgileCollection
    {
        public DmsAgileCollection()
        {
            Items = new List<DmsAgileSpec>();
        }

        public List<DmsAgileSpec> Items { get; set; }

        public bool IsInvalid { get; set; }

        public string ErrorMessage { get; set; }
    }
}
