using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace FenveTor.SiteCache.Models.Tasks
{
    /// <summary>
    /// Values are explicit, so reordering members keeps their numbers. Unknown (0) is also what an
    /// unset field holds.
    /// </summary>
    public enum ScTaskStatus
    {
        // There is no task with such name in schedule list
        Unknown = 0, 
        // The last task execution was successful
        Succeeded = 1, 
        // The last task execution was failed
        Failed = 2, 
        // Task is in progress
        Running = 3, 
    }
}
