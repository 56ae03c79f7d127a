using FenveTor.Explorer.Common.BusinessObjects;
using System.Collections.Generic;

namespace FenveTor.Explorer.Common.Commands
{
    /// <summary>
    /// Contract for a command which provides a command market and defines commands
    /// dynamically implemented by the plugin provider.
    /// </summary>
    public interface IDynamicCommandProvider
    {
        /// <summary>
        /// Gets the user defined commands.
        /// </summary>
        /// <returns>The list of additional commands.</returns>
        IList<ICommand> GetCommands();
    }
}
