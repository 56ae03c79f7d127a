/*
 * Compiles a small COM-visible add-in from source into a fresh temp folder, against the AMOm
 * interop assembly. It fakes the registry values the deployment tool looks up, then runs
 * FenveTor.IxvoRa.Deployment.exe under mono. The checks cover the exit code and the files
 * generated under Package/Support. Registry values are plain files under dir/reg, found by Mono
 * through MONO_REGISTRY_PATH, so each test sees only what it wrote itself.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;
using Xunit;

namespace Enterprise.Tests.Deployment
{
    public class DeploymentToolTests
    {
        /// <summary>
        /// The add-in sets title, company, an empty description, an assembly GUID and a file
        /// version. Its one class carries a class GUID and a ProgId and implements
        /// IAMRegisterExtension. The tests look for the title, the ProgId and that GUID in the
        /// generated files.
        /// </summary>
        const string AddIn = @"using System.Reflection; using System.Runtime.InteropServices; using FenveTor.IxvoRa.Interop.AMOm;
[assembly: AssemblyTitle(""Sample Extension"")] [assembly: AssemblyCompany(""Sample"")] [assembly: AssemblyDescription("""")]
[assembly: Guid(""0b7c1a52-5a3c-4a57-9c61-6f1d2f3e4a11"")] [assembly: AssemblyFileVersion(""1.2.3.4"")]
[ComVisible(true), Guid(""6b2f3c1e-2f57-4d7a-8a43-0c1d5e6f7a82""), ProgId(""Sample.Extension"")]
public class SampleExtension : IAMRegisterExtension { public void RegisterExtension(AMSection s, AMComRef c) { } }";

        /// <summary>
        /// The tool executable and the interop assembly are both taken from the test's own output
        /// folder.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        // Runs the tool as its own program in dir, with Mono's registry kept in dir/reg.
        static int Run(string dir, string args, out string output)
        {
            // The tool path is quoted so a folder with spaces stays one argument; args is passed
            // through unchanged.
            var psi = new ProcessStartInfo("mono", $"\"{Path.Combine(Bin, "FenveTor.IxvoRa.Deployment.exe")}\" {args}")
            { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = dir };
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "reg");
            using (var p = Process.Start(psi))
            {
                // All output is read before WaitForExit, so a child that fills the redirected pipe
                // cannot block both processes.
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        /// <summary>
        /// Writes one string value under LocalMachine in the folder-per-key layout of Mono's file
        /// registry. The slashes in key become nested folders, and each call replaces that key's
        /// values.xml, so a key holds one value.
        /// </summary>
        static void RegistryValue(string dir, string key, string name, string value)
        {
            var path = Path.Combine(dir, "reg", "LocalMachine", key);
            Directory.CreateDirectory(path);
            File.WriteAllText(Path.Combine(path, "values.xml"),
                $"<values>\n<value name=\"{name}\"\ntype=\"string\">{value}</value>\n</values>");
        }

        [Fact]
        public void GeneratesThePackageSourcesOfAComVisibleAddIn()
        {
            // A new GUID-named folder keeps runs from sharing files or registry values.
            var dir = Path.Combine(Path.GetTempPath(), "deploy-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var options = new CompilerParameters(new[] { Path.Combine(Bin, "FenveTor.IxvoRa.Interop.AMOm.dll") },
                Path.Combine(dir, "Sample.dll"));
            // HasErrors false means the source compiled and Sample.dll now exists in dir.
            Assert.False(new CSharpCodeProvider().CompileAssemblyFromSource(options, AddIn).Errors.HasErrors);
            RegistryValue(dir, "software/microsoft/msbuild/toolsversions/4.0", "MSBuildToolsPath", dir);
            RegistryValue(dir, "software/microsoft/genericbootstrapper/4.0", "Path", dir);

            Assert.Equal(0, Run(dir, "Sample.dll /nobuild", out _));

            var support = Path.Combine(dir, "Package", "Support");
            // The second argument names the missing file in the failure message.
            foreach (var file in new[] { "Config.wxi", "Product.wxs", "Sample.wxi", "Sample.INF", "Build.bat", "Sign.bat", "Bootstrapper.proj", "Product.ico" })
                Assert.True(File.Exists(Path.Combine(support, file)), file);
            Assert.Contains("Sample.Extension", File.ReadAllText(Path.Combine(support, "SampleExtension.wxi")));
            // The class GUID is expected upper-cased in the clsid reference of the generated page.
            Assert.Contains("clsid:6B2F3C1E-2F57-4D7A-8A43-0C1D5E6F7A82", File.ReadAllText(Path.Combine(support, "Sample.htm")));
            Assert.Contains("Sample Extension", File.ReadAllText(Path.Combine(support, "Config.wxi")));
            Directory.Delete(dir, true);
        }

        // An add-in built without a description gets the fallback comment; of the tools versions
        // 4.0 and 14.0 the newer one is taken.
        [Fact]
        public void AddInWithoutDescription_UsesTheFallbackCommentAndTheNewestTools()
        {
            var dir = Path.Combine(Path.GetTempPath(), "deploy-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var options = new CompilerParameters(new[] { Path.Combine(Bin, "FenveTor.IxvoRa.Interop.AMOm.dll") },
                Path.Combine(dir, "Sample.dll"));
            // Dropping the attribute leaves the assembly with no description at all.
            Assert.False(new CSharpCodeProvider().CompileAssemblyFromSource(options,
                AddIn.Replace(@"[assembly: AssemblyDescription("""")]", "")).Errors.HasErrors);
            RegistryValue(dir, "software/microsoft/msbuild/toolsversions/4.0", "MSBuildToolsPath", dir);
            // With both 4.0 and 14.0 present, a plain string maximum would pick "4.0". Expecting
            // 14.0 therefore shows that the tool compares the versions as numbers.
            RegistryValue(dir, "software/microsoft/msbuild/toolsversions/14.0", "MSBuildToolsPath", dir);
            RegistryValue(dir, "software/microsoft/genericbootstrapper/4.0", "Path", dir);

            Assert.Equal(0, Run(dir, "Sample.dll /nobuild", out _));

            var support = Path.Combine(dir, "Package", "Support");
            Assert.Contains("ProductComments = \"Meridian Extension\"", File.ReadAllText(Path.Combine(support, "Config.wxi")));
            Assert.Contains("ToolsVersion=\"14.0\"", File.ReadAllText(Path.Combine(support, "Bootstrapper.proj")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void HelpAndArgumentErrorsExitWith13()
        {
            // The temp folder serves as working directory. Each run checks only the exit code 13
            // and text in the printed output.
            var dir = Path.GetTempPath();
            Assert.Equal(13, Run(dir, "/?", out var output));
            Assert.Contains("/deployperuser", output);
            // The two switches together are refused as a pair, whatever the add-in file.
            Assert.Equal(13, Run(dir, "Sample.dll /deployperuser /mergeinterop", out output));
            Assert.Contains("/mergeinterop cannot be used together with /deployperuser", output);
            // An unknown switch is refused, and its name appears in the output.
            Assert.Equal(13, Run(dir, "Sample.dll /bogus", out output));
            Assert.Contains("bogus", output);
        }
    }
}
