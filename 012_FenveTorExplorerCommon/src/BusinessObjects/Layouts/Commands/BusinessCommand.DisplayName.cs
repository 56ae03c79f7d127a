namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands
{
    public partial class BusinessCommand
    {
        /// <summary>
        /// The caption users see for the command: a dynamic command's own caption, else its name.
        /// </summary>
        public string DisplayName
        {
            get { return string.IsNullOrEmpty(DynamicCaption) ? Name : DynamicCaption; }
        }
    }
}
