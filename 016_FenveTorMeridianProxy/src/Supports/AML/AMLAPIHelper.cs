/*
 * AMLHelper is a public facade whose methods only forward to two internal classes and add no
 * logic. AMLObjectContextPath classifies document lock IDs by fixed prefixes and extracts an ID
 * segment from briefcase and GCF lock IDs. AMLProperties does three jobs: it looks up flags in a
 * fixed, read-only table of property descriptors, joins a property set and a property name into
 * one name with either a dot or a colon, and resolves a dotted name to a property definition
 * through the repository's environment. No mutable state is shared, so calls may be made in any
 * order.
 */
using System;
using System.Collections.Generic;
using AmisLib;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.MeridianProxy.Supports.AML
{
    /// <summary>
    /// Meridian AML API helper.
    /// </summary>
    public static partial class AMLHelper
    {
        /// <summary>
        /// Retrieves AML Property flags for specified property.
        /// </summary>
        public static AMPropertyFlags GetPropertyFlags(string propSetName, string propName)
        {
            return AMLProperties.GetPropertyFlags( propSetName, propName );
        }

        /// <summary>
        /// Returns a full name of the specifies property.
        /// </summary>
        /// <remarks>Full name corresponds to property set name / property name pair.</remarks>
        /// <param name="propSetName">Property set name.</param>
        /// <param name="propName">Property name</param>
        /// <returns>Property full name.</returns>
        public static string FullPropertyName(string propSetName, string propName)
        {
            return AMLProperties.FullPropertyName( propSetName, propName );
        }

        /// <summary>
        /// Returns a full namespace-based name of the specifies property.
        /// </summary>
        /// <remarks>Full name corresponds to property set name / property name pair.</remarks>
        /// <param name="propSetName">Property set name.</param>
        /// <param name="propName">Property name</param>
        /// <returns>Property full name.</returns>
        public static string FullPropertyNameNS(string propSetName, string propName)
        {
            return AMLProperties.FullPropertyNameNS( propSetName, propName );
        }

        /// <summary>
        /// Forwards to AMLProperties, so a null repository throws ArgumentNullException, and an
        /// empty name or an unknown property set gives null.
        /// </summary>
        public static BCPropertyDef GetPropertyDefByFullName(BCRepository repository, string fullPropName)
        {
            return AMLProperties.GetPropertyDefByFullName( repository, fullPropName );
        }

        /// <summary>
        /// Returns the briefcase segment of a "$BRC" lock ID, or an empty string when the ID has no
        /// such segment.
        /// </summary>
        public static string ParseBrcLockID(string docBrcLockID)
        {
            return AMLObjectContextPath.ParseBrcLockID( docBrcLockID );
        }

        /// <summary>
        /// Returns the segment after the "$GCF" prefix and before the next colon, or an empty
        /// string.
        /// </summary>
        public static string ParseGFCLockID(string docBrcLockID)
        {
            return AMLObjectContextPath.ParseGFCLockID( docBrcLockID );
        }

        /// <summary>
        /// All of these lock-ID tests require a non-null lockID, because they call instance methods
        /// on it; only the rendition test matches by prefix, while the others need the whole ID to
        /// equal the prefix.
        /// </summary>
        public static bool IsBrcLockID(string lockID)
        {
            return AMLObjectContextPath.IsBrcLockID( lockID );
        }

        public static bool IsGCFLockID(string lockID)
        {
            return AMLObjectContextPath.IsGCFLockID( lockID );
        }

        public static bool IsProjCopyLockID(string lockID)
        {
            return AMLObjectContextPath.IsProjCopyLockID( lockID );
        }

        public static bool IsRendPendingLockID(string lockID)
        {
            return AMLObjectContextPath.IsRendPendingLockID( lockID );
        }

        public static bool IsMasterRepositoryLockID(string lockID)
        {
            return AMLObjectContextPath.IsMasterRepositoryLockID( lockID );
        }
    }

    /// <summary>
    /// Recognises lock IDs by their leading token, ignoring case, and pulls out the segment that
    /// follows it.
    /// </summary>
    internal static class AMLObjectContextPath
    {
        const string AMLOCK_BRC_PRFX = "$BRC"; // Document is checked out in briefcase
        const string AMLOCK_GCF_PRFX = "$GCF"; // Document is checked out locally because it has been checked out in the WAO Client
        const string AMLOCK_PRJ_PRFX = "$PRJ"; // Project copy
        const string AMLOCK_RND_PRFX = "$RND"; // Rendition pending
        const string AMLOCK_MMR_PRFX = "$Master"; // Master

        /// <summary>
        /// Matches only the bare prefix: "$brc" is true, but "$BRC:X\Y" is false, because Equals
        /// compares the whole string.
        /// </summary>
        internal static bool IsBrcLockID(string lockID)
        {
            return (lockID.Equals(AMLOCK_BRC_PRFX, StringComparison.OrdinalIgnoreCase));
        }

        internal static string ParseBrcLockID(string docBrcLockID)
        {
            // An empty string is the result for every input that does not match the expected
            // shape.
            string briefcaseID = string.Empty;
            // Only an ID longer than the prefix is parsed, because the Substring
            // below always skips one separator character after it.
            if (docBrcLockID.Length > AMLOCK_BRC_PRFX.Length && docBrcLockID.StartsWith(AMLOCK_BRC_PRFX, StringComparison.OrdinalIgnoreCase))
            {
                // skip $BRC: prefix
                string value = docBrcLockID.Substring(AMLOCK_BRC_PRFX.Length + 1);
                // The value is empty when the ID is the prefix plus exactly one character, as in
                // "$BRC:", and that case returns "".
                if (!string.IsNullOrEmpty(value))
                {
                    // The briefcase ID is the second backslash-separated segment, so the first
                    // segment is skipped. For "$BRC:A\B\C", value is "A\B\C", the first backslash
                    // sits at index 1, and remPath becomes "B\C".
                    int ndx = value.IndexOf("\\", StringComparison.OrdinalIgnoreCase);
                    if (ndx != -1)
                    {
                        string remPath = value.Substring(ndx + 1);
                        // A trailing backslash, as in "$BRC:A\", leaves remPath empty, so the
                        // result stays "".
                        if (!string.IsNullOrEmpty(remPath))
                        {
                            int ndx2 = remPath.IndexOf("\\", StringComparison.OrdinalIgnoreCase);
                            // With "B\C" the next backslash sits at index 1, which gives "B". With
                            // no further backslash, as in "$BRC:A\B", the whole remainder "B" is
                            // returned. An ID with no backslash at all, such as "$BRC:A", returns
                            // "".
                            if (ndx2 != -1)
                            {
                                briefcaseID = remPath.Substring(0, ndx2); ;
                            }
                            else
                            {
                                briefcaseID = remPath;
                            }
                        }
                    }
                }
            }
            return briefcaseID;
        }

        /// <summary>
        /// Exact, case-insensitive match on the bare "$GCF" token only.
        /// </summary>
        internal static bool IsGCFLockID(string lockID)
        {
            return (lockID.Equals(AMLOCK_GCF_PRFX, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns the text between the prefix separator and the next colon. "$GCF:X:Y" gives "X"
        /// and "$GCF:X" gives "X". Like the BRC parser, it returns "" when nothing follows the
        /// prefix.
        /// </summary>
        internal static string ParseGFCLockID(string docBrcLockID)
        {
            string briefcaseID = string.Empty;
            // Uses the same guard as the BRC parser: the ID must be longer than the prefix and
            // start with it, and the one character after the prefix is skipped whatever it is.
            if (docBrcLockID.Length > AMLOCK_GCF_PRFX.Length && docBrcLockID.StartsWith(AMLOCK_GCF_PRFX, StringComparison.OrdinalIgnoreCase))
            {
                // skip $GCF: prefix
                string value = docBrcLockID.Substring(AMLOCK_GCF_PRFX.Length + 1);
                if (!string.IsNullOrEmpty(value))
                {
                    int ndx = value.IndexOf(":", StringComparison.OrdinalIgnoreCase);
                    if (ndx != -1)
                    {
                        briefcaseID = value.Substring(0, ndx);
                    }
                    else
                    {
                        briefcaseID = value;
                    }
                }
            }
            return briefcaseID;
        }


        /// <summary>
        /// Exact, case-insensitive match, so "$PRJ" with any suffix is not a project copy here.
        /// </summary>
        internal static bool IsProjCopyLockID(string lockID)
        {
            return (lockID.Equals(AMLOCK_PRJ_PRFX, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Unlike the other tests this one uses StartsWith, so any ID beginning with "$RND", such
        /// as "$RND:X", counts as rendition pending.
        /// </summary>
        internal static bool IsRendPendingLockID(string lockID)
        {
            return (lockID.StartsWith(AMLOCK_RND_PRFX, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Equals with OrdinalIgnoreCase, so "$MASTER" and "$master" both match, but a longer ID
        /// does not.
        /// </summary>
        internal static bool IsMasterRepositoryLockID(string lockID)
        {
            return (lockID.Equals(AMLOCK_MMR_PRFX, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// Supplies property flags from a fixed table, builds combined property names, and resolves a
    /// dotted name to a repository property definition.
    /// </summary>
    internal static class AMLProperties
    {
        /// <summary>
        /// One table row, holding the flags that apply to a single property in a single property
        /// set.
        /// </summary>
        sealed class AMPropDesc
        {
            public AMPropertyFlags Flags;
            public string PropSetName;
            public string PropDefName;
        };

        /// <summary>
        /// Read-only table searched in order by GetPropertyFlags, which stops at the first row that
        /// matches, so when a name appears in more than one set the earlier row wins. Names
        /// containing '*' or '%' are compared as literal strings, because this code does no pattern
        /// matching.
        /// </summary>
        static readonly IList<AMPropDesc> AMREQUIRED_PROPERTIES = new List<AMPropDesc>()
        {
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_WIMON | AMPropertyFlags.AML_PROP_FLAG_USERNAME | AMPropertyFlags.AML_PROP_FLAG_PROJECTS, PropSetName = "AMVersionablePropertySet", PropDefName = "_UNDERREVISIONBY" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_WIMOFF | AMPropertyFlags.AML_PROP_FLAG_MULTIPER | AMPropertyFlags.AML_PROP_FLAG_USERNAME | AMPropertyFlags.AML_PROP_FLAG_PROJECTS, PropSetName = "AMDocumentWorkFlowPropertySet", PropDefName = "_TODOPERSON" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_WIMOFF | AMPropertyFlags.AML_PROP_FLAG_MULTIPER | AMPropertyFlags.AML_PROP_FLAG_USERNAME, PropSetName = "AMDocumentWorkFlowPropertySet", PropDefName = "_MANAGER" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_USERNAME, PropSetName = "AMFSObjectPropertySet", PropDefName = "_MODIFIEDBY" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_USERNAME, PropSetName = "AMFSObjectPropertySet", PropDefName = "_CREATEDBY" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_USERNAME, PropSetName = "AMVersionablePropertySet", PropDefName = "_SUBMITRELEASEPERSON" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_USERNAME, PropSetName = "AMVersionablePropertySet", PropDefName = "_SUBMITPERSON" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_USERNAME, PropSetName = "AMVersionablePropertySet", PropDefName = "_SUBMITTEDFROMWLOF" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_USERNAME, PropSetName = "AMVersionablePropertySet", PropDefName = "_WC_CREATEDBY" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_USERNAME, PropSetName = "AMRetentionControlPropertySet", PropDefName = "_RETENTIONMODIFIEDBY" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_HIDDEN, PropSetName = "AMFSObjectPropertySet", PropDefName = "_ISFOLDER" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_HIDDEN, PropSetName = "AMFSObjectPropertySet", PropDefName = "_ICONINDEX" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_HIDDEN | AMPropertyFlags.AML_PROP_FLAG_PROJECTS, PropSetName = "AMVersionablePropertySet", PropDefName = "_ISUNDERREVISION" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_HIDDEN | AMPropertyFlags.AML_PROP_FLAG_PROJECTS, PropSetName = "AMVersionablePropertySet", PropDefName = "_CONTEXTPATH" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_WIMOFF | AMPropertyFlags.AML_PROP_FLAG_HIDDEN | AMPropertyFlags.AML_PROP_FLAG_PROJECTS, PropSetName = "AMDocumentWorkFlowPropertySet", PropDefName = "_STATUS" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_WIMOFF, PropSetName = "AMDocumentWorkFlowPropertySet", PropDefName = "_STATUSTEXT" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_HIDDEN | AMPropertyFlags.AML_PROP_FLAG_PROJECTS, PropSetName = "AMDocumentPropertySet", PropDefName = "_ISHYBRID" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_HIDDEN, PropSetName = "AMDocumentPropertySet", PropDefName = "*XC4800881716f11d1b47b000000000000%" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_HIDDEN, PropSetName = "AMDocumentPropertySet", PropDefName = "*class%.*XC4800981716F11D1B47B000000000000%" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_HIDDEN | AMPropertyFlags.AML_PROP_FLAG_PROJECTS, PropSetName = "AMDocumentPropertySet", PropDefName = "_DOCLOCKID" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_WAONLY, PropSetName = "AMVersionablePropertySet", PropDefName = "_WORKPACKAGE" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_WAONLY, PropSetName = "AMVersionablePropertySet", PropDefName = "_WORKPACKAGEPATH" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_WAONLY, PropSetName = "AMVersionablePropertySet", PropDefName = "_SUBMITRELEASECONTEXT" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_UNSIGNED, PropSetName = "AMFSObjectPropertySet", PropDefName = "_SIZE" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_PROJECTS, PropSetName = "AMFSObjectPropertySet", PropDefName = "_MODIFIED" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_HIDDEN | AMPropertyFlags.AML_PROP_FLAG_PROJECTS, PropSetName = "ICProjectCopyPropertySet", PropDefName = "_ACTIVESTATUS" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_HIDDEN | AMPropertyFlags.AML_PROP_FLAG_PROJECTS, PropSetName = "ICProjectCopyPropertySet", PropDefName = "_MASTERMODIFIED" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_HIDDEN | AMPropertyFlags.AML_PROP_FLAG_FOLDERS, PropSetName = "AMFolderPropertySet", PropDefName = "*XC4800880716f11d1b47b000000000000%" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_HIDDEN | AMPropertyFlags.AML_PROP_FLAG_FOLDERS, PropSetName = "AMFolderPropertySet", PropDefName = "*class%.*X20562E0CDAB9492981078D9437C3B617%" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_REQUIRED | AMPropertyFlags.AML_PROP_FLAG_HIDDEN | AMPropertyFlags.AML_PROP_FLAG_FOLDERS, PropSetName = "AMFolderPropertySet", PropDefName = "__WORKFLOW_PROJECT" },
            new AMPropDesc() { Flags = AMPropertyFlags.AML_PROP_FLAG_PERIODICREVIEW, PropSetName = "Custom", PropDefName = "PeriodicReviewDate" },
        }.AsReadOnly();

        /// <summary>
        /// Walks the table and returns the flags of the first row matching the name, ignoring case.
        /// An empty or null set name matches rows in every set. For example, ("", "_SIZE") gives
        /// AML_PROP_FLAG_UNSIGNED, while ("AMDocumentPropertySet", "_SIZE") gives
        /// AML_PROP_FLAG_NONE.
        /// </summary>
        internal static AMPropertyFlags GetPropertyFlags(string propSetName, string propName)
        {
            AMPropertyFlags result = AMPropertyFlags.AML_PROP_FLAG_NONE;
            bool specifySet = (!string.IsNullOrEmpty(propSetName));
            foreach (AMPropDesc amDesc in AMREQUIRED_PROPERTIES)
            {
                if (specifySet == false || amDesc.PropSetName.Equals(propSetName, StringComparison.OrdinalIgnoreCase))
                {
                    // An empty or null property name never matches, so the result stays
                    // AML_PROP_FLAG_NONE.
                    if ((!string.IsNullOrEmpty(propName)) && amDesc.PropDefName.Equals(propName, StringComparison.OrdinalIgnoreCase))
                    {
                        result = amDesc.Flags;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Joins the two names with a dot only when both are non-empty. For example, ("Custom",
        /// "X") gives "Custom.X", ("Custom", "") gives "Custom", ("", "X") gives "X", and two empty
        /// names give "".
        /// </summary>
        internal static string FullPropertyName(string propSetName, string propName)
        {
            string result = string.Empty;
            bool specifyName = !string.IsNullOrEmpty(propName);
            if (!string.IsNullOrEmpty(propSetName))
            {
                result = propSetName;
                if (specifyName)
                {
                    result += ".";
                }
            }
            if (specifyName)
            {
                result += propName;
            }
            return result;
        }

        /// <summary>
        /// Appends the colon whenever the set name is non-empty, even with no property name, so
        /// ("Custom", "") gives "Custom:", and ("", "X") gives "X".
        /// </summary>
        internal static string FullPropertyNameNS(string propSetName, string propName)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(propSetName))
            {
                result = propSetName;
                result += ":";
            }
            result += propName;
            return result;
        }

        /// <summary>
        /// Property set used when a full name has no dot, so "PeriodicReviewDate" is looked up in
        /// "Custom".
        /// </summary>
        const string AMDEF_CUSTOM_PROPERTY_SET = "Custom";

        /// <summary>
        /// Splits at the first dot only, so "A.B.C" gives set "A" and property "B.C". It then finds
        /// the set's row in the environment's property sets, opens that set by its AMID and asks it
        /// for the named definition.
        /// </summary>
        internal static BCPropertyDef GetPropertyDefByFullName(BCRepository repository, string fullPropName)
        {
            if (repository == null) throw new ArgumentNullException("repository");
            if (!string.IsNullOrEmpty(fullPropName))
            {
                string[] parts = fullPropName.Split(new string[] { "." }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 0)
                {
                    string sPropertySetName = (parts.Length == 2) ? parts[0] : AMDEF_CUSTOM_PROPERTY_SET;
                    string sPropertyDefName = (parts.Length == 2) ? parts[1] : parts[0];
                    // The definition is returned from inside both using blocks, so the property
                    // set and the environment are disposed before the caller receives the result.
                    using (BCEnvironment env = repository.Environment)
                    {
                        BCCollection<BCPropertySet> propSets = env.PropertySets;
                        int usrIndex = propSets.IndexOf(sPropertySetName);
                        // A negative index means no property set has that name, and control falls
                        // through to return null.
                        if (usrIndex >= 0)  // success
                        {
                            // retrieve the property set directly by its AMID
                            string userAMID = propSets.GetRowAMID(usrIndex);
                            using (BCPropertySet sPropSet = env.GetPropertySet(userAMID))
                            {
                                return sPropSet.GetPropertyDefWithName(sPropertyDefName);
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
}
