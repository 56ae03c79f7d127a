/*
 * Starts external helper executables to make a thumbnail or a content index for a file. Each
 * helper is launched without a shell or window, with the executing assembly's folder as working
 * directory. If it does not exit within the timeout, it is killed. Exception messages go into the
 * caller's StringBuilder instead of being thrown. Success means the output file exists afterwards,
 * not the helper's exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Reflection;
using FenveTor.SyncUtilLib.IndexingSupports;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Supports
{
    public class UpdateTaskFacade : MarshalByRefObject
    {
        /// <summary>
        /// Executable names used as the process FileName; GenerateContentIndex switches to the
        /// 32-bit one when the registered filter for the file extension is 32-bit.
        /// </summary>
        public const string EXTERNAL_APP_NAME = "BCSyncUtil";
        public const string EXTERNAL_APP86_NAME = "BCSyncUtil32";
        public const string EXTERNAL_APP86_THGEN = "BCThumbnailGen";

        /// <summary>
        /// If inputFile does not exist, no process is started and the result is whatever
        /// File.Exists(outputFile) says. The result also ignores a timeout kill, depending only on
        /// the output file.
        /// </summary>
        public static bool GenerateThumbnail(string inputFile, string outputFile, int width, int height, TimeSpan timeOut, StringBuilder errorMessage)
        {
            try
            {
                // For example, width 200 and height 150 produce /Width:"200" /Height:"150", each
                // value quoted and followed by a space.
                var arguments = string.Format("/THGen /InFile:\"{0}\" /OutFile:\"{1}\" /Width:\"{2}\" /Height:\"{3}\" ", inputFile, outputFile, width, height);

                if (File.Exists(inputFile))
                {
                    Process externalAppProcess = new Process();
                    externalAppProcess.StartInfo.UseShellExecute = false;
                    externalAppProcess.StartInfo.RedirectStandardOutput = false;
                    externalAppProcess.StartInfo.CreateNoWindow = true;
                    externalAppProcess.StartInfo.FileName = EXTERNAL_APP86_THGEN;
                    externalAppProcess.StartInfo.Arguments = arguments;
                    externalAppProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    externalAppProcess.Start();
                    // Convert.ToInt32 rounds the milliseconds and throws OverflowException above
                    // int.MaxValue (about 24.8 days), which lands in the catch below. A zero
                    // timeout kills the helper unless it has already exited.
                    if (!externalAppProcess.WaitForExit(Convert.ToInt32(timeOut.TotalMilliseconds)))
                    {
                        externalAppProcess.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception the output file is removed, so the method then returns false; a
                // failed delete is ignored.
                errorMessage.Append(ex.Message);
                try
                {
                    if (File.Exists(outputFile))
                    {
                        File.Delete(outputFile);
                    }
                }
                catch (Exception)
                {
                }
            }
            return File.Exists(outputFile);
        }

        /// <summary>
        /// Unlike GenerateThumbnail, this does not check that inputFile exists. It returns false on
        /// a timeout or an exception, otherwise whether outputFile exists.
        /// </summary>
        public static bool GenerateContentIndex(string inputFile, string outputFile, TimeSpan timeOut, StringBuilder errorMessage)
        {
            try
            {
                // If the lookup returns null, reading Is32bit throws, and the catch below turns
                // that into false.
                PersistantHandler filterInfo = PersistantHandler.GetRegisteredFilterInfo(Path.GetExtension(inputFile));
                var appToLaunch = EXTERNAL_APP_NAME;
                if (filterInfo.Is32bit)
                    appToLaunch = EXTERNAL_APP86_NAME;

                var arguments = string.Format("/CIdx /InFile:\"{0}\" /OutFile:\"{1}\" ", inputFile, outputFile);

                // This line is appended even when indexing succeeds, so errorMessage is never
                // empty after this point.
                errorMessage.AppendLine("Application is going to use - " + appToLaunch + " process for IFilter Loading inside.");
                Process externalAppProcess = new Process();
                externalAppProcess.StartInfo.UseShellExecute = false;
                externalAppProcess.StartInfo.RedirectStandardOutput = true;
                externalAppProcess.StartInfo.RedirectStandardError = true;
                externalAppProcess.StartInfo.CreateNoWindow = true;
                externalAppProcess.StartInfo.FileName = appToLaunch;
                externalAppProcess.StartInfo.Arguments = arguments;
                externalAppProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                externalAppProcess.Start();
                // No OutputDataReceived or ErrorDataReceived handler is attached here, so the
                // lines read are discarded.
                externalAppProcess.BeginOutputReadLine();
                externalAppProcess.BeginErrorReadLine();
                // Output is redirected and drained in the background so the helper does not block
                // on a full pipe.
                if (!externalAppProcess.WaitForExit(Convert.ToInt32(timeOut.TotalMilliseconds)))
                {
                    // After a kill the output file is not checked or deleted; the result is false
                    // whatever was written.
                    externalAppProcess.Kill();
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorMessage.Append(ex.Message);
                return false;
            }
            return File.Exists(outputFile);
        }
    }
}
