/*
 * Purge result; Succeeded turns true once the purge calls return without error.
 */
using System;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Purging
{
    [Serializable]
    public class PurgeTaskOutput
    {
        public bool Succeeded { get; set; }
    }
}
