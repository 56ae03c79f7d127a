/*
 * Declares a WCF service contract that extends the generic DMS contract with operations for
 * converting metadata map collections between a delta form and a UI form for a source and target
 * DMS, for validating mapping expressions, and for listing property and type definitions of a DMS
 * specification. Every member is a request-reply operation that takes plain data contracts, and
 * the interface itself keeps no state.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
    /// <summary>
    /// In WCF, the namespace and Name together form the contract's identity on the wire, so
    /// renaming either one breaks clients built against the current names.
    /// </summary>
    [ServiceContract(Namespace = "http://FenveTor.com/enterpriseServices", Name = "BCDmsManagementService")]
    [EnterpriseService("BCDmsManagementService")]
    public interface IDmsManagementService : IGenericDmsService
    {
        /// <summary>
        /// Each of the three conversion operations takes and returns
        /// List&lt;MetaDataMapCollection&gt;, so the direction of conversion depends only on which
        /// operation is called, not on the types passed.
        /// </summary>
        [OperationContract]
        List<MetaDataMapCollection> ConvertDeltaToUI(DmsSpecification sourceDms,
            DmsSpecification targetDms,
            List<MetaDataMapCollection> delta);

        [OperationContract]
        List<MetaDataMapCollection> ConvertUIToDelta(DmsSpecification sourceDms,
            DmsSpecification targetDms, List<MetaDataMapCollection> delta);

        [OperationContract]
        List<MetaDataMapCollection> RecalculateUIToDelta(DmsSpecification sourceDms, DmsSpecification targetDms,
            List<MetaDataMapCollection> delta);

        /// <summary>
        /// This operation validates the expression using BCExpression Editor
        /// </summary>
        /// <param name="sourceDms"></param>
        /// <param name="mapCategory"></param>
        /// <param name="expression"></param>
        /// <param name="targetProperty"></param>
        /// <returns></returns>
        [OperationContract]
        ExpressionValidationResult ValidateExpression(DmsSpecification sourceDms, MetadataCategory mapCategory, string expression, DmsMetaDataDefinition targetProperty);

        /// <summary>
        /// This operation validates the expression against the given metadata collection.
        /// </summary>
        /// <param name="metadataCollection"></param>
        /// <param name="expression"></param>
        /// <param name="targetPropertyDataType"></param>
        /// <returns></returns>
        [OperationContract]
        ExpressionValidationResult ValidateExpression2(List<DmsMetaDataDefinition> metadataCollection, string expression, DataType targetPropertyDataType);

        /// <summary>
        /// Property lookups and type lookups both return DmsMetaDataDefinition lists for one
        /// DmsSpecification, so callers tell them apart only by the operation they choose.
        /// </summary>
        [OperationContract]
        List<DmsMetaDataDefinition> GetDocProperties(DmsSpecification spec);

        [OperationContract]
        List<DmsMetaDataDefinition> GetTagProperties(DmsSpecification spec);

        [OperationContract]
        List<DmsMetaDataDefinition> GetAreaProperties(DmsSpecification spec);

        [OperationContract]
        List<DmsMetaDataDefinition> GetDocTypes(DmsSpecification spec);

        [OperationContract]
        List<DmsMetaDataDefinition> GetTagTypes(DmsSpecification spec);

        [OperationContract]
        List<DmsMetaDataDefinition> GetDocRefTypes(DmsSpecification spec);

        [OperationContract]
        List<DmsMetaDataDefinition> GetTagRefTypes(DmsSpecification spec);
    }
}
