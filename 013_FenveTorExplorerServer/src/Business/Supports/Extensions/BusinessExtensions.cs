/*
 * Small stateless helpers for the business layer: a view-name match that ignores case, a folder
 * restriction merged into a filter expression, a path-character check, and a helper that throws an
 * argument exception.
 */
using System;
using System.IO;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;

namespace FenveTor.ExplorerServer.Business.Supports.Extensions
{
    internal static class BusinessExtensions
    {
        /// <summary>
        /// Uses an ordinal comparison that ignores case, so "Reports" and "REPORTS" count as the
        /// same view.
        /// </summary>
        public static bool CompareViewName(this ViewAccessPrivilege viewAccessPrivilege, string viewName)
        {
            return viewAccessPrivilege.ViewName.Equals(viewName, StringComparison.OrdinalIgnoreCase);
        }

        public static Expression AddFilterForFolder(string folderID,Expression filter)
        {
            // A null filter returns the folder test alone. Otherwise the folder test becomes the
            // left operand of an And with the existing filter.
            BinaryExpression filterForFolder = Expression.Equal(
                Expression.Parameter(DtoProperty.FolderID), Expression.Constant(folderID));
            if (filter == null)
            {
                return filterForFolder;
            }
            return Expression.And(filterForFolder, filter);
        }

        public static bool IsValidPath(this string path)
        {
            char[] invalidPathChars = Path.GetInvalidPathChars();
            // Null or empty paths fail. Only the characters reported by Path.GetInvalidPathChars
            // are checked, not file-name characters or whether the path exists.
            return !string.IsNullOrEmpty(path) && (path.IndexOfAny(invalidPathChars) < 0);
        }

        public static void ThrowInvalidArgumentException(string argumentName, object value)
        {
            // The message has the form name=value. For example, ("count", 5) gives "count=5", and
            // a null value gives "count=null".
            throw new ArgumentException(string.Format("{0}={1}", argumentName, (value == null) ? "null" : value.ToString()));
        }
    }
}
