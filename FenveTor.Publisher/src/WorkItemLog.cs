using System;
using System.Text;

namespace FenveTor.Publisher
{
    /// <summary>
    /// The processing log of one work item.
    /// </summary>
    public interface IWorkItemLog
    {
        void Write(string message);

        void WriteWarning(string message);

        void WriteError(string message);
    }

    /// <summary>
    /// Keeps the lines of a work item's log; the job appends them to the item's queue entry when
    /// the item is done.
    /// </summary>
    public class WorkItemLog : IWorkItemLog
    {
        private readonly StringBuilder _text = new StringBuilder();
        private readonly object _sync = new object();

        public bool HasErrors { get; private set; }

        public void Write(string message)
        {
            Append(string.Empty, message);
        }

        public void WriteWarning(string message)
        {
            Append("WARNING: ", message);
        }

        public void WriteError(string message)
        {
            HasErrors = true;
            Append("ERROR: ", message);
        }

        public override string ToString()
        {
            lock (_sync)
                return _text.ToString();
        }

        private void Append(string prefix, string message)
        {
            lock (_sync)
                _text.AppendFormat("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, prefix, message).AppendLine();
        }
    }
}
