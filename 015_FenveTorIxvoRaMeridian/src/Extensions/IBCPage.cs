using System.Drawing;
using System.Windows.Forms;

namespace FenveTor.IxvoRa.Meridian.Extensions
{
    /// <summary>
    /// A page or a view used by the host or provided by extensions.
    /// </summary>
    public interface IBCPage : IWin32Window
    {
        /// <summary>
        /// This event is triggered when the data needs to be initialized or updated.
        /// </summary>
        /// <param name="extensionHost">The host data.</param>
        void OnDataInitialize(IBCExtensionHost extensionHost);

        /// <summary>
        /// This event is triggered when the data has been saved.
        /// </summary>
        void OnDataRelease();

        /// <summary>
        /// Called when the page is validated. To cancel validation return False. If handleError 
        /// is set to True, your handler should handle error alerts and then return False;
        /// otherwise, the host will handle the error alert.
        /// </summary>
        bool OnDataValidating(ref bool handleError);

        /// <summary>
        /// This event is triggered after validation has succesfully completed.
        /// </summary>
        void OnDataValidated();

        /// <summary>
        /// This event is triggered when the page is shown.
        /// </summary>
        /// <param name="firstShow">Indicates whether the page is shown for the first time (True) or not (False).</param>
        void OnShow(bool firstShow);

        /// <summary>
        /// This event is triggered when the page is hidden.
        /// </summary>
        void OnHide();

        /// <summary>
        /// This event is triggered when the page gets the focus.
        /// </summary>
        void OnFocus();

        /// <summary>
        /// Used when it is possible that the page is opened in Master version, but be in ReadOnly mode.
        /// This will make the page readonly, but if AssignableToMaster is TRUE, the page will still be
        /// available in "Master version mode". If the page is designed so that it makes no sense to be
        /// shown in "Master version mode" if this return AssignableToMaster and Visible both FALSE.
        /// The first case then means that the page is simply just not shown.
        /// </summary>
        bool ReadOnly { set; }

        /// <summary>
        /// Used when page want to specify if it should be visible in specific context.
        /// </summary>
        bool Visible { get; }

        /// <summary>
        /// The icon to be displayed on the tab.
        /// </summary>
        Icon Icon { get; }

        /// <summary>
        /// The page (tab) name.
        /// </summary>
        string Name { get; }
    }
}
