using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;


namespace FenveTor.Hyperion.Abstracts
{
    // Custom PageBase for all Hyperion Page    
    public class PageBase : Page
    {
        public string ApplicationTitle
        {
            get
            {
                return this.GetAppTitleCore();
            }
        }

        protected string VersionQString
        {
            get
            {
                String buildNumber = Supports.AppMetadataReader.GetAssemblyBuildNumber();
                if (Supports.WebContextSupports.IsDebugMode)
                {
                    buildNumber += DateTime.Now.Ticks.ToString();
                }
                return string.Format("?V={0}", buildNumber);
            }
        }

        protected string ScriptDeclarations
        {
            get
            {
                return GetScriptReferencesCore();
            }
        }

        protected virtual string GetAppTitleCore()
        {
            return Supports.AppMetadataReader.GetClientAppName();
        }

        protected virtual bool UseConfiguratorTheme()
        {
            return !(this.Page is Home);
        }

        protected virtual string GetScriptReferencesCore()
        {
            string version = this.VersionQString;
            StringBuilder scriptBuffer = new StringBuilder();
            List<string> scriptList = this.GetScriptFiles(Supports.WebContextSupports.IsDebugMode);

            if (scriptList != null)
            {
                foreach (string script in scriptList)
                {
                    if (script.ToLower().StartsWith("<script") || script.ToLower().StartsWith("<link"))
                    {
                        scriptBuffer.Append(script);
                    }
                    else
                    {
                        string scriptVersion = version;
                        if (script.Contains("?")) 
                        {
                            scriptVersion = version.Replace("?", "&");
                        }
                        scriptBuffer.AppendFormat("<script type=\"text/javascript\" src='{0}{1}'></script>", script, scriptVersion);
                    }
                    scriptBuffer.AppendLine();
                }
            }

            return scriptBuffer.ToString();
        }

        protected virtual System.Collections.Generic.List<string> GetScriptFiles(bool debugMode)
        {
            throw new NotImplementedException("Derived Page Implementation should provide JS list.");
        }
    }
}
