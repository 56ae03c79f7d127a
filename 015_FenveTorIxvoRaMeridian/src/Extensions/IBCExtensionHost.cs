using System;
using System.Windows.Forms;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Scripting;

namespace FenveTor.IxvoRa.Meridian.Extensions
{
    /// <summary>
    /// Host object that is passed to extension methods.
    /// </summary>
    public interface IBCExtensionHost : IDisposable, IWin32Window
    {
        /// <summary>
        /// Repository object representing the current document or folder.
        /// </summary>
        BCRepositoryObject CurrentObject { get; }

        /// <summary>
        /// Service provider.
        /// </summary>
        BCServiceProvider Services { get; }

        /// <summary>
        /// BCRepository object representing the current repository.
        /// </summary>
        BCRepository Repository { get; }

        /// <summary>
        /// BCDataSource object representing the data source.
        /// </summary>
        BCDataSource DataSource { get; }

        /// <summary>
        /// BCBatchOperation object representing the current batch operation.
        /// </summary>
        BCSBatchOperation BatchOperation { get; }
        
        /// <summary>
        /// Client information. Valid only when <see cref="BCServiceProvider.LoggedIn"/> is <b>true.</b>
        /// </summary>
        [Obsolete("This property might be removed from future versions. Use the \"ScriptObjects\" property.")]
        BCSClient ClientDetails { get; }

        /// <summary>
        /// Scripting information about current document.
        /// </summary>
        [Obsolete("This property might be removed from future versions. Use the \"ScriptObjects\" property.")]
        BCSDocument DocumentDetails { get; }

        /// <summary>
        /// Scripting information about current folder.
        /// </summary>
        [Obsolete("This property might be removed from future versions. Use the \"ScriptObjects\" property.")]
        BCSFolder FolderDetails { get; }

        /// <summary>
        /// Current user information.
        /// </summary>
        [Obsolete("This property might be removed from future versions. Use the \"ScriptObjects\" property.")]
        BCSUser UserDetails { get; }

        /// <summary>
        /// Scripting information about vaults.
        /// </summary>
        [Obsolete("This property might be removed from future versions. Use the \"ScriptObjects\" property.")]
        BCSVault VaultDetails { get; }

        /// <summary>
        /// Current import operation. Available only if implemented by host.
        /// Otherwise <b>null</b> is returned.
        /// </summary>
        QualeRexOperation ImportDetails { get; }

        /// <summary>
        /// BCSMetadata object that represents the metadata related to the command
        /// </summary>
        BCSMetadata ScriptObjects { get; }
    }
}
