using System;
using System.Collections.Generic;

namespace FenveTor.Hyperion.LocalDtos
{
    /// <summary>
    /// One page of grid rows as the grid store reads it: the rows (client property name to value),
    /// the count of all matching rows (for paging) and the success flag.
    /// </summary>
    [Serializable]
    public class __DATA_JSON_
    {
        public List<Dictionary<string, object>> records { get; set; }

        public int totalCount { get; set; }

        public bool success { get; set; }
    }
}
