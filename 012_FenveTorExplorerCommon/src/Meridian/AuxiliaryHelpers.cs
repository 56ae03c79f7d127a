/*
 * Splits a compound ID on '*' into a (document ID, revision ID) tuple; null or empty input gives
 * two empty strings.
 */
using System;

namespace FenveTor.Explorer.Common.Meridian
{
public static class AuxiliaryHelpers
{
    public readonly static Char DocumentCompoundIDSeparator = '*';

    public static Tuple<string, string> ParseCompoundRevisionID(string revisionCompoundID)
    {
        string docId = string.Empty, revId = string.Empty;

        if (!string.IsNullOrEmpty(revisionCompoundID))
        {
            var ids = revisionCompoundID.Split(new char[] { DocumentCompoundIDSeparator });

            // For example, "d1" gives ("d1", "") and "d1*r2" gives ("d1", "r2"), while "a*b*c" has
            // three parts and leaves both empty.
            if (ids.Length == 1)
            {
                docId = ids[0];
                revId = string.Empty;
            }
            else if (ids.Length == 2)
            {
                docId = ids[0];
                revId = ids[1];
            }
        }

        return new Tuple<string, string>(docId, revId);
    }
}
}
