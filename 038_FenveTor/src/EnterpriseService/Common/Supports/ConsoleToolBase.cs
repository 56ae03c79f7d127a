/*
 * Runs an external console tool as a child process and returns its standard output. Execute logs
 * the command line through the caller's callback and starts the process with output redirected.
 * ToolOutputDataReceived then appends each output line to _toolOutput, a buffer that every call
 * replaces. On a timeout the process is killed and a TimeoutException is thrown; a nonzero exit
 * code throws InvalidOperationException with the captured output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace FenveTor.EnterpriseService.Common.Supports
{
    public class ConsoleToolBase
    {
        #region Properties
        //m_strInvalidOperation_ToolFailed
        public string m_strInvalidOperation_ToolFailed { get; set; }

        /// <summary>
        /// These message templates are public fields, so callers can change the wording. In the
        /// invoke template, {0} is the tool path and {1} the logged arguments.
        /// </summary>
        public string m_strLog_InvokeTool = "Invoke tool: \"{0}\" {1}";
        public string m_strLog_ToolProcessTimeout = "Tool processing has timed out";

        #endregion

        #region private member variables
        private StringBuilder _toolOutput;
        #endregion

        #region Constructors
        public ConsoleToolBase()
        {
            // The placeholders are {0} for the tool file name, {1} for the exit code and {2} for
            // the captured output.
            m_strInvalidOperation_ToolFailed = "The \"{0}\" tool failed (error code {1})\r\n{2}";
        }
        #endregion

        public string WorkingDirectory { get; set; }

        public virtual string Execute(string toolPath, string toolArgs, int secondsTimeout, Action<string> log, string ArgsToLog)
        {
            if (string.IsNullOrEmpty(toolPath))
            {
                throw new ArgumentNullException("toolPath");
            }

            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            // When ArgsToLog is given, it is logged in place of toolArgs, but the process still
            // receives toolArgs.
            string strLog = ArgsToLog;
            if (string.IsNullOrEmpty(strLog))
            {
                strLog = toolArgs;
            }

            log(string.Format(m_strLog_InvokeTool, toolPath, strLog));

            _toolOutput = new StringBuilder();
            ProcessStartInfo psi = new ProcessStartInfo()
            {
                FileName = toolPath,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                Arguments = toolArgs,
                StandardOutputEncoding = Encoding.Default
            };

            if (!string.IsNullOrEmpty(WorkingDirectory))
            {
                psi.WorkingDirectory = WorkingDirectory;
            }

            using (Process process = Process.Start(psi))
            {
                process.OutputDataReceived += ToolOutputDataReceived;

                process.BeginOutputReadLine();

                // A secondsTimeout of -1 waits without limit. Any other value is turned into
                // milliseconds, e.g. 30 becomes 30000.
                if (secondsTimeout != -1 && !process.WaitForExit(secondsTimeout * 1000))
                {
                    process.CancelOutputRead();

                    #region Cancel the tool process when it has timed out
                    log(string.Format(m_strLog_ToolProcessTimeout, _toolOutput));
                    int processId = process.Id;
                    process.Kill();
                    try
                    {
                        // check if process is terminated completely
                        while (true)
                        {
                            if (Process.GetProcessById(processId) == null)
                            {
                                break;
                            }
                            Thread.Sleep(1000);
                        }
                    }
                    catch
                    {
                    }
                    #endregion

                    throw new TimeoutException();
                }

                // The parameterless WaitForExit also waits until the asynchronous output reads
                // reach end of stream, so _toolOutput is complete before it is used.
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(string.Format(m_strInvalidOperation_ToolFailed, Path.GetFileName(toolPath), process.ExitCode, _toolOutput));
                }
                return _toolOutput.ToString();
            }
        }

        private void ToolOutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // At end of stream e.Data is null and AppendLine then adds only a line break, so the
            // returned text ends with one extra empty line.
            _toolOutput.AppendLine(e.Data);
        }
    }
}
