using System.Collections.Generic;

namespace FenveTor.Explorer.Common.Commands
{
    /// <summary>
    /// Contract for a command.
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Gets the name of the command.
        /// </summary>
        /// <value>
        /// The name of the command.
        /// </value>
        string Name { get; }

        /// <summary>
        /// Determines whether this command is supported.
        /// </summary>
        /// <param name="args">The input data for the command.</param>
        /// <returns>
        ///   <c>true</c> if this instance can execute; otherwise, <c>false</c>.
        /// </returns>
        bool CanExecute(CommandArgs args);
        
        /// <summary>
        /// Gets a list of parameters and their values.
        /// </summary>
        /// <param name="args">The input data for the command.</param>
        /// <returns>A dictionary containing name value pair of parameters.</returns>
        Dictionary<string, object> GetCommandParameters(CommandArgs args);

        /// <summary>
        /// Performs pre-execute operation.
        /// </summary>
        /// <param name="args">The input data for the command.</param>
        void Initialize(CommandArgs args);
        
        /// <summary>
        /// Performs post-execute operation.
        /// </summary>
        /// <param name="args">The input data for the command.</param>
        void Terminate(CommandArgs args);

        /// <summary>
        /// Perform validation and update parameters.
        /// </summary>
        /// <param name="args">The input data for the command.</param>
        void Validate(ExecuteCommandArgs args);

        /// <summary>
        /// Executes the main command.
        /// </summary>
        /// <param name="args">The input data for the command.</param>
        void Execute(ExecuteCommandArgs args);
    }
}
