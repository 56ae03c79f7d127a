/*
 * Declares extension command contracts: a command exposes display state and receives a host in
 * OnLoad and OnExecute, and a group supplies its commands as a list.
 */
namespace FenveTor.IxvoRa.Meridian.Extensions
{
    using System.Collections.Generic;
    using System.Drawing;

    public interface IBCCommand
    {
        string Caption { get; }
        bool Checked { get; }
        bool Enabled { get; }
        Icon Icon { get; }
        bool IsSeparator { get; }
        bool Visible { get; }

        void OnExecute(IBCExtensionHost host);
        void OnLoad(IBCExtensionHost host);
    }

    public interface IBCCommandGroup
    {
        IList<IBCCommand> Commands { get; }
    }
}
