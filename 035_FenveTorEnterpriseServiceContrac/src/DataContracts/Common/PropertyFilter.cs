/*
 * Collects filter conditions as a flat list of PropertyFilterItem objects; every constructor
 * starts from an empty list, and the add methods append new items built from a property name, a
 * value and an operator.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Common
{
    [Serializable]
    public class PropertyFilter
    {
        public PropertyFilter()
        {
            FilterItems = new List<PropertyFilterItem>();
        }

        public PropertyFilter(string propertyName, object value, OperatorKind op = OperatorKind.Equal)
            : this()
        {
            AddFilter(propertyName, value, op);
        }

        public PropertyFilter(List<PropertyFilterItem> items)
            : this()
        {
            // A null list leaves the filter empty instead of throwing.
            if (items != null)
            {
                FilterItems.AddRange(items);
            }
        }

        public void AddFilter(string propertyName, object value, OperatorKind op = OperatorKind.Equal)
        {
            FilterItems.Add(new PropertyFilterItem(propertyName, op, value));
        }

        /// <summary>
        /// Works like AddFilter except that the default operator is InSetOfInt instead of Equal.
        /// </summary>
        public void AddFilterForImportProfile(string propertyName, object value, OperatorKind op = OperatorKind.InSetOfInt)
        {
            FilterItems.Add(new PropertyFilterItem(propertyName, op, value));
        }

        /// <summary>
        /// The setter is private, so callers change the filter by adding to this list, not by
        /// replacing it.
        /// </summary>
        [DataMember]
        public List<PropertyFilterItem> FilterItems { get; private set; }
    }
}
