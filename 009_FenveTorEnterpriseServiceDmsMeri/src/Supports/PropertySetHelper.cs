/*
 * Makes sure the repository environment holds the synchronization property set and its six
 * property definitions, creating only the parts that are missing so repeated calls leave existing
 * ones alone. CreateSynchronizationPropertySet creates the set first and then each definition.
 * CreatePropertyDef looks the set up again and throws if it is absent, so the set must exist
 * before any definition is added. The lookup helpers turn any exception into null, so a failed
 * lookup and a missing entry look the same to callers.
 */
using System;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.EnterpriseService.Common;
using FenveTor.EnterpriseService.Contracts.Dms;

namespace FenveTor.EnterpriseService.Dms.Meridian.Supports
{
    internal static class PropertySetHelper
    {
        /// <summary>
        /// Any failure while creating the set or a definition is rethrown as an
        /// InvalidProgramException, with the original exception kept as the inner exception. This
        /// includes the InvalidOperationException raised by CreatePropertyDef.
        /// </summary>
        internal static void CreateSynchronizationPropertySet(BCRepository repos)
        {
            try
            {
                // Create property set for meridian 
                CreatePropertySet(repos, Synchronization.SyncPropertySetName);

                // Each call fetches the set again by name and skips any definition that already
                // exists, so only the missing ones among the six are added.
                CreatePropertyDef(repos, Synchronization.SyncPropertySetName,
                            Synchronization.ShortPropertyNames.RevisionOption,
                            "Revision Options",
                            PropertyValueKind.pvkString);

                CreatePropertyDef(repos, Synchronization.SyncPropertySetName,
                           Synchronization.ShortPropertyNames.DeleteOption,
                           "Delete Options",
                           PropertyValueKind.pvkString);

                CreatePropertyDef(repos, Synchronization.SyncPropertySetName,
                            Synchronization.ShortPropertyNames.ContentOption,
                            "Content Options",
                            PropertyValueKind.pvkString);

                CreatePropertyDef(repos, Synchronization.SyncPropertySetName,
                            Synchronization.ShortPropertyNames.Modified,
                            "Modified",
                            PropertyValueKind.pvkBool);

                CreatePropertyDef(repos, Synchronization.SyncPropertySetName,
                           Synchronization.ShortPropertyNames.Failed,
                 "Failed",
                 PropertyValueKind.pvkBool);

                CreatePropertyDef(repos, Synchronization.SyncPropertySetName,
                           Synchronization.ShortPropertyNames.LastSynchronized,
                "Last Synchronized",
                PropertyValueKind.pvkDateTime);

            }
            catch (Exception ex)
            {
                throw new InvalidProgramException("Missing ExplorerSynchronization properties!", ex);
            }
        }

        static void CreatePropertySet(BCRepository repos, string propertySetName)
        {
            if (GetPropertySet(repos, propertySetName) == null)
            {
                // The new set's display name is the same string as its internal name.
                repos.Environment.NewPropertySet(propertySetName).DisplayName = propertySetName;
            }
        }


        static void CreatePropertyDef(BCRepository repos,
                                    string propertySetName,
                                    string propertyName,
                                    string displayName,
                                    PropertyValueKind type)
        {
            var set = GetPropertySet(repos, propertySetName);

            if (set != null)
            {
                // An existing definition is kept as it is, even if its type or display name
                // differs from the arguments. Changing the kind or label here does not update a
                // repository that already has the definition.
                if (GetPropertyDef(repos, propertySetName, propertyName) == null)
                {
                    BCPropertyDef prop = set.NewPropertyDef(propertyName);
                    prop.Type = type;
                    prop.DisplayName = displayName;
                }
            }
            else
            {
                throw new InvalidOperationException(string.Format("Meridian Property Set Not found. Set Name = {0}",
                     propertySetName));
            }
        }

        internal static BCPropertySet GetPropertySet(BCRepository repos, string propertySetName)
        {
            try
            {
                // Any exception from the indexer is returned as null, so callers treat a failed
                // lookup as an absent set.
                return repos.Environment.PropertySets[propertySetName];
            }
            catch (Exception)
            {
                return null;
            }
        }

        static BCPropertyDef GetPropertyDef(BCRepository repos, string propertySetName, string propertyDefName)
        {
            try
            {
                var set = repos.Environment.PropertySets[propertySetName];
                // Handles an indexer that returns null instead of throwing. Both cases end in
                // null.
                if (set == null)
                {
                    return null;
                }
                return set.PropertyDefs[propertyDefName];
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
