/*
 * Loads one repository document or object-tag revision through the explorer client service. It
 * either builds a GetItemResponse with display-ready properties or composes a vault-qualified
 * identifier. Both public methods parse the id with ItemIdentifier and get a view definition for
 * its source and category. They pick the document or object-tag call by category and throw
 * EdmResourceNotFoundException with a localized message when no revision comes back. The explorer
 * client service is resolved once in the constructor and shared by every call.
 */
using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.Converters;
using FenveTor.ExplorerServer.Services.Explorer;
using FenveTor.Supports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Explorer
{
    public class RepositoryItemProvider : IRepositoryItemProvider
    {
        private readonly IEnterpriseServiceProvider _services;

        private readonly IRepositoryViewFactory _viewFactory;

        private readonly ILocalizedValuesProvider _localization;

        private readonly IExplorerClientService _explorerClient;

        public RepositoryItemProvider(IEnterpriseServiceProvider services, IRepositoryViewFactory viewFactory, ILocalizedValuesProvider localization)
        {
            _services = services;
            _viewFactory = viewFactory;
            _localization = localization;
            // The services provider is used right away, so it must be non-null when the object is
            // constructed.
            _explorerClient = _services.GetExplorerService<IExplorerClientService>();
        }

        /// <summary>
        /// Caller-named fields are appended to the view definition's property list before the
        /// fetch. They then take part in both the request and the join below.
        /// </summary>
        public GetItemResponse GetItemById(string id, BusinessObjectCategory category, string[] fields = null)
        {
            var itemIdentity = ItemIdentifier.Parse(id);
            var itemId = itemIdentity.ItemId;

            var viewDef = _viewFactory.GetViewDefinition(itemIdentity.SourceId, category);
            if (fields != null)
            {
                // get property definitions for fields
                var cfgService = _services.GetExplorerService<IExplorerConfigurationService>();
                // Documents and object tags have separate property definition sets, so the lookup
                // source follows the category.
                var allPropertyDefs = category == BusinessObjectCategory.Document
                    ? cfgService.GetAllDocumentPropertyDefinitions(viewDef.View.RepositoryName)
                    : cfgService.GetAllObjectTagPropertyDefinitions(viewDef.View.RepositoryName);

                fields.ToList().ForEach(p =>
                {
                    // find property definition
                    var pd = allPropertyDefs?.SingleOrDefault(d => string.Equals(d.Name, p, StringComparison.OrdinalIgnoreCase));
                    if (pd != null)
                    {
                        // add to viewDef property definitions
                        viewDef.PropertyDefinitions.Add(new PropertyDefinition()
                        {
                            Name = p,
                            DataType = pd.DataType,
                            DisplayName = pd.DisplayName
                        });
                    }
                });
            }

            var propertyNames = viewDef.PropertyDefinitions.Select(x => x.Name).ToList();
            // RelatedItemCount is always requested so the response can read it below. It reaches
            // Properties only if a definition also names it.
            propertyNames.AddIfNotPresent(SystemProperty.RelatedItemCount.ToString());

            RevisionedItemBase item;
            if (category == BusinessObjectCategory.Document)
            {
                item = _explorerClient.GetDocumentRevision(viewDef.View.RepositoryName, viewDef.Schema.PreconditionID, itemId, null, propertyNames);
            }
            else
            {
                item = _explorerClient.GetObjectTagRevision(viewDef.View.RepositoryName, viewDef.Schema.PreconditionID, itemId, null, propertyNames);
            }

            // The message is chosen by category and formatted with the raw id the caller passed.
            if (item == null)
            {
                throw new EdmResourceNotFoundException(string.Format(_localization.GetString(category == BusinessObjectCategory.Document ? "Error_NotFoundRepositoryDocument" : "Error_NotFoundRepositoryAsset"), id));
            }

            // The join uses default case-sensitive string equality. A returned property appears
            // only when its name exactly matches a definition name, and properties without a
            // definition are dropped. For example, if a field is passed as "title" but the
            // property comes back as "Title", that field is left out.
            var properties = item.Properties.Join(
                inner: viewDef.PropertyDefinitions,
                outerKeySelector: p => p.Name,
                innerKeySelector: d => d.Name,
                resultSelector: (p, d) => new GetItemResponse.Property()
                {
                    Id = d.Name,
                    Name = d.DisplayName,
                    Type = d.DataType.GetClrType().Name,
                    Value = p.Value
                }).ToList();

            // The PDF rendition check uses the fetched revision's RevisionID and runs for both
            // categories.
            var hasPdf = _explorerClient.DocumentRevisionHasPdfRendition(viewDef.View.RepositoryName, viewDef.Schema.PreconditionID, null, item.RevisionID);
            return new GetItemResponse()
            {
                Id = itemIdentity.Id,
                Name = item.Name,
                RelatedItemCount = item.GetPropertyValueInt32(SystemProperty.RelatedItemCount),
                Properties = properties,
                HasPdfRendition = hasPdf
            };
        }

        /// <summary>
        /// Requests only the ItemID and VaultID system properties and joins their values with a
        /// dot, vault first. For example, VaultID "V1" and ItemID "42" give "V1.42".
        /// ScriptEventFacade parses this string back with ItemIdentifier.Parse and uses SourceId as
        /// the vault, so the format must stay parseable that way.
        /// </summary>
        public string GetMeridianIdentifier(string id, BusinessObjectCategory category)
        {
            var itemIdentity = ItemIdentifier.Parse(id);
            var itemId = itemIdentity.ItemId;

            var viewDef = _viewFactory.GetViewDefinition(itemIdentity.SourceId, category);
            var propertyNames = new List<string>();
            propertyNames.AddIfNotPresent(SystemProperty.ItemID.ToString());
            propertyNames.AddIfNotPresent(SystemProperty.VaultID.ToString());

            RevisionedItemBase item;
            if (category == BusinessObjectCategory.Document)
            {
                item = _explorerClient.GetDocumentRevision(viewDef.View.RepositoryName, viewDef.Schema.PreconditionID, itemId, null, propertyNames);
            }
            else
            {
                item = _explorerClient.GetObjectTagRevision(viewDef.View.RepositoryName, viewDef.Schema.PreconditionID, itemId, null, propertyNames);
            }

            if (item == null)
            {
                throw new EdmResourceNotFoundException(string.Format(_localization.GetString(category == BusinessObjectCategory.Document ? "Error_NotFoundRepositoryDocument" : "Error_NotFoundRepositoryAsset"), id));
            }

            // Unlike the join in GetItemById, these lookups ignore case.
            var docProp = item.Properties.FirstOrDefault(p => p.Name.Equals(SystemProperty.ItemID.ToString(), StringComparison.OrdinalIgnoreCase));
            var vaultProp = item.Properties.FirstOrDefault(p => p.Name.Equals(SystemProperty.VaultID.ToString(), StringComparison.OrdinalIgnoreCase));
            // A revision found without its ItemID or VaultID gets a separate "Source" message, so
            // callers can tell it apart from a missing item.
            if (docProp == null || vaultProp == null)
            {
                throw new EdmResourceNotFoundException(string.Format(_localization.GetString(category == BusinessObjectCategory.Document ? "Error_NotFoundRepositoryDocumentSource" : "Error_NotFoundRepositoryAssetSource"), id));
            }
            return $"{vaultProp.Value}.{docProp.Value}";
        }
    }
}
