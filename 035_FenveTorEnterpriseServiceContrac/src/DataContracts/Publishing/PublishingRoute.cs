using System;
using System.Text.RegularExpressions;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    ///     This is a read-only class created to:
    ///     - Store information regarding publishing routes and its users friendly representation;
    ///     - Ensure the information is valid;
    ///     - To query information regarding it (for filters and such).
    /// </summary>
    /// <example>
    ///     Job Name:    1{JOB Name}2
    ///     Source:      1 (Publishing start here)
    ///     Target:      2 (Publishing stops here remaining elements will not be created)
    ///     User Friendly Representation:      #1 JOB Name #2
    /// </example>
    public sealed class PublishingRoute
    {
        /// <summary>
        /// A parameterless constructor leaves every member null.
        /// </summary>
        public PublishingRoute()
        {
        }

        /// <summary>
        ///     Build publishing route given it ids and other information
        /// </summary>
        /// <param name="jobId"></param>
        /// <param name="jobDisplayName"> null for no special display name</param>
        /// <param name="sourceId"> Source Publishing Node (null for create this element) </param>
        /// <param name="targetId"> Target Publishing Node (null for create this element) </param>
        public PublishingRoute(string jobId, string jobDisplayName = null, uint? sourceId = null, uint? targetId = null)
        {
            JobId = jobId;
            // An empty or null display name falls back to the job id, so DisplayName always has
            // text when JobId does.
            JobDisplayName = string.IsNullOrEmpty(jobDisplayName) ? jobId : jobDisplayName;
            SourceId = sourceId;
            TargetId = targetId;
        }

        /// <summary>
        ///     Return the represented publishing route
        /// </summary>
        public string Name
        {
            get
            {
                // This is an invalid setup case
                if (string.IsNullOrEmpty(JobId) && string.IsNullOrEmpty(JobDisplayName))
                {
                    return string.Empty;
                }

                // Name always uses JobId, never the display name, so it can be parsed back by
                // TryParse.
                string jobName = JobId;

                if (TargetId.HasValue)
                {
                    if (SourceId.HasValue)
                    {
                        // Ids are zero-based but written one-based, e.g. source 0, target 1 and
                        // job "A" give "1{A}2"; doubled braces are literal braces.
                        const string ROUTE_NAME_FORMAT = "{1}{{{0}}}{2}";
                        return string.Format(ROUTE_NAME_FORMAT, jobName, SourceId.Value + 1, TargetId.Value + 1);
                    }
                    // Always true here, since the branch above returned when SourceId had a value.
                    if (!SourceId.HasValue)
                    {
                        // Only a target gives "A}2" for job "A" and target 1.
                        const string ROUTE_NAME_FORMAT = "{0}}}{1}";
                        return string.Format(ROUTE_NAME_FORMAT, jobName, TargetId.Value + 1);
                    }
                }

                if (!TargetId.HasValue)
                {
                    if (SourceId.HasValue)
                    {
                        // Only a source gives "1{A" for job "A" and source 0.
                        const string ROUTE_NAME_FORMAT = "{1}{{{0}";
                        return string.Format(ROUTE_NAME_FORMAT, jobName, SourceId.Value + 1);
                    }
                }

                // With neither id set, the route name is the bare job id.
                return jobName;
            }
        }

        /// <summary>
        ///     Return the publishing route user friendly display text
        /// </summary>
        public string DisplayName
        {
            get
            {
                // This is an invalid setup case
                if (string.IsNullOrEmpty(JobId) && string.IsNullOrEmpty(JobDisplayName))
                {
                    return string.Empty;
                }

                // Uses the display name when present, otherwise the job id.
                string jobName = !string.IsNullOrEmpty(JobDisplayName) ? JobDisplayName : JobId;

                if (TargetId.HasValue)
                {
                    if (SourceId.HasValue)
                    {
                        // Source 0, target 1 and display name "JOB Name" give "#1 JOB Name #2".
                        const string ROUTE_DISPLAY_NAME_FORMAT = "#{1} {0} #{2}";
                        return string.Format(ROUTE_DISPLAY_NAME_FORMAT, jobName, SourceId.Value + 1, TargetId.Value + 1);
                    }
                    if (!SourceId.HasValue)
                    {
                        const string ROUTE_DISPLAY_NAME_FORMAT = "{0} #{1}";
                        return string.Format(ROUTE_DISPLAY_NAME_FORMAT, jobName, TargetId.Value + 1);
                    }
                }

                if (!TargetId.HasValue)
                {
                    if (SourceId.HasValue)
                    {
                        const string ROUTE_DISPLAY_NAME_FORMAT = "#{1} {0}";
                        return string.Format(ROUTE_DISPLAY_NAME_FORMAT, jobName, SourceId.Value + 1);
                    }
                }

                return jobName;
            }
        }

        #region Simple Properties

        public string JobId { get; set; }
        public string JobDisplayName { get; set; }
        public uint? TargetId { get; set; }
        public uint? SourceId { get; set; }

        #endregion

        #region Functions

        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// Throws ArgumentNullException for null or empty input and FormatException for text
        /// TryParse rejects.
        /// </summary>
        public static PublishingRoute Parse(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                throw new ArgumentNullException("s");
            }

            PublishingRoute pubRoute;
            if (!TryParse(s, out pubRoute))
            {
                throw new FormatException(string.Format("Publishing destination \"{0}\" format is invalid.", s));
            }

            return pubRoute;
        }

        public static bool TryParse(string s, out PublishingRoute result)
        {
            result = null;

            if (string.IsNullOrEmpty(s))
            {
                return false;
            }

            // Optional leading digits followed by "{", a job name with no braces, then optional
            // "}" and digits; "3{A}5" matches, and "A{" does not.
            Regex regex =
                new Regex("^((?<sourceId>\\d+)\\{)?(?<jobName>[^\\{\\}]+)(\\}(?<targetId>\\d+))?$");

            Match match = regex.Match(s);
            if (!match.Success)
            {
                return false;
            }

            string sourceString = match.Groups["sourceId"].Value;
            string jobString = match.Groups["jobName"].Value;
            string targetString = match.Groups["targetId"].Value;

            // Built from the job id alone, so JobDisplayName becomes the same text as the job id.
            result = new PublishingRoute(jobString);

            uint tryParseResult;
            // Undoes the one-based form: "3{A" stores source 2. A written 0 becomes uint.MaxValue
            // after the subtraction, and digits too large for uint leave the id null.
            result.SourceId = uint.TryParse(sourceString, out tryParseResult) ? tryParseResult - 1 : (uint?) null;
            result.TargetId = uint.TryParse(targetString, out tryParseResult) ? tryParseResult - 1 : (uint?) null;

            return true;
        }

        #endregion
    }
}
