using System;

namespace FenveTor.Hyperion.LocalDtos.Security
{
    [Serializable]
    public class ExplorerSecurityValueNode
    {
        /// <summary>
        /// Each read returns a fresh GUID string, so the value is not stable across reads of one
        /// node.
        /// </summary>
        public String ID
        {
            get
            {
                return Guid.NewGuid().ToString("N");
            }
        }

        public String Value { get; set; }
        public Boolean HasProfile { get; set; }
        public Boolean HasChildNodes { get; set; }
    }
}
