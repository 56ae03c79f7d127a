/*
 * Holds serializable rendering settings; a new instance starts with both flags off and both long
 * values at zero.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings
{
    [Serializable]
    public class Rendering
    {
        /// <summary>
        /// Each assignment repeats its type's default value, so the constructor leaves a new
        /// instance unchanged.
        /// </summary>
        public Rendering()
        {
            AutoRender = false;
            MissingRenditionsOnly = false;
            IgnoreModificationBeforeTick = 0;
            MaximumPerJob = 0;
        }

        public bool AutoRender { get; set; }
        public bool MissingRenditionsOnly { get; set; }
        public long IgnoreModificationBeforeTick { get; set; }
        public long MaximumPerJob { get; set; }
    }
}
