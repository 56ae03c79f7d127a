/*
 * Turns a command-line string into a list of validated switch and argument pairs. Interpret splits
 * the text with StringTokenizer, matches each token case-insensitively against the CmdLineSwitchs
 * names, and when the next token is ":" takes the token after it as the argument, with quotes
 * stripped. Tokens that match no switch name are skipped without error. Each option is validated
 * as soon as it is built, so the first bad option throws InvalidDataException and no list is
 * returned. GetCmdLineSuggestions only returns fixed help text.
 */
using System;
using System.Collections.Generic;
using FenveTor.Afx.Extensions.Tokenizer;
using System.Text;
using System.Security;
using System.Security.Principal;
using System.IO;
using System.Linq;

namespace FenveTor.EnterpriseService.Common.Supports.CommandLineSupports
{
    public class CmdLineInterpreter
    {
        public static String GetCmdLineSuggestions()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("=================================================================");
            sb.AppendLine("Help");
            sb.AppendLine("=================================================================");
            sb.AppendLine();
            sb.AppendLine(" To execute a request ID put the GUID in semi-colon seperated format. ");
            sb.AppendLine(">    /Exec:\"AAA095454534353FDSDA;BBCA095454534353FDSDA\" ");
            sb.AppendLine(" To execute a scheduled item. ");
            sb.AppendLine(">    /Schd:\"SCHEDULE_GUID\" ");
            sb.AppendLine(" To execute Thumbnail generation. ");
            sb.AppendLine(">    /THGen: /InFile:\"C:\\temp\\input.txt\" /OutFile:\"C:\\temp\\input.txt\" /Width:\"400\" /Height:\"400\" ");
            sb.AppendLine(" To execute Full Text Index generation. ");
            sb.AppendLine(">    /CIdx: /InFile:\"C:\\temp\\input.txt\" /OutFile:\"C:\\temp\\input.txt\"  ");
            return sb.ToString() ;
        }

        public static List<CommandLineOptions> Interpret(string commandLine)
        {
            var tokens = StringTokenizer.ExtractAll(commandLine, false);
            var result = new List<CommandLineOptions>();
            // Matching uses the enum's member names, so a token is a switch only if its text
            // equals one of them, ignoring case.
            var switchNames = Enum.GetNames(typeof(CmdLineSwitchs));

            // Null, empty or all-blank input fails here, before any switch is looked at.
            if (tokens == null || tokens.Count <= 0)
                throw new InvalidDataException(string.Format("Command line argument is invalid. {0}", commandLine));

            for (var i = 0; i < tokens.Count; i++)
            {
                Token t = tokens[i];
                var switchName = switchNames.FirstOrDefault(vt => vt.Equals(t.Value, StringComparison.OrdinalIgnoreCase));
                if (switchName != null)
                {
                    var opt = new CommandLineOptions() { Switch = (CmdLineSwitchs)Enum.Parse(typeof(CmdLineSwitchs), switchName, true) };

                    // An argument is read only when the very next token is exactly ":". Otherwise
                    // Argument stays null and Validate decides whether that is allowed.
                    if (i + 1 < tokens.Count)
                    {
                        t = tokens[i + 1];
                        if (t.Value.Equals(":"))
                        {
                            // A ":" as the last token is an error rather than an empty argument.
                            if (i + 2 >= tokens.Count)
                                throw new InvalidDataException(string.Format("Command switch {0} expects parameters which were not supplied.", switchName));

                            t = tokens[i + 2];
                            if (t.Kind != TokenKind.ExtractedString)
                                throw new InvalidDataException(string.Format("Command switch {0} expects parameters which were not supplied.", switchName));

                            // Every double quote is removed, so a token "400" with quotes becomes
                            // 400.
                            opt.Argument = t.Value.Replace("\"", string.Empty);

                            // Skips the colon and the argument; the loop's own i++ then moves past
                            // them.
                            i += 2;
                        }
                    }

                    opt.Validate();
                    result.Add(opt);
                }
            }

            // result is never null here; this fails when no token named a known switch.
            if (result == null || result.Count <= 0)
                throw new InvalidDataException(string.Format("Command line argument is invalid. {0}", commandLine));

            return result;
        }
    }

    /// <summary>
    /// Instance of represents Command line switch and optionally the parameter value.
    /// </summary>
    public class CommandLineOptions
    {
        public CmdLineSwitchs Switch { get; set; }
        public string Argument { get; set; }

        /// <summary>
        /// Validates the option instance.
        /// </summary>
        public void Validate()
        {
            // Both checks are closures over this instance, so they read Argument as it is when
            // Validate runs.
            Action checkRequiredArgs = () =>
                {
                    if(string.IsNullOrEmpty(Argument))
                        throw new InvalidDataException(string.Format("Command line option '{0}' has required parameters that are not supplied.", Switch.ToString()));
                };

            Action checkRequiredNumericArgs = () =>
                {
                    if (string.IsNullOrEmpty(Argument))
                        throw new InvalidDataException(string.Format("Command line option '{0}' has required parameters that are not supplied.", Switch.ToString()));

                    int i = 0;
                    // TryParse rejects text such as "40px" and values outside Int32, such as
                    // "3000000000", so both throw.
                    if(!Int32.TryParse(Argument, out i))
                        throw new InvalidDataException(string.Format("Command line option '{0}' has required numeric parameters that are not in correct format.", Switch.ToString()));
                };

            switch (this.Switch)
            {
                case CmdLineSwitchs.Exec:
                    checkRequiredArgs();
                    break;
                case CmdLineSwitchs.InFile:
                    checkRequiredArgs();
                    break;
                case CmdLineSwitchs.OutFile:
                    checkRequiredArgs();
                    break;
                case CmdLineSwitchs.Width:
                    checkRequiredNumericArgs();
                    break;
                case CmdLineSwitchs.Height:
                    checkRequiredNumericArgs();
                    break;
                // Any other switch passes whether or not it has an argument.
                default:
                    break;
            }
        }
    }
}
