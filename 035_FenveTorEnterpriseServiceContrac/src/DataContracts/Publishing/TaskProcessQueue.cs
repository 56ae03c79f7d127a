using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    /// <summary>
    ///     Used to show columns in the queue structure.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Serializable]
    public class QueueColumn
    {
        /// <summary>
        /// New columns default to the String data type.
        /// </summary>
        public QueueColumn()
        {
            DataType = DataType.String;
        }

        /// <summary>
        ///     Column name in the database.
        ///     If this is a custom column, this will also hold the XPath
        ///     used to pull the column value from the TAG file.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        ///     Column display name in the user-interface.
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        ///     Is this a custom column, added by a user?
        /// </summary>
        [DataMember]
        public bool IsCustom { get; set; }

        /// <summary>
        ///     Should we prevent user from modifying (removing, changing type) this column ?
        /// </summary>
        [DataMember]
        public bool PreventConfigChanges { get; set; }

        /// <summary>
        ///     What is the data type of this column?
        /// </summary>
        [DataMember]
        public DataType DataType { get; set; }

        /// <summary>
        ///     Is the column visible in the grid?
        ///     Still searchable by use of internal object/query.
        /// </summary>
        [DataMember]
        public bool Visible { get; set; }

        /// <summary>
        ///     Is the column visible in the item details?
        /// </summary>
        [DataMember]
        public bool ShowInDetails { get; set; }

        /// <summary>
        ///     Allow this column to be filtered on?
        /// </summary>
        [DataMember]
        public bool AllowColumnFilter { get; set; }

        /// <summary>
        ///     Should this column automatically load the entire set of values in the column filter dropdown?
        /// </summary>
        [DataMember]
        public bool ColumnFilterAutoLoad { get; set; }

        /// <summary>
        ///     Include this column in the "free text" search area?
        /// </summary>
        [DataMember]
        public bool IncludeInFreeText { get; set; }

        /// <summary>
        ///     Allow sorting?
        /// </summary>
        [DataMember]
        public bool AllowSorting { get; set; }

        /// <summary>
        ///     Column display order.
        /// </summary>
        [DataMember]
        public int Order { get; set; }
    }

    /// <summary>
    /// Holds the filtering data and its operator
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Serializable]
    public class QueueFilterItem
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Typed as object, so the runtime type of the value must be one the serializer can
        /// resolve.
        /// </summary>
        [DataMember]
        public object Value { get; set; }

        [DataMember]
        public QueueFilterOperatorKind Operator { get; set; }

        [DataMember]
        public bool IsFreeText { get; set; }

        /// <summary>
        /// Child filters here are grouped with OR, as the name says; this may be null when none are
        /// sent.
        /// </summary>
        [DataMember]
        public List<QueueFilterItem> ChildFilterWithOr { get; set; }
    }

    /// <summary>
    ///     Representation of an item in the queue.
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Serializable]
    public sealed class QueueDocument
    {
        /// <summary>
        /// Properties is set here and in the deserialization hook, so it is never null after either
        /// path.
        /// </summary>
        public QueueDocument()
        {
            OnDeserializing();
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public string RevisionId { get; set; }

        [DataMember]
        public string Revision { get; set; }

        [DataMember]
        public string PublishOptions { get; set; }

        [DataMember]
        public string RenderOptions { get; set; }

        [DataMember]
        public bool ManualRenderRawFlag { get; set; }

        /// <summary>
        ///     Properties of this item.
        /// </summary>
        [DataMember]
        public Collection<QueueItemProperty> Properties { get; set; }

        public override string ToString()
        {
            // Returns null when Path is not set.
            return Path;
        }

        /// <summary>
        /// DataContractSerializer skips constructors, so this hook ensures Properties is non-null
        /// before deserialized data fills it.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            Properties = new Collection<QueueItemProperty>();
        }
    }
}
