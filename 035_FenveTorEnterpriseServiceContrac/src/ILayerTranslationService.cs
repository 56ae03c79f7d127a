/*
 * Declares the contract for layer translation tables: listing, creating, reading by ID or name,
 * updating and deleting them, editing their rules and their repository links, and exporting or
 * importing sets of tables. Rules and repositories are replaced per table ID through their own
 * operations, separate from the table's own data.
 */
namespace FenveTor.EnterpriseService.Contracts
{
    using DataContracts.LayerTranslation;
    using System.Collections.Generic;
    using System.ServiceModel;

    [ServiceContract(Namespace = "http://fenvetor.com/enterpriseservices", Name = "LayerTranslationService")]
    [EnterpriseService("LayerTranslationService")]
    public interface ILayerTranslationService
    {
        /// <summary>
        /// Passing no repository name sends null.
        /// </summary>
        [OperationContract]
        List<LayerTranslationTable> GetLayerTranslationTables(string repoName = null);

        [OperationContract]
        LayerTranslationTable CreateLayerTranslationTable(LayerTranslationTable tableData);

        [OperationContract]
        LayerTranslationTable GetLayerTranslationTableByID(int tableID);

        [OperationContract]
        LayerTranslationTable GetLayerTranslationTableByName(string tableName);

        [OperationContract]
        List<string> GetLayerTranslationRepositories(int tableID);

        [OperationContract]
        void UpdateLayerTranslationTable(LayerTranslationTable tableData);

        [OperationContract]
        void DeleteLayerTranslationTable(int tableID);

        [OperationContract]
        List<LayerTranslationRule> GetLayerTranslationRulesByID(int tableID);

        [OperationContract]
        List<LayerTranslationRule> GetLayerTranslationRulesByName(string tableName);

        /// <summary>
        /// The whole rule list for the table is sent in one call.
        /// </summary>
        [OperationContract]
        void UpdateLayerTranslationRules(int tableID, List<LayerTranslationRule> rulesData);

        [OperationContract]
        void UpdateLayerTranslationRepositories(int tableID, List<string> repositories);

        [OperationContract]
        LayerTranslationsList ExportLayerTranslations(List<string> tableNames);
		/// <summary>
		/// The blank line below does not detach this attribute, so it still marks
		/// ImportLayerTranslations as an operation.
		/// </summary>
		[OperationContract]

        void ImportLayerTranslations(LayerTranslationsList list, bool updateExisting);
    }
}
