/*
 * Routes each lookup list provider method of the Oracle DAO to the matching plain-SQL Core method
 * of the shared base class. No Oracle-specific SQL is used: merging lookup lists, replacing and
 * reading document type properties, listing document types and setting project type flags all run
 * through the base's generic commands on the Oracle facade.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists;
using FenveTor.EnterpriseService.Data.LookupLists;

namespace FenveTor.EnterpriseService.Data.Oracle.LookupLists
{
    public class OracleLookupListsDao : DbLookupListsDao
    {
        public OracleLookupListsDao(OracleDaoFacade facade) : base(facade)
        {
        }

        public override List<MergeLookupListItem> MergeSimpleLookupList(SimpleLookupListScheme schema, Dictionary<string, string> items, bool withSource)
        {
            return MergeSimpleLookupListCore(schema, items, withSource);
        }

        public override void UpdateDocumentTypeProperties(List<DocumentTypePropertyItem> dtpItems)
        {
            UpdateDocumentTypePropertiesCore(dtpItems);
        }

        public override List<DocumentTypePropertyItem> GetDocumentTypeProperties()
        {
            return GetDocumentTypePropertiesCore();
        }

        public override List<DocumentTypeItem> GetDocumentTypes()
        {
            return GetDocumentTypesCore();
        }

        public override void UpdateProjectTypeIsEnable(Dictionary<String, bool> items)
        {
            UpdateProjectTypeIsEnableCore(items);
        }
    }
}
