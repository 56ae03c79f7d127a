namespace FenveTor.UpdateUtl.Properties {
    // Strongly-typed resource class for Resources.resx, in the form ResGen /str writes it.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("FenveTor.UpdateUtl.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string msgModuleName {
            get {
                return ResourceManager.GetString("msgModuleName", resourceCulture);
            }
        }

        internal static string msgDocName {
            get {
                return ResourceManager.GetString("msgDocName", resourceCulture);
            }
        }

        internal static string msgDoneTB {
            get {
                return ResourceManager.GetString("msgDoneTB", resourceCulture);
            }
        }

        internal static string msgDoneRef {
            get {
                return ResourceManager.GetString("msgDoneRef", resourceCulture);
            }
        }

        internal static string msgUpdate {
            get {
                return ResourceManager.GetString("msgUpdate", resourceCulture);
            }
        }

        internal static string msgHotspot {
            get {
                return ResourceManager.GetString("msgHotspot", resourceCulture);
            }
        }

        internal static string log_StartExt {
            get {
                return ResourceManager.GetString("log_StartExt", resourceCulture);
            }
        }

        internal static string errTimeOut {
            get {
                return ResourceManager.GetString("errTimeOut", resourceCulture);
            }
        }

        internal static string errFatal {
            get {
                return ResourceManager.GetString("errFatal", resourceCulture);
            }
        }

        internal static string errFailed {
            get {
                return ResourceManager.GetString("errFailed", resourceCulture);
            }
        }
    }
}
