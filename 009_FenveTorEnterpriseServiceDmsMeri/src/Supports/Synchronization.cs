/*
 * Holds the names of the explorer synchronization properties and turns stored raw values into
 * publish-option enums. Each short name is a bare property key, and each long name prefixes it
 * with the property set name and a dot, giving keys such as "ExplorerSynchronization.Modified".
 * The three Get methods follow one pattern: start from the caller's default, parse the value's
 * text as a member name of the enum, and keep the default when the value is null or DBNull or the
 * parse fails. Nothing here changes after type initialization, so the members can be called in any
 * order.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using System;

namespace FenveTor.EnterpriseService.Dms.Meridian.Supports
{
    public static class Synchronization
    {
        /// <summary>
        /// This set name is the prefix of every long property name, so changing it changes all six
        /// composed keys.
        /// </summary>
        public static readonly string SyncPropertySetName = "ExplorerSynchronization";

        /// <summary>
        /// These are bare keys without the set prefix, and each one feeds the long name of the same
        /// name below.
        /// </summary>
        public static class ShortPropertyNames 
        {
            public static readonly string RevisionOption = "RevisionOption";
            public static readonly string DeleteOption = "DeleteOption";
            public static readonly string ContentOption = "ContentOption";
            public static readonly string Modified = "Modified";
            public static readonly string Failed = "Failed";
            public static readonly string LastSynchronized = "LastSynchronized";
        }

        /// <summary>
        /// Each getter builds its string again on every read, for example
        /// "ExplorerSynchronization.RevisionOption", so it always reflects the current short name
        /// and set name.
        /// </summary>
        public static class LongPropertyNames
        {
            public static string RevisionOption
            {
                get
                {
                    return string.Format("{0}.{1}", Synchronization.SyncPropertySetName, 
                        Synchronization.ShortPropertyNames.RevisionOption);
                }
            }

            public static string DeleteOption
            {
                get
                {
                    return string.Format("{0}.{1}", Synchronization.SyncPropertySetName, 
                        Synchronization.ShortPropertyNames.DeleteOption);
                }
            }

            public static string ContentOption
            {
                get
                {
                    return string.Format("{0}.{1}", Synchronization.SyncPropertySetName, 
                        Synchronization.ShortPropertyNames.ContentOption);
                }
            }

            public static string Modified
            {
                get
                {
                    return string.Format("{0}.{1}", Synchronization.SyncPropertySetName, 
                        Synchronization.ShortPropertyNames.Modified);
                }
            }

            public static string Failed
            {
                get
                {
                    return string.Format("{0}.{1}", Synchronization.SyncPropertySetName, 
                        Synchronization.ShortPropertyNames.Failed);
                }
            }

            public static string LastSynchronized
            {
                get
                {
                    return string.Format("{0}.{1}", Synchronization.SyncPropertySetName,
                        Synchronization.ShortPropertyNames.LastSynchronized);
                }
            }
        }

        /// <summary>
        /// Returns defaultValue for null or DBNull, and otherwise the enum member named by
        /// value.ToString(). The two-argument Enum.Parse is case-sensitive, so text that differs
        /// from a member name only in case fails and yields the default.
        /// </summary>
        public static RevisionPublishOption GetRevisionSyncOption(
            object value, RevisionPublishOption defaultValue)
        {
            RevisionPublishOption option = defaultValue;

            // DBNull.Value is treated like null here, so the parse is skipped and the default is
            // kept.
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    option = (RevisionPublishOption)
                        Enum.Parse(typeof(RevisionPublishOption), value.ToString());
                }
                catch (Exception)
                {
                    // Any exception, such as an ArgumentException for unknown text, is swallowed
                    // here, so callers never see a parse failure and only get the default.
                    option = defaultValue;
                }
            }

            return option;
        }

        /// <summary>
        /// Follows the same steps as GetRevisionSyncOption, for the delete option.
        /// </summary>
        public static DeletedItemPublishOption GetDeleteSyncOption(
            object value, DeletedItemPublishOption defaultValue)
        {
            DeletedItemPublishOption option = defaultValue;

            if (value != null && value != DBNull.Value)
            {
                try
                {
                    option = (DeletedItemPublishOption)
                        Enum.Parse(typeof(DeletedItemPublishOption), value.ToString());
                }
                catch (Exception)
                {
                    option = defaultValue;
                }
            }

            return option;
        }

        /// <summary>
        /// Follows the same steps again, for the content option.
        /// </summary>
        public static ContentPublishOption GetContentSyncOption(
            object value, ContentPublishOption defaultValue)
        {
            ContentPublishOption option = defaultValue;

            if (value != null && value != DBNull.Value)
            {
                try
                {
                    option = (ContentPublishOption)
                        Enum.Parse(typeof(ContentPublishOption), value.ToString());
                }
                catch (Exception)
                {
                    option = defaultValue;
                }
            }

            return option;
        }
    }
}
