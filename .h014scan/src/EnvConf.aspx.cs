namespace FenveTor.Hyperion
{
    using System;
    using System.Collections.Generic;
    using System.Web;

    using Abstracts;
    using Scripts.Deployment;

    public partial class EnvConf : PageBase
    {
        protected override List<string> GetScriptFiles(bool debugMode)
        {
            var fileNames = new List<string>();
            if (debugMode)
            {
                fileNames.AddRange(ScriptResources.JQueryDebugFiles);
                fileNames.AddRange(ScriptResources.ExtJSDebugFiles);
            }
            else
            {
                fileNames.Add(ScriptResources.ConfigLibMinifiedLink);
            }

            return fileNames;
        }

        protected void Page_Load(object sender, EventArgs e) { }

        protected string EmbeddedSuggestions
        {
            get { return HtmlBroserJson.GetEmbeddedScripts(); }
        }
    }
}
