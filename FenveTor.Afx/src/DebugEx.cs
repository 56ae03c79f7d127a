using System.Diagnostics;

namespace FenveTor.Afx.Extensions
{
    public static class DebugEx
    {
        /// <summary>
        /// Writes the message with the calling type and method to the debug output. Calls are
        /// removed unless DEBUG is defined.
        /// </summary>
        [Conditional("DEBUG")]
        public static void DebugTrace(bool enabled, string message, int skipStackFrames = 1)
        {
            if (!enabled) return;
            var method = new StackTrace(skipStackFrames, false).GetFrame(0).GetMethod();
            Debug.WriteLine(string.Format(@"{3:HH:mm:ss.ff} {0}.{1} {2}", method.DeclaringType == null ? "" : method.DeclaringType.Name, method.Name, message, System.DateTime.UtcNow));
        }
    }
}
