using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Extensions
{
    /// <summary>
    /// The <c>IBCWizardCommand</c> interface allows an object to implement command that has a wizard. When a wizard is shown
    /// the object has a chance to intercept various events that occur during the wizard lifetime.
    ///
    /// The interfaces is implemented by the classes that support ability to pop up wizards. For example, requesting
    /// a new document or folder, editing its properties, workflow or security ACL.
    ///
    /// The OnWizardLoad event is initiated when the wizard is about to be shown when a command that requires a wizard
    /// is invoked, eg. requesting new document (BCCommands.RequestDocument command) or a folder for the first time. The wizard
    /// is initialized, the OnWizardLoad event is fired and the wizard is displayed to the user. After the user has
    /// completed the wizard, the OnWizardClose event is initialized.
    /// </summary>
    public interface IBCWizardCommand
    {
        /// <summary>
        /// Specifies whether a wizard is enabled or not.
        /// </summary>
        /// <value>True if the wizard is enabled, otherwise False.</value>
        bool WizardEnabled { get; }

        /// <summary>
        /// The handler of the wizard command.
        /// </summary>
        /// <param name="host">Host passed to the handler.</param>
        /// <returns>False if the operation that caused the wizard to load is to be aborted.</returns>
        bool OnWizardLoad(IBCExtensionHost host);

        /// <summary>
        /// This method is called upon the close of the wizard theat the object has itnercepted.
        /// </summary>
        /// <param name="host">Host passed to the handler.</param>
        void OnWizardClose(IBCExtensionHost host);
    }
}
