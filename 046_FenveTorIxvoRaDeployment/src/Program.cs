/*
 * Builds an installer and web-download package for a COM extension assembly given on the command
 * line. run parses options, resolves the assembly path and recreates a Package\Support folder next
 * to the assembly. It then loads the assembly and fills embedded templates by regex placeholder
 * replacement to write WiX sources, a CAB INF with an HTML page, build and sign scripts, and a
 * bootstrapper MSBuild project. Unless told not to, it runs the generated Build.bat. The per-user
 * and merge-interop flags set by parseCommandLine decide which templates and extra text every
 * later step uses, so parsing must come first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace FenveTor.IxvoRa.Deployment
{
    sealed class Program
    {
        /// <summary>
        /// Exit code for both the help output and any caught failure, so a caller can't tell them
        /// apart by code; success returns 0.
        /// </summary>
        const int ERROR_INVALID_DATA = 13;

        /// <summary>
        /// Path of the extension assembly from the command line; run makes it absolute before any
        /// file is derived from it.
        /// </summary>
        string _assemblyPath;
        /// <summary>
        /// Selects the per-user variants of every WiX, INF and registration template.
        /// </summary>
        bool _deployPerUser;
        bool _showHelp;
        /// <summary>
        /// When set, the scripts and projects are written but Build.bat is not run.
        /// </summary>
        bool _nobuild;
        /// <summary>
        /// Adds the MergeBCMNetInterop define to Config.wxi and the matching MSBuild property to
        /// Build.bat; parseCommandLine rejects it together with per-user deployment.
        /// </summary>
        bool _mergeinterop;

        Program()
        {
        }

        /// <summary>
        /// Main runs in a single-threaded COM apartment, which is the apartment in which CreateHtm
        /// creates the assembly's COM classes.
        /// </summary>
        [STAThread]
        static int Main()
        {
            Program p = new Program();
            // GetCommandLineArgs puts the program path at index 0, which is why parseCommandLine
            // starts at index 1.
            return p.run(Environment.GetCommandLineArgs());
        }

        /// <summary>
        /// Returns 0 on success and ERROR_INVALID_DATA on help or on any exception, which is
        /// printed through the BuildFailed format instead of being rethrown.
        /// </summary>
        int run(string[] args)
        {
            try
            {
                parseCommandLine(args);
                if (_showHelp)
                {
                    Console.WriteLine(Properties.Resources.HelpMessage);
                    return ERROR_INVALID_DATA;
                }

                if (!Path.IsPathRooted(_assemblyPath))
                {
                    // A relative path is resolved against the current directory, e.g.
                    // "bin\Ext.dll" run from C:\work becomes C:\work\bin\Ext.dll.
                    _assemblyPath = Path.Combine(Directory.GetCurrentDirectory(),
                        _assemblyPath);
                }

                // The package folder sits beside the assembly, e.g. C:\work\bin\Package, and is
                // wiped each run, so earlier output there is lost.
                string packageDir = Path.Combine(
                    Path.GetDirectoryName(_assemblyPath), @"Package");
                CleanDir(packageDir);
                System.Threading.Thread.Sleep(50);   // Allow some time to do disk operation.

                string projectDir = Path.Combine(packageDir, @"Support");
                Directory.CreateDirectory(projectDir);
                System.Threading.Thread.Sleep(50);   // Allow some time to do disk operation.

                // Loading the assembly runs nothing yet; CreateHtm later instantiates its COM
                // classes.
                Assembly assembly = Assembly.LoadFrom(_assemblyPath);
                CreateWixProject(assembly, projectDir, Path.GetFileName(_assemblyPath));

                // The page is named after the assembly, e.g. Ext.dll gives Support\Ext.htm;
                // CreateHtm derives Ext.CAB and Ext.INF from it.
                string htmPath = Path.Combine(projectDir, Path.GetFileName(_assemblyPath));
                htmPath = Path.ChangeExtension(htmPath, @"htm");
                CreateHtm(assembly, htmPath);

                // Constructing WinSdkInfo reads the registry and throws if MSBuild or the
                // bootstrapper folder is not found, which aborts the run through the catch below.
                WinSdkInfo winSdkInfo = new WinSdkInfo();
                string batPath = Path.Combine(projectDir, @"Build.bat");
                // The package name is the assembly file name without extension, e.g. "Ext" for
                // Ext.dll.
                CreateBat(winSdkInfo, batPath,
                    Path.GetFileNameWithoutExtension(htmPath),
                    Path.GetFileName(_assemblyPath));
                CreateSignBat(Path.Combine(projectDir, @"Sign.bat"));
                CreateMSBuildProject(Path.Combine(projectDir, @"Bootstrapper.proj"),
                    winSdkInfo);
                if (!_nobuild)
                {
                    BuildCab(batPath);
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(String.Format(
                    FenveTor.IxvoRa.Deployment.Properties.Resources.BuildFailed, ex));
                return ERROR_INVALID_DATA;
            }
        }

        /// <summary>
        /// Deletes the folder recursively if present and recreates it empty.
        /// </summary>
        public void CleanDir(string path)
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            if (dir.Exists)
            {
                dir.Delete(true);
            }
            dir.Create();
        }

        /// <summary>
        /// Writes the WiX sources into projectDir as a chain of includes: one registration .wxi per
        /// COM class is included by the component .wxi, which Product.wxs includes. The assembly
        /// must carry Guid, AssemblyCompany and AssemblyTitle attributes, since only the
        /// description attribute is checked for null.
        /// </summary>
        public void CreateWixProject(Assembly assembly, string projectDir,
            string extensionFileName)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            // Gets Guid.
            string guid = ((System.Runtime.InteropServices.GuidAttribute)
                Attribute.GetCustomAttribute(assembly,
                typeof(System.Runtime.InteropServices.GuidAttribute))).Value;

            // Gets company.
            string company = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(
                assembly, typeof(AssemblyCompanyAttribute))).Company;

            // Gets description.
            AssemblyDescriptionAttribute descriptionAttr = (AssemblyDescriptionAttribute)
                Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute));
            string description = (descriptionAttr != null) ? descriptionAttr.Description : null;

            // Gets version.
            Version version = assembly.GetName().Version;

            // Gets product name.
            string productName = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(
                assembly, typeof(AssemblyTitleAttribute))).Title;

            // Creates config.wxi.
            string configWxi = Properties.Resources.Config_wxi;
            // Each template placeholder has the form $(Name) and is matched case-insensitively, so
            // $(productname) is replaced too.
            configWxi = System.Text.RegularExpressions.Regex.Replace(
                configWxi, @"\$\(ProductName\)", productName,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            configWxi = System.Text.RegularExpressions.Regex.Replace(
                configWxi, @"\$\(ProductVersion\)", Utils.GetFileVersion(assembly, 3),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // An empty company falls back to the current Windows user name.
            configWxi = System.Text.RegularExpressions.Regex.Replace(
                configWxi, @"\$\(ProductManufacturer\)",
                String.IsNullOrEmpty(company) ? Environment.UserName : company,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // The upgrade code is the assembly's Guid attribute, so it stays the same across
            // builds of the same assembly.
            configWxi = System.Text.RegularExpressions.Regex.Replace(
                configWxi, @"\$\(ProductUpgradeCode\)", guid,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            configWxi = System.Text.RegularExpressions.Regex.Replace(
                configWxi, @"\$\(ProductComments\)",
                String.IsNullOrEmpty(description) ? "Meridian Extension" : description,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Both component GUIDs are new on every run, unlike the upgrade code.
            configWxi = System.Text.RegularExpressions.Regex.Replace(
                configWxi, @"\$\(ComponentWin32Guid\)", Guid.NewGuid().ToString("D"),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            configWxi = System.Text.RegularExpressions.Regex.Replace(
                configWxi, @"\$\(ComponentWin64Guid\)", Guid.NewGuid().ToString("D"),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // With the flag clear, the placeholder is replaced by an empty string, so no define is
            // emitted.
            configWxi = System.Text.RegularExpressions.Regex.Replace(
                configWxi, @"\$\(MergeBCMNetInterop\)",
                _mergeinterop ? "<?define MergeBCMNetInterop ?>" : "",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            File.WriteAllText(Path.Combine(projectDir, @"Config.wxi"), configWxi);

            // Creates CustomComponents.wxs.
            string customComponentsWxi = _deployPerUser ?
                Properties.Resources.CustomComponents_PerUser_wxi :
                Properties.Resources.CustomComponents_wxs;
            File.WriteAllText(Path.Combine(projectDir, @"CustomComponents.wxs"),
                customComponentsWxi);

            // Creates each <componentName>.wxi.
            System.Text.StringBuilder registrationIncludes = new System.Text.StringBuilder();
            // Registration entries are produced only for classes GetComClasses accepts; with none,
            // the component .wxi gets an empty $(RegistrationInfo).
            foreach (Type t in GetComClasses(assembly))
            {
                // Gets ProgId.
                object[] progIdAttrs = t.GetCustomAttributes(
                    typeof(System.Runtime.InteropServices.ProgIdAttribute), false);
                // Without a ProgId attribute, the full type name is used as the ProgId.
                string progId = (progIdAttrs.Length > 0) ?
                    ((System.Runtime.InteropServices.ProgIdAttribute)progIdAttrs[0]).Value :
                    t.FullName;

                string registrationInfo = _deployPerUser ?
                    Properties.Resources.RegComClass_PerUser_wxi :
                    Properties.Resources.RegComClass_wxi;
                System.Text.RegularExpressions.RegexOptions options =
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase;

                registrationInfo = System.Text.RegularExpressions.Regex.Replace(
                    registrationInfo, @"\$\(CLSID\)", t.GUID.ToString("D"), options);
                registrationInfo = System.Text.RegularExpressions.Regex.Replace(
                    registrationInfo, @"\$\(ProgId\)", progId, options);
                registrationInfo = System.Text.RegularExpressions.Regex.Replace(
                    registrationInfo, @"\$\(AssemblyVersion\)",
                    version.ToString(), options);
                registrationInfo = System.Text.RegularExpressions.Regex.Replace(
                    registrationInfo, @"\$\(ICD_InstalledVersion\)",
                    Utils.GetFileVersion(assembly, 4).Replace(@".", @","), options);
                registrationInfo = System.Text.RegularExpressions.Regex.Replace(
                    registrationInfo, @"\$\(ClassName\)", t.FullName, options);
                registrationInfo = System.Text.RegularExpressions.Regex.Replace(
                    registrationInfo, @"\$\(AssemblyName\)", assembly.FullName, options);
                registrationInfo = System.Text.RegularExpressions.Regex.Replace(
                    registrationInfo, @"\$\(RuntimeVersion\)",
                    assembly.ImageRuntimeVersion, options);
                // Only the file name of the CodeBase URI is used, e.g. "Ext.dll".
                registrationInfo = System.Text.RegularExpressions.Regex.Replace(
                    registrationInfo, @"\$\(AssemblyFile\)",
                    Path.GetFileName(assembly.CodeBase), options);

                // Each class file is named by its full type name, so classes must have distinct
                // full names or later files overwrite earlier ones.
                string wxiPath = Path.Combine(projectDir, t.FullName + @".wxi");
                File.WriteAllText(wxiPath, registrationInfo);
                registrationIncludes.AppendLine(String.Format("<?include {0} ?>", Path.GetFileName(wxiPath)));
            }

            // Creates component.wxi.
            System.Text.StringBuilder componentIncludes = new System.Text.StringBuilder();
            string componentWxi = _deployPerUser ?
                Properties.Resources.Component_PerUser_wxi : Properties.Resources.Component_wxi;
            componentWxi = System.Text.RegularExpressions.Regex.Replace(
                componentWxi, @"\$\(RegistrationInfo\)", registrationIncludes.ToString(),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            componentWxi = System.Text.RegularExpressions.Regex.Replace(
                componentWxi, @"\$\(ComponentFileName\)", extensionFileName,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // The component include takes the extension's file name with .wxi, e.g. Ext.dll gives
            // Ext.wxi.
            string componentWxiPath = Path.Combine(projectDir,
                Path.ChangeExtension(extensionFileName, @".wxi"));
            File.WriteAllText(componentWxiPath, componentWxi);
            componentIncludes.AppendLine(String.Format("<?include {0} ?>",
                Path.GetFileName(componentWxiPath)));

            // Creates product.wxs
            string productWxs = _deployPerUser ?
                Properties.Resources.Product_PerUser_wxs :
                Properties.Resources.Product_wxs;
            productWxs = System.Text.RegularExpressions.Regex.Replace(
                productWxs, @"\$\(ComponentsInfo\)", componentIncludes.ToString(),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            File.WriteAllText(Path.Combine(projectDir, @"Product.wxs"), productWxs);

            // Creates Product.ico.
            using (Stream stream = File.Create(Path.Combine(projectDir, @"Product.ico")))
            {
                Properties.Resources.Product_ico.Save(stream);
            }
        }

        /// <summary>
        /// Returns exported, COM-creatable classes that are COM-visible. A type's own ComVisible
        /// attribute wins; without one, the assembly-level value applies, and an assembly with no
        /// attribute counts as visible.
        /// </summary>
        public IList<Type> GetComClasses(Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            IList<Type> list = new List<Type>();
            object[] attrList = assembly.GetCustomAttributes(
                typeof(System.Runtime.InteropServices.ComVisibleAttribute), false);
            // True when the assembly attribute is absent or set to true.
            Boolean defaultIsVisible = (attrList.Length > 0 &&
                ((System.Runtime.InteropServices.ComVisibleAttribute)attrList[0]).Value) ||
                (attrList.Length == 0);
            foreach (Type t in assembly.GetExportedTypes())
            {
                if (IsComCreatable(t))
                {
                    attrList = t.GetCustomAttributes(
                        typeof(System.Runtime.InteropServices.ComVisibleAttribute), false);
                    if ((attrList.Length > 0 &&
                        ((System.Runtime.InteropServices.ComVisibleAttribute)attrList[0]).Value) ||
                        (attrList.Length == 0 && defaultIsVisible))
                    {
                        list.Add(t);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Accepts only non-abstract, non-generic classes with a public parameterless constructor,
        /// because Activator.CreateInstance in CreateHtm needs one.
        /// </summary>
        public Boolean IsComCreatable(Type type)
        {
            if (!type.IsClass || type.IsAbstract || type.IsGenericType)
            {
                return false;
            }

            foreach (ConstructorInfo ci in type.GetConstructors())
            {
                if (ci.GetParameters().Length == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the CAB INF and the HTML page beside htmPath. Each COM class is created, and an
        /// object tag is emitted only for those answering QueryInterface for IAMRegisterExtension.
        /// </summary>
        public void CreateHtm(Assembly assembly, string htmPath)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            // Swaps only the extension, e.g. Support\Ext.htm gives Support\Ext.CAB, and from that
            // Support\Ext.INF.
            string cabPath = Path.ChangeExtension(htmPath, @"CAB");
            using (StreamWriter writer = new StreamWriter(Path.ChangeExtension(cabPath,
                @"INF"), false, System.Text.Encoding.ASCII))
            {
                writer.Write(_deployPerUser ? Properties.Resources.Cab_PerUser_inf :
                    Properties.Resources.Cab_inf);
            }

            System.Text.StringBuilder objTagBuf = new System.Text.StringBuilder();
            foreach (Type t in GetComClasses(assembly))
            {
                object comObj;
                // A class whose constructor throws is reported and skipped; other exception types
                // are not caught here and end the run.
                try
                {
                    comObj = Activator.CreateInstance(t);
                }
                catch (TargetInvocationException ex)
                {
                    Console.WriteLine(string.Format(
                        FenveTor.IxvoRa.Deployment.Properties.Resources.InvalidComVisibleType,
                        t.FullName, ex));
                    continue;
                }

                if (Utils.IsComInterfaceSupported(typeof(Interop.AMOm.IAMRegisterExtension), comObj))
                {
                    string objTag = Properties.Resources.ObjectTag_htm;
                    objTag = System.Text.RegularExpressions.Regex.Replace(objTag,
                        @"\$\(id\)", t.Name, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // The CLSID is written upper-case in the object tag.
                    objTag = System.Text.RegularExpressions.Regex.Replace(objTag,
                        @"\$\(clsid\)", t.GUID.ToString("D").ToUpper(),
                        System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    objTag = System.Text.RegularExpressions.Regex.Replace(objTag,
                        @"\$\(cabname\)", Path.GetFileName(cabPath),
                        System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // The object tag's version is comma-separated with four fields, e.g. 1,2,3,4.
                    objTag = System.Text.RegularExpressions.Regex.Replace(objTag,
                        @"\$\(version\)", Utils.GetFileVersion(assembly, 4).Replace(@".", @","),
                        System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    objTagBuf.Append(objTag);
                }
            }

            string htm = Properties.Resources.Body_htm;
            // The build time is written in UTC with invariant-culture formatting, so the text does
            // not depend on the machine's locale.
            htm = System.Text.RegularExpressions.Regex.Replace(htm, @"\$\(datetime\)",
                DateTime.Now.ToUniversalTime().ToString(
                System.Globalization.CultureInfo.InvariantCulture),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            htm = System.Text.RegularExpressions.Regex.Replace(htm, @"\$\(cabname\)",
                Path.GetFileName(cabPath),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            htm = System.Text.RegularExpressions.Regex.Replace(htm, @"\$\(object\)",
                objTagBuf.ToString(),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            using (StreamWriter writer = new StreamWriter(htmPath, false,
                System.Text.Encoding.ASCII))
            {
                writer.Write(htm);
            }
        }

        public void CreateSignBat(string batPath)
        {
            File.WriteAllText(batPath, Properties.Resources.Sign_bat);
        }

        /// <summary>
        /// Writes Build.bat from its template and CustomBuild.bat into the same folder; the custom
        /// script only gets the extension file name.
        /// </summary>
        public void CreateBat(WinSdkInfo winSdkInfo, string batPath, string packageName,
            string assemblyFile)
        {
            string bat = Properties.Resources.Build_bat;
            bat = System.Text.RegularExpressions.Regex.Replace(
                bat, @"\$\(ExtensionFile\)", assemblyFile,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            bat = System.Text.RegularExpressions.Regex.Replace(
                bat, @"\$\(PackageName\)", packageName,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // MSBuildToolsPath comes from the newest ToolsVersions entry found by WinSdkInfo.
            bat = System.Text.RegularExpressions.Regex.Replace(
                bat, @"\$\(MSBuildToolsPath\)", winSdkInfo.MSBuildToolsPath,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            bat = System.Text.RegularExpressions.Regex.Replace(
                bat, @"\$\(MergeBCMNetInterop\)",
                _mergeinterop ? "/p:MergeBCMNetInterop='1'" : "",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            File.WriteAllText(batPath, bat);

            bat = Properties.Resources.CustomBuild_bat;
            bat = System.Text.RegularExpressions.Regex.Replace(
                bat, @"\$\(ExtensionFile\)", assemblyFile,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(batPath),
                "Custom" + Path.GetFileName(batPath)), bat);
        }

        public void CreateMSBuildProject(string projPath, WinSdkInfo winSdkInfo)
        {
            string proj = Properties.Resources.Bootstrapper_proj;
            // This version comes from the running tool's own assembly, not the extension, using
            // three fields.
            proj = System.Text.RegularExpressions.Regex.Replace(
                proj, @"\$\(BCMNetInteropVersion\)",
                Utils.GetFileVersion(Assembly.GetExecutingAssembly(), 3),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            proj = System.Text.RegularExpressions.Regex.Replace(
                proj, @"\$\(MSBuildToolsVersion\)", winSdkInfo.MSBuildVersion,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            proj = System.Text.RegularExpressions.Regex.Replace(
                proj, @"\$\(BootstrappersPath\)", winSdkInfo.BootstrappersPath,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            File.WriteAllText(projPath, proj);
        }

        /// <summary>
        /// Runs the build script in its own folder and copies its output to the console line by
        /// line. A nonzero exit code becomes an InvalidOperationException whose text is the system
        /// message for that code.
        /// </summary>
        public void BuildCab(string buildScriptPath)
        {
            System.Diagnostics.ProcessStartInfo processInfo =
                new System.Diagnostics.ProcessStartInfo();
            processInfo.FileName = buildScriptPath;
            processInfo.CreateNoWindow = true;
            processInfo.RedirectStandardOutput = true;
            processInfo.UseShellExecute = false;
            processInfo.WorkingDirectory = Path.GetDirectoryName(buildScriptPath);
            using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(processInfo))
            {
                p.OutputDataReceived += new System.Diagnostics.DataReceivedEventHandler(process_OutputDataReceived);
                p.BeginOutputReadLine();
                // WaitForExit must follow BeginOutputReadLine so redirected output is drained
                // while the script runs.
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    throw new InvalidOperationException(
                        Utils.GetErrorMessage(p.ExitCode));
                }
            }
        }
        void process_OutputDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
            Console.WriteLine(e.Data);
        }

        /// <summary>
        /// Options start with '-' or '/' and are case-insensitive; unknown options throw. Any
        /// non-option argument sets the assembly path, so the last one wins. Empty strings are
        /// skipped.
        /// </summary>
        void parseCommandLine(string[] args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            for (int i = 1; i < args.Length; ++i)
            {
                string arg = args[i];
                if (!String.IsNullOrEmpty(arg))
                {
                    Boolean isOption = ((@"-" == arg.Substring(0, 1)) ||
                                        (@"/" == arg.Substring(0, 1)));
                    if (isOption)
                    {
                        string option = arg.Substring(1);
                        if (option.Equals(@"deployperuser",
                            StringComparison.OrdinalIgnoreCase))
                        {
                            _deployPerUser = true;
                        }
                        else if (option.Equals(@"nobuild",
                            StringComparison.OrdinalIgnoreCase))
                        {
                            _nobuild = true;
                        }
                        else if (option.Equals(@"mergeinterop",
                            StringComparison.OrdinalIgnoreCase))
                        {
                            _mergeinterop = true;
                        }
                        else if ((@"?" == option) ||
                            option.Equals(@"help", StringComparison.OrdinalIgnoreCase))
                        {
                            // Help stops parsing, so later arguments, including unknown options,
                            // are not checked.
                            _showHelp = true;
                            break;
                        }
                        else
                        {
                            throw new ArgumentException(String.Format(
                                FenveTor.IxvoRa.Deployment.Properties.Resources.Argument_InvalidCommandLineArgument,
                                option));
                        }
                    }
                    else
                    {
                        _assemblyPath = arg;
                    }
                }
            }

            // With no assembly path, help is shown, e.g. when the tool runs with no arguments.
            if (String.IsNullOrEmpty(_assemblyPath))
            {
                _showHelp = true;
            }

            // This check runs even when help was requested, so "-deployperuser -mergeinterop"
            // throws before help is shown.
            if (_deployPerUser && _mergeinterop)
            {
                throw new ArgumentException(FenveTor.IxvoRa.Deployment.Properties.Resources.Argument_MergeInteropPerUser);
            }
        }
    }
}
