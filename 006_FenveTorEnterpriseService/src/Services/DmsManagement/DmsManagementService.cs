/*
 * Exposes DMS management operations as a per-call WCF service. Each request picks the DMS service
 * for a specification's Category and forwards the work to it, or to the map and expression
 * utilities. The delta/UI conversions resolve a service for both source and target and hand both
 * to MapSupport, and RecalculateUIToDelta chains the two conversions. ValidateExpression first
 * gathers the metadata definitions for the requested map category, using the same per-kind lookups
 * the service exposes, then validates the expression against the target's data type. No state is
 * kept between calls.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.Services.DmsManagement.Supports;

namespace FenveTor.EnterpriseService.Services.DmsManagement
{
    /// <summary>
    /// PerCall gives every request a fresh instance, so nothing stored on the instance survives
    /// from one call to the next.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public sealed class DmsManagementService : EnterpriseServiceBase, IDmsManagementService, IGenericDmsService
    {

        #region IDmsManagementService Members

        /// <summary>
        /// Source and target are resolved separately because they may be different kinds of DMS;
        /// the incoming delta list is passed on as is.
        /// </summary>
        public List<MetaDataMapCollection> ConvertDeltaToUI(DmsSpecification sourceAbsSpec, DmsSpecification targetAbsSpec, List<MetaDataMapCollection> delta)
        {
            var result = delta;

            var sourceTelsaren = GetDmsService(sourceAbsSpec.Category);
            var targetTelsaren = GetDmsService(targetAbsSpec.Category);

            return MapSupport.ConvertDeltaToUIVersion(sourceTelsaren, targetTelsaren, sourceAbsSpec, targetAbsSpec, result);
        }
        public List<MetaDataMapCollection> ConvertUIToDelta(DmsSpecification sourceAbsSpec, DmsSpecification targetAbsSpec, List<MetaDataMapCollection> delta)
        {
            var result = delta;

            var sourceTelsaren = GetDmsService(sourceAbsSpec.Category);
            var targetTelsaren = GetDmsService(targetAbsSpec.Category);

            return MapSupport.ConvertUIToDeltaVersion(sourceTelsaren,targetTelsaren, sourceAbsSpec, targetAbsSpec, result);
        }

        /// <summary>
        /// Converts the UI form to a delta and straight back, so the result is the UI form again as
        /// MapSupport rebuilds it from the delta. Whatever the round trip drops or recomputes shows
        /// in the returned list.
        /// </summary>
        public List<MetaDataMapCollection> RecalculateUIToDelta(DmsSpecification sourceDms, DmsSpecification targetDms, List<MetaDataMapCollection> ui)
        {
            var delta = ConvertUIToDelta(sourceDms, targetDms, ui);

            return ConvertDeltaToUI(sourceDms, targetDms, delta);
        }
        public DmsCategory GetSystemCategory()
        {
            throw new NotSupportedException("GetSystemCategory");
        }

        /// <summary>
        /// A null specification is answered with false before any service lookup.
        /// </summary>
        public bool RepositoryIsOnline(DmsSpecification systemSpec)
        {
            if (systemSpec == null) return false;
            var service = GetDmsService(systemSpec.Category);
            return service.RepositoryIsOnline(systemSpec);
        }

        public List<DmsMetaDataDefinition> GetDocumentPropertyDefinitions(DmsSpecification systemSpec)
        {
            var service = GetDmsService(systemSpec.Category);

            return service.GetDocumentPropertyDefinitions(systemSpec);
        }

        /// <summary>
        /// Each category selects one lookup on the source DMS. A category not listed in the switch
        /// leaves metadataCollection null, and that null is what reaches the validator.
        /// </summary>
        public ExpressionValidationResult ValidateExpression(DmsSpecification sourceDms, MetadataCategory mapCategory, string expression, DmsMetaDataDefinition targetProperty)
        {
            List<DmsMetaDataDefinition> metadataCollection = null;
            switch (mapCategory)
            {
                case MetadataCategory.DocProperty:
                    metadataCollection = GetDocProperties(sourceDms);
                    break;
                case MetadataCategory.TagProperty:
                    metadataCollection = GetTagProperties(sourceDms);
                    break;
                case MetadataCategory.AreaProperty:
                    metadataCollection = GetAreaProperties(sourceDms);
                    break;
                case MetadataCategory.DocType:
                    metadataCollection = GetDocTypes(sourceDms);
                    break;
                case MetadataCategory.TagType:
                    metadataCollection = GetTagTypes(sourceDms);
                    break;
                case MetadataCategory.DocReference:
                    metadataCollection = GetDocRefTypes(sourceDms);
                    break;
                case MetadataCategory.TagReference:
                    metadataCollection = GetTagRefTypes(sourceDms);
                    break;
            }

            // Only the DataType of targetProperty is used here.
            return MapExpressionUtils.ValidateExpression(metadataCollection, expression, targetProperty.DataType);
        }


        /// <summary>
        /// Same validation, for callers that already hold the metadata list and the target data
        /// type.
        /// </summary>
        public ExpressionValidationResult ValidateExpression2(List<DmsMetaDataDefinition> metadataCollection, string expression, DataType targetPropertyDataType)
        {
            return MapExpressionUtils.ValidateExpression(metadataCollection, expression, targetPropertyDataType);
        }

        public List<DmsMetaDataDefinition> GetDocProperties(DmsSpecification spec)
        {
            var dmsService = GetDmsService(spec.Category);
            return dmsService.GetDocumentPropertyDefinitions(spec);
        }
        /// <summary>
        /// The tag, area, tag-type and reference lookups cast the resolved service to
        /// IMeridianFamilyDmsService with as; these definitions come only from services
        /// implementing that interface.
        /// </summary>
        public List<DmsMetaDataDefinition> GetTagProperties(DmsSpecification spec)
        {
            var dmsService = GetDmsService(spec.Category) as IMeridianFamilyDmsService;
            return dmsService.GetObjectTagPropertyDefinitions(spec);
        }
        public List<DmsMetaDataDefinition> GetAreaProperties(DmsSpecification spec)
        {
            var dmsService = GetDmsService(spec.Category) as IMeridianFamilyDmsService;
            return dmsService.GetAreaPropertyDefinitions(spec);
        }

        /// <summary>
        /// Tests the specification's runtime type in the order SharePoint, project portal,
        /// Meridian, Documentum and uses the first match; the Documentum branch returns object
        /// types. A null or any other specification yields an empty list rather than null, and no
        /// service is looked up.
        /// </summary>
        public List<DmsMetaDataDefinition> GetDocTypes(DmsSpecification spec)
        {
            if (spec is SharePointSpecification)
            {
                var dmsService = (ISharePointService)GetDmsService(spec.Category);
                return dmsService.GetDocumentTypes((SharePointSpecification)spec);
            }
            if (spec is ProjectPortalSpecification)
            {
                var dmsService = (IBCProjectPortalService)GetDmsService(spec.Category);
                return dmsService.GetDocumentTypes((ProjectPortalSpecification)spec);
            }
            if (spec is MeridianSpecification)
            {
                var dmsService = (IMeridianFamilyDmsService)GetDmsService(spec.Category);
                return dmsService.GetDocumentTypes(spec);
            }
            if (spec is DocumentumSpecification)
            {
                var dmsService = (IDocumentumService)GetDmsService(spec.Category);
                return dmsService.GetObjectTypes((DocumentumSpecification)spec);
            }
            return new List<DmsMetaDataDefinition>();
        }
        public List<DmsMetaDataDefinition> GetTagTypes(DmsSpecification spec)
        {
            var dmsService = GetDmsService(spec.Category) as IMeridianFamilyDmsService;
            return dmsService.GetObjectTagTypes(spec);
        }
        public List<DmsMetaDataDefinition> GetDocRefTypes(DmsSpecification spec)
        {
            var dmsService = GetDmsService(spec.Category) as IMeridianFamilyDmsService;
            return dmsService.GetDocumentReferenceTypes(spec);
        }
        public List<DmsMetaDataDefinition> GetTagRefTypes(DmsSpecification spec)
        {
            var dmsService = GetDmsService(spec.Category) as IMeridianFamilyDmsService;
            return dmsService.GetObjectTagReferenceTypes(spec);
        }
        #endregion

    }
}
