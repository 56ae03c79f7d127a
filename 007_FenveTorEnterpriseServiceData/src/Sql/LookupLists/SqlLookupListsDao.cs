/*
 * SQL Server binding of the lookup-list DAO. Each of the five overrides forwards its arguments to
 * the matching Core method of the base and returns that method's result unchanged, so this class
 * adds no SQL of its own. Changing lookup-list behaviour for SQL Server therefore means replacing
 * one of these forwards with provider-specific code.
 */
using System;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists;
using FenveTor.EnterpriseService.Data.LookupLists;

namespace FenveTor.EnterpriseService.Data.Sql.LookupLists
{
    public class SqlLookupListsDao : DbLookupListsDao
    {
        public SqlLookupListsDao(SqlDaoFacade facade) : base(facade)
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
