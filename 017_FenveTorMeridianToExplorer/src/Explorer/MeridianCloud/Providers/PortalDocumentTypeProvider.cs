/*
 * Looks up portal document types by their Meridian internal name. The full list is loaded from the
 * lookup-list DAO on first use and cached for the provider's lifetime. Keys are trimmed and
 * lower-cased, so lookups ignore case and surrounding spaces. When two items share a key, the
 * first one loaded wins. An unknown name throws, and so does an empty list, which signals that
 * document types have not been synchronised yet.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists;
using FenveTor.EnterpriseService.Data.LookupLists;
using FenveTor.EnterpriseService.ServerUtility.Persistance;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    internal class PortalDocumentTypeProvider : IPortalDocumentTypeProvider
    {
        //Key is Meridian InternalName
        private readonly Dictionary<string, DocumentTypeItem> _portalDocumentTypes = new Dictionary<string, DocumentTypeItem>();

        public DocumentTypeItem GetPortalDocumentType(string docTypeName)
        {
            BuildDocumentTypeList();

            // Example: "  Drawing " becomes "drawing". A null name gives a null key, which makes
            // ContainsKey throw ArgumentNullException.
            string key = ToKey(docTypeName);
            if (_portalDocumentTypes.ContainsKey(key))
            {
                return _portalDocumentTypes[key];
            }

            throw new Exception("PortalDocumentTypeProvider: Unknown docTypeName : " + docTypeName);
        }

        private void BuildDocumentTypeList()
        {
            // An empty dictionary serves as the not-loaded marker, so a load that failed or
            // returned nothing is tried again on the next call.
            if (_portalDocumentTypes.Keys.Count > 0)
            {
                return;
            }

            var log = new StringBuilder();

            try
            {
                log.AppendLine("BuildDocumentTypeList");
                log.AppendLine();

                PersistanceHelper.GetDao<DbLookupListsDao>().GetDocumentTypes().ForEach(p =>
                {
                    var key = ToKey(p.DocumentTypeInternalName);

                    log.AppendLine($"> InternalName={key} Id={p.M360DocumentTypeId}");

                    if (!_portalDocumentTypes.ContainsKey(key))
                    {
                        _portalDocumentTypes.Add(key, p);
                    }
                });
            }
            catch (Exception exception)
            {
                LogFacade.WriteError(exception);
                throw;
            }
            finally
            {
                // The load log is written even when the DAO call throws, which shows how far the
                // load got.
                LogFacade.WriteInformation(log);
            }

            // Throws after a load that found no types, so callers cannot mistake an empty list for
            // an unknown name.
            if (_portalDocumentTypes.Keys.Count == 0)
            {
                throw new Exception("Failed to get PortalDocumentTypes. DocumentType synchronization must run first.");
            }
        }

        private static string ToKey(string value)
        {
            return value?.Trim().ToLowerInvariant();
        }
    }
}
