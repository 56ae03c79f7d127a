namespace FenveTor.Hyperion
{
    using System;
    using System.Collections.Generic;
    using System.Web;

    using Abstracts;
    using Scripts.Deployment;
    using Supports;

    public partial class Config : ApplicationPageBase
    {
        protected override string GetAppTitleCore()
        {
            if (this.IsImportPackagePage())
            {
                var customAppName = WebConfigDto.Current.ImportPackageApplicationName;
                if (!string.IsNullOrEmpty(customAppName))
                {
                    return customAppName;
                }

                return WebConfigDto.Current.DefaultImportPackageApplicationName;
            }

            return AppMetadataReader.GetAdminApplicationName();
        }

        protected override bool UseConfiguratorTheme()
        {
            return !this.IsImportPackagePage();
        }

        private bool IsImportPackagePage()
        {
            return "NO".Equals(HttpContext.Current.Request.QueryString["HOME"], StringComparison.OrdinalIgnoreCase)
                && "IMPORT".Equals(HttpContext.Current.Request.QueryString["MOD"], StringComparison.OrdinalIgnoreCase);
        }

        protected override List<string> GetScriptFiles(bool debugMode)
        {
            var fileNames = new List<string>();
            if (debugMode)
            {
                fileNames.AddRange(ScriptResources.JQueryDebugFiles);
                fileNames.AddRange(ScriptResources.ExtJSDebugFiles);
                fileNames.AddRange(ScriptResources.Config3RdPartyFiles);
                fileNames.AddRange(ScriptResources.CommonFiles);
                fileNames.AddRange(ScriptResources.ConfigFiles);
            }
            else
            {
                fileNames.Add(ScriptResources.ConfigLibMinifiedLink);
                fileNames.Add(ScriptResources.ConfigMinifiedLink);
            }

            return fileNames;
        }
    }
}
