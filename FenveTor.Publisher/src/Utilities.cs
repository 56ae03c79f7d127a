using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace FenveTor.Publisher
{
    /// <summary>
    /// Directory helpers of the publisher.
    /// </summary>
    public static class DirectoryEx
    {
        /// <summary>
        /// Makes sure the directory exists and is empty (its files and sub-folders are deleted).
        /// </summary>
        public static void CreateEmptyDirectory(this string path)
        {
            if (Directory.Exists(path))
            {
                foreach (var file in Directory.GetFiles(path))
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                foreach (var dir in Directory.GetDirectories(path))
                    Directory.Delete(dir, true);
            }
            else
            {
                Directory.CreateDirectory(path);
            }
        }
    }

    /// <summary>
    /// Repository path helpers: the publisher keeps vault paths relative ("Folder\Doc.dwg").
    /// </summary>
    public static class PublishPath
    {
        private static readonly char[] InvalidFileNameChars = Path.GetInvalidFileNameChars().Union(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray();

        /// <summary>
        /// Replaces the characters a file name cannot hold with '_'.
        /// </summary>
        public static string GetSafeFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return fileName;
            var sb = new StringBuilder(fileName.Length);
            foreach (char c in fileName)
                sb.Append(InvalidFileNameChars.Contains(c) ? '_' : c);
            return sb.ToString();
        }

        /// <summary>
        /// Makes each segment of a '\' separated path a safe file name.
        /// </summary>
        public static string GetSafePath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;
            return string.Join("\\", path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries).Select(GetSafeFileName));
        }

        /// <summary>
        /// Returns the path without leading separators, with '\' separators.
        /// </summary>
        public static string ToRelativePath(string path)
        {
            return ToRelativePath(path, null);
        }

        /// <summary>
        /// Returns the path relative to <paramref name="rootPath"/> (when it starts with it),
        /// without leading separators, with '\' separators.
        /// </summary>
        public static string ToRelativePath(string path, string rootPath)
        {
            if (string.IsNullOrEmpty(path))
                return string.Empty;
            string result = path.Replace('/', '\\').TrimStart('\\');
            if (!string.IsNullOrEmpty(rootPath))
            {
                string root = rootPath.Replace('/', '\\').Trim('\\');
                if (root.Length > 0 && result.StartsWith(root, StringComparison.OrdinalIgnoreCase) &&
                    (result.Length == root.Length || result[root.Length] == '\\'))
                {
                    result = result.Substring(root.Length).TrimStart('\\');
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Runs an external command-line tool of the publisher and waits for it.
    /// </summary>
    public class ConsoleTool
    {
        /// <summary>
        /// Starts the tool, writes its output lines to <paramref name="log"/> and waits up to
        /// <paramref name="timeoutSeconds"/> (killing it then). A non-zero exit code throws.
        /// </summary>
        /// <returns>The tool's standard output.</returns>
        protected string Execute(string toolFilePath, string arguments, int timeoutSeconds, Action<string> log, string workingDirectory)
        {
            var output = new StringBuilder();
            var info = new ProcessStartInfo(toolFilePath, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = string.IsNullOrEmpty(workingDirectory) ? Path.GetDirectoryName(Path.GetFullPath(toolFilePath)) : workingDirectory
            };

            using (var process = new Process { StartInfo = info })
            {
                DataReceivedEventHandler onData = (s, e) =>
                {
                    if (e.Data == null)
                        return;
                    lock (output)
                        output.AppendLine(e.Data);
                    log?.Invoke(e.Data);
                };
                process.OutputDataReceived += onData;
                process.ErrorDataReceived += onData;
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();

                if (!process.WaitForExit(timeoutSeconds > 0 ? timeoutSeconds * 1000 : -1))
                {
                    try { process.Kill(); } catch (InvalidOperationException) { }
                    throw new TimeoutException(string.Format("'{0}' did not finish in {1} seconds.", Path.GetFileName(toolFilePath), timeoutSeconds));
                }
                process.WaitForExit();

                if (process.ExitCode != 0)
                    throw new InvalidOperationException(string.Format("'{0}' ended with exit code {1}.", Path.GetFileName(toolFilePath), process.ExitCode));
            }
            return output.ToString();
        }
    }

    /// <summary>
    /// Server-wide settings of the publisher, kept with AppConfigManager.
    /// </summary>
    public class GeneralPublisherSettings
    {
        /// <summary>
        /// Lets documents whose parent folder is missing be published at the root.
        /// </summary>
        public bool EnableNullParentFolders { get; set; }
    }
}
