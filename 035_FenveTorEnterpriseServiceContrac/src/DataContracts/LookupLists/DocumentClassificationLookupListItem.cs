/*
 * Holds one document classification lookup row made of discipline, classification and two
 * sub-classification levels, each with a label, a code and a sort order, plus a parent document
 * type name.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists
{
    [Serializable]
    public class DocumentClassificationLookupListItem
    {
        public string Discipline;
        public string DisciplineCode;
        public int DisciplineSortOrder;

        public string Classification;
        public string ClassificationCode;
        public int ClassificationSortOrder;

        /// <summary>
        /// Unlike the field-based levels above, the sub-classification levels are declared as
        /// auto-properties.
        /// </summary>
        public string SubClassificationLevel1 { get; set; }
        public string SubClassificationLevel1Code { get; set; }
        public int SubClassificationLevel1SortOrder { get; set; }

        public string SubClassificationLevel2 { get; set; }
        public string SubClassificationLevel2Code { get; set; }
        public int SubClassificationLevel2SortOrder { get; set; }

        public string ParentDocumentTypeName;
    }
}
