using System;
using System.IO;
using System.Reflection;

using FenveTor.EnterpriseService.Common.Supports;

namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing
{
    /// <summary>
    /// Thumbnail tool for creation of thumbnail in DMS setting
    /// </summary>
    internal sealed class ThumbnailTool : FenveTor.Publisher.ConsoleTool
    {
        /// <summary>
        /// Full path of the thumbnail generator executable.
        /// </summary>
        private static readonly string ToolFilePath;

        /// <summary>
        /// Init static fields.
        /// </summary>
        static ThumbnailTool()
        {
            string fileLocationByConfig = Nebula.Custom.ThumbnailToolPath;
            // The configured path is used only if it names an existing file; otherwise the default
            // beside this assembly is taken without checking that it exists.
            if (!string.IsNullOrWhiteSpace(fileLocationByConfig) && File.Exists(fileLocationByConfig))
            {
                ToolFilePath = fileLocationByConfig;
                return;
            }
            
            // Resolved once per process, so a settings change needs a restart.
            string currentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            ToolFilePath = Path.Combine(currentDirectory, "BCThumbnailGen.exe");
        }

        /// <summary>
        /// Create thumbnail
        /// </summary>
        /// <param name="inputFilePath">Source file path.</param>
        /// <param name="outputFilePath">Target file path.</param>
        /// <param name="width">Maximum thumbnail width in pixels.</param>
        /// <param name="height">Maximum thumbnail height in pixels.</param>
        /// <param name="log">Logging method.</param>
        public void CreateThumbnail(string inputFilePath, string outputFilePath, int width, int height, Action<string> log)
        {
            // Paths and sizes are each wrapped in quotes so paths with spaces stay one argument; a
            // path that itself contains a quote would break this quoting.
            string arguments =
                        string.Format(
                            "/THGen /InFile:\"{0}\" /OutFile:\"{1}\" /Width:\"{2}\" /Height:\"{3}\" ",
                            inputFilePath,
                            outputFilePath,
                            width,
                            height);
            
            // The 60 and the trailing null are passed to the base ConsoleTool.Execute, whose
            // meaning for them is defined there; each call starts the generator as a new external
            // process.
            Execute(
                ToolFilePath,
                arguments,
                60,
                log,
                null);
        }
    }
}
