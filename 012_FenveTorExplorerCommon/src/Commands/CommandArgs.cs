using System.Collections.Generic;

namespace FenveTor.Explorer.Common.Commands
{
    /// <summary>
    /// The input of a command: the selected objects and the user's arguments.
    /// </summary>
    public class CommandArgs
    {
        public CommandArgs(IEnumerable<string> objectIDs, IDictionary<string, object> arguments)
        {
            ObjectIDs = objectIDs;
            Arguments = arguments;
        }

        /// <summary>
        /// IDs of the selected objects.
        /// </summary>
        public IEnumerable<string> ObjectIDs { get; private set; }

        /// <summary>
        /// Arguments given by the user; may be null.
        /// </summary>
        public IDictionary<string, object> Arguments { get; private set; }
    }

    /// <summary>
    /// The input of a command run on one object of the selection.
    /// </summary>
    public class ExecuteCommandArgs : CommandArgs
    {
        public ExecuteCommandArgs(IEnumerable<string> objectIDs, string objectID, IDictionary<string, object> arguments)
            : base(objectIDs, arguments)
        {
            ObjectID = objectID;
        }

        /// <summary>
        /// ID of the object the command runs on.
        /// </summary>
        public string ObjectID { get; private set; }
    }
}
