/*
 * Builds a UTC-timestamped trace message naming the calling method and its type, but only in
 * builds that define DEBUG.
 */
using System.Diagnostics;

namespace FenveTor.EnterpriseService.Common.Diagnostics
{
    public static class DebugEx
    {
        [Conditional("DEBUG")]
        public static void DebugTrace(bool enabled, string message, int skipStackFrames = 1)
        {
            if (!enabled) return;
            // The default skip of one frame drops DebugTrace itself, so frame 0 is its caller.
            var frame = new StackTrace(skipStackFrames, true).GetFrame(0);
            var method = frame.GetMethod();
            var ms = string.Format(@"{3:HH:mm:ss.ff} {0}.{1} {2}", method.DeclaringType == null ? "" : method.DeclaringType.Name, method.Name, message, System.DateTime.UtcNow);
        }
    }
}
