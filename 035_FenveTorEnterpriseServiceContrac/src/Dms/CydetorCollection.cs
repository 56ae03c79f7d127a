/*
 * Plain data carriers for static collections. StaticCollectionFilter holds one property, value and
 * operator test, plus an optional list of nested filters. CydetorCollection holds a collection's
 * identity, owner, status, dates and project details. Neither type has any logic beyond its
 * constructors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
    public class StaticCollectionFilter
    {
        public StaticCollectionFilter(StaticCollectionProperty property, object value, StaticCollectionFilterOperatorKind op = StaticCollectionFilterOperatorKind.Equal)
        {
            Property = property;
            Value = value;
            Operator = op;
        }
        /// <summary>
        /// Leaves Property and Value at their defaults and Operator at the enum's zero value, which
        /// need not be Equal as it is in the other constructor.
        /// </summary>
        public StaticCollectionFilter()
        {

        }
        public StaticCollectionProperty Property { get; set; }
        public object Value { get; set; }
        public StaticCollectionFilterOperatorKind Operator { get; set; }
        /// <summary>
        /// Starts as null, because neither constructor creates the list.
        /// </summary>
        public List<StaticCollectionFilter> ChildFilterWithOr { get; set; }
    }
    [Serializable]
    public class CydetorCollection
    {

        public CydetorCollection()
        {
        }
        public int ID { get; set; }
        public StaticCollectionType Type { get; set; }
        public StaticCollectionStatus Status { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime Created { get; set; }
        public EnterpriseUser Owner { get; set; }
        public string JobName { get; set; }
        public string Recipient { get; set; }
        public string Company { get; set; }
        /// <summary>
        /// Stays null until a value is set, unlike Created, which defaults to DateTime.MinValue.
        /// </summary>
        public DateTime? Processed { get; set; }
        public int IncludeContent { get; set; }
        public bool Shared { get; set; }
        public string Note { get; set; }
        public int ProjectID { get; set; }
        public string ProjectName { get; set; }
        public string PortalURL { get; set; }
        public int Options{ get; set; }

    }
}
