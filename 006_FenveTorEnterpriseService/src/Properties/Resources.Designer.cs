namespace FenveTor.EnterpriseService.Properties
{
    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("FenveTor.EnterpriseService.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string WinServiceDescription
        {
            get { return ResourceManager.GetString("WinServiceDescription", resourceCulture); }
        }

        internal static string MSG_STARTINGSERVICE
        {
            get { return ResourceManager.GetString("MSG_STARTINGSERVICE", resourceCulture); }
        }

        internal static string MSG_SERVICESSTARTED
        {
            get { return ResourceManager.GetString("MSG_SERVICESSTARTED", resourceCulture); }
        }

        internal static string ERR_REGISTER_WCFNAMESPACE
        {
            get { return ResourceManager.GetString("ERR_REGISTER_WCFNAMESPACE", resourceCulture); }
        }

        internal static string ERR_SERVICESFAILED
        {
            get { return ResourceManager.GetString("ERR_SERVICESFAILED", resourceCulture); }
        }

        internal static string ERR_REGISTERPRIMARYSERVER
        {
            get { return ResourceManager.GetString("ERR_REGISTERPRIMARYSERVER", resourceCulture); }
        }

        internal static string ERR_REGISTERDUPICATENODE
        {
            get { return ResourceManager.GetString("ERR_REGISTERDUPICATENODE", resourceCulture); }
        }

        internal static string InvalidOperation_SmtpConfiguration
        {
            get { return ResourceManager.GetString("InvalidOperation_SmtpConfiguration", resourceCulture); }
        }
    }
}
