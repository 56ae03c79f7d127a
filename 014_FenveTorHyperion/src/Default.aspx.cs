/*
 * Code-behind for the home page: chooses the client script files by debug mode and supplies the
 * markup with CSS declarations for file-extension styles.
 */
namespace FenveTor.Hyperion
{
    using System;
    using System.Collections.Generic;
    using System.Web;

    using Abstracts;
    using Scripts.Deployment;
    using Supports;
    using Themes;

    public partial class Home : ApplicationPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override List<string> GetScriptFiles(bool debugMode)
        {
            var fileNames = new List<string>();
            if (debugMode)
            {
                // Debug mode adds the library and client viewer lists before the common and client
                // scripts; release mode uses the two minified client bundles.
                fileNames.AddRange(ScriptResources.JQueryDebugFiles);
                fileNames.AddRange(ScriptResources.ExtJSDebugFiles);
                fileNames.AddRange(ScriptResources.Client3RdPartyFiles);
                fileNames.AddRange(ScriptResources.ClientPDFTronFiles);
                fileNames.AddRange(ScriptResources.CommonFiles);
                fileNames.AddRange(ScriptResources.ClientFiles);
            }
            else
            {
                fileNames.Add(ScriptResources.ClientLibMinifiedLink);
                fileNames.Add(ScriptResources.ClientMinifiedLink);
            }

            return fileNames;
        }

        protected string DynamicStyleDeclarations
        {
            get
            {
                // On failure the error is logged and the request moves to the error page with a
                // fixed header and message; Server.Transfer normally ends the current request, so
                // the empty string is only a fallback.
                try
                {
                    return StyleManager.GetFileExtensionCssDeclarations();
                }
                catch (Exception ex)
                {
                    LogFacade.WriteError(ex, FenveTor.Logging.LogCategory.Application);
                    Hyperion.ErrorPage.ShowError(this, "Style sheet error", "System failed to laod the dynamic style-definitions for the application.");
                }

                return string.Empty;
            }
        }
    }
}
