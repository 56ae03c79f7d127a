using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Server;
using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Web.Api.Models.Common;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Meridian
{
    /// <summary>
    /// Vault operations shared by the Meridian facades: finding documents and assets, permissions,
    /// property definitions and values, references and the connection's user.
    /// </summary>
    public static class EdmHelpers
    {
        private const string PropertyTypePsObject = "psObject";
        private const string ViewRenditionPrivilege = "_DOCUMENT_VIEWRENDITION";

        /// <summary>
        /// Properties every item carries besides the view's columns; they are read but not shown
        /// as columns (the workflow comment is shown on its own).
        /// </summary>
        private static readonly string[] CustomPropertyNames =
        {
            "AMDocumentWorkFlowPropertySet._COMMENT"
        };

        /// <summary>Makes the connection act for the given user; the domain may be a machine name.</summary>
        public static void ImpersonateConnection(BCRepository repository, string userName, string domain)
        {
            repository.SetUser(string.IsNullOrEmpty(domain) ? userName : domain + "\\" + userName);
        }

        public static BCServiceProvider CreateServiceProvider(BCRepository repository)
        {
            return repository.CreateServiceProvider(BCServiceProviderType.ServiceProviderTypeClientAndServer);
        }

        /// <summary>True when the connection's user holds the privilege on the enclosure.</summary>
        public static bool HasPrivilege(BCRepository repository, string privilegeName, string enclosureId)
        {
            return repository.HasPrivilege(repository.User, enclosureId, privilegeName);
        }

        /// <summary>The document of the identifier; a missing id or a non-document is not found.</summary>
        public static BCDocument GetDocument(BCRepository repository, ItemIdentifier identity, ILocalizedValuesProvider localization)
        {
            BCFSObject fsObject = null;
            if (repository.FSObjectExists(identity.ItemId))
            {
                fsObject = repository.GetFSObject(identity.ItemId);
            }

            var document = fsObject as BCDocument;
            if (document == null)
            {
                throw new EdmResourceNotFoundException(string.Format(localization.GetString("Error_NotFoundDocument"), identity.ItemId, identity.SourceId));
            }
            return document;
        }

        public static DocumentPermissions GetDocumentPermissions(BCEnvironment environment, ItemIdentifier identity, ILocalizedValuesProvider localization)
        {
            using (var document = GetDocument(environment.Repository, identity, localization))
            {
                return GetDocumentPermissions(environment, document);
            }
        }

        /// <summary>
        /// What the connection's user may do with the document: content and redlines (annotations)
        /// from the document's access rights, the rendition from the view-rendition privilege.
        /// </summary>
        public static DocumentPermissions GetDocumentPermissions(BCEnvironment environment, BCDocument document)
        {
            var repository = environment.Repository;
            var viewRendition = HasPrivilege(repository, ViewRenditionPrivilege, document.ID);
            return new DocumentPermissions
            {
                View = true,
                ViewContent = document.CanViewContent,
                EditContent = document.CanEditContent,
                ViewRendition = viewRendition,
                EditRendition = viewRendition && document.CanEditContent,
                ViewAnnotations = document.CanViewRedlines,
                EditAnnotations = document.CanEditRedlines
            };
        }

        /// <summary>The transition of any workflow definition with the id; otherwise not found.</summary>
        public static BCWorkflowTransition GetDocumentWorkflowTransition(BCEnvironment environment, string transitionId, ILocalizedValuesProvider localization)
        {
            foreach (BCWorkflowDef workflowDef in environment.WorkflowDefinitions)
            {
                foreach (BCWorkflowTransition transition in workflowDef.WorkflowTransitions)
                {
                    if (string.Equals(transition.ID, transitionId, StringComparison.OrdinalIgnoreCase))
                        return transition;
                }
            }
            throw new EdmResourceNotFoundException(string.Format(localization.GetString("Error_NotFoundTransition"), transitionId));
        }

        /// <summary>
        /// The properties read for items: the view's columns, then each level's property of the
        /// view path (ViewPathOnly when not a column), then the custom properties. Without a view,
        /// the environment's default columns.
        /// </summary>
        public static List<MeridianPropertyDefinition> GetPropertyDefs(BCEnvironment environment, BCNavigationView view)
        {
            var result = new List<MeridianPropertyDefinition>();
            var columns = view != null && view.ColumnPropertyDefCollection != null
                ? view.ColumnPropertyDefCollection
                : environment.DefaultStoredPropertyDefCollection;
            if (columns != null)
            {
                foreach (BCPropertyDef propertyDef in columns)
                {
                    result.Add(ToDefinition(propertyDef, viewPathOnly: false, custom: false));
                }
            }

            if (view != null)
            {
                for (int i = 0; i < view.Levels.Count; i++)
                {
                    var levelProperty = view.Levels[i].Properties[0];
                    var existing = result.FirstOrDefault(x => x.FullName == levelProperty.FullName);
                    if (existing == null)
                    {
                        existing = ToDefinition(levelProperty, viewPathOnly: true, custom: false);
                        result.Add(existing);
                    }
                    existing.ViewPathIndex = i;
                }
            }

            foreach (var name in CustomPropertyNames)
            {
                if (result.Any(x => x.FullName == name))
                    continue;
                var propertyDef = FindPropertyDef(environment, name);
                result.Add(propertyDef != null
                    ? ToDefinition(propertyDef, viewPathOnly: false, custom: true)
                    : new MeridianPropertyDefinition { Id = name, FullName = name, DisplayName = name, Type = PropertyValueKind.PROPERTYTYPE_STRING, TypeName = typeof(string).Name, ViewPathIndex = -1, Custom = true });
            }
            return result;
        }

        /// <summary>The CLR type of values of a vault property type.</summary>
        public static Type MapPropertyType(PropertyValueKind kind)
        {
            switch (kind)
            {
                case PropertyValueKind.PROPERTYTYPE_BYTE:
                    return typeof(byte);
                case PropertyValueKind.PROPERTYTYPE_INT:
                    return typeof(int);
                case PropertyValueKind.PROPERTYTYPE_LONG:
                    return typeof(long);
                case PropertyValueKind.PROPERTYTYPE_SINGLE:
                    return typeof(float);
                case PropertyValueKind.PROPERTYTYPE_DOUBLE:
                    return typeof(double);
                case PropertyValueKind.PROPERTYTYPE_BOOLEAN:
                    return typeof(bool);
                case PropertyValueKind.PROPERTYTYPE_DATE:
                    return typeof(DateTime);
                case PropertyValueKind.PROPERTYTYPE_CURRENCY:
                    return typeof(decimal);
                case PropertyValueKind.PROPERTYTYPE_BLOB:
                    return typeof(byte[]);
                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// A property value as its property type: empty (null or DBNull) gives null, dates are
        /// given in UTC, other values are converted to the mapped type.
        /// </summary>
        public static object ConvertPropertyValue(PropertyValueKind kind, object value)
        {
            if (value == null || value is DBNull)
                return null;

            var type = MapPropertyType(kind);
            if (type == typeof(DateTime))
                return Utils.ToUniversalTime(Convert.ToDateTime(value, CultureInfo.InvariantCulture));
            if (value is IConvertible && type != typeof(byte[]))
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            return value;
        }

        /// <summary>The asset document with the global id, or null when the vault has none.</summary>
        public static AssetDocument GetAssetDocumentByGlobalId(BCRepository repository, string globalId, ILocalizedValuesProvider localization, string tagNumberPropertyName)
        {
            var documentId = repository.GetDocumentIDWithGlobalID(globalId);
            if (string.IsNullOrEmpty(documentId))
                return null;

            var document = repository.GetFSObject(documentId) as BCDocument;
            if (document == null)
                throw new EdmResourceNotFoundException(string.Format(localization.GetString("Error_NotFoundRepositoryAsset"), globalId));
            return ToAssetDocument(repository, document, tagNumberPropertyName);
        }

        /// <summary>The asset document whose tag number property equals the value, or null.</summary>
        public static AssetDocument GetAssetDocumentByTagNumber(BCRepository repository, string tagNumber, string tagNumberPropertyName)
        {
            var query = repository.NewSearchQuery();
            var filter = query.NewPropertyFilter();
            filter.Property = FindPropertyDef(repository.Environment, tagNumberPropertyName);
            filter.Operator = OperatorKind.OP_EQUALS;
            filter.Value = tagNumber;
            var document = repository.ExecuteQuery(query).FirstOrDefault();
            return document == null ? null : ToAssetDocument(repository, document, tagNumberPropertyName);
        }

        /// <summary>The asset document with the name (its display name), or null.</summary>
        public static AssetDocument GetAssetDocumentByTagName(BCRepository repository, string tagName, string namePropertyName, string tagNumberPropertyName)
        {
            var query = repository.NewSearchQuery();
            query.DisplayNameWildCard = tagName;
            var document = repository.ExecuteQuery(query)
                .FirstOrDefault(x => string.Equals(x.DisplayName, tagName, StringComparison.OrdinalIgnoreCase));
            return document == null ? null : ToAssetDocument(repository, document, tagNumberPropertyName);
        }

        /// <summary>The asset document at the vault path, or null.</summary>
        public static AssetDocument GetAssetDocumentByPath(BCRepository repository, string path, string tagNumberPropertyName)
        {
            if (!repository.FSObjectExists(path))
                return null;
            var document = repository.GetFSObject(path) as BCDocument;
            return document == null ? null : ToAssetDocument(repository, document, tagNumberPropertyName);
        }

        /// <summary>
        /// Creates a document of the type in the folder at the path, with the global id and the
        /// property values, and commits it.
        /// </summary>
        public static BCDocument CreateDocument(BCRepository repository, string name, string documentTypeName, string globalId, string folderPath, Dictionary<string, object> properties)
        {
            var folder = repository.GetFSObject(folderPath) as BCFolder;
            if (folder == null)
                throw new EdmResourceNotFoundException(folderPath);

            var documentType = repository.Environment.DocumentTypes.Cast<BCDocumentType>()
                .FirstOrDefault(x => string.Equals(x.Name, documentTypeName, StringComparison.OrdinalIgnoreCase));
            var document = repository.NewDocument(folder, documentType);
            document.DisplayName = name;
            document.GlobalID = globalId;
            foreach (var property in properties)
            {
                repository.SavePropertyValue(document, property.Key, property.Value);
            }
            repository.Commit();
            return document;
        }

        /// <summary>Writes the property values to the document and commits.</summary>
        public static void UpdateDocument(BCDocument document, Dictionary<string, object> properties, BCRepository repository)
        {
            foreach (var property in properties)
            {
                repository.SavePropertyValue(document, property.Key, property.Value);
            }
            repository.Commit();
        }

        public static bool DoesOutgoingRefExists(BCDocument source, string destinationId)
        {
            return source.OutgoingDocRefs().Cast<BCDocRef>()
                .Any(x => string.Equals(x.Destination.ID, destinationId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Adds a reference from the source document to the destination and commits.</summary>
        public static void CreateReference(BCDocument source, string destinationId, BCRepository repository)
        {
            source.NewDocRef(destinationId, null);
            repository.Commit();
        }

        private static AssetDocument ToAssetDocument(BCRepository repository, BCDocument document, string tagNumberPropertyName)
        {
            var names = new List<string>
            {
                tagNumberPropertyName,
                PropertyTypePsObject + "." + AssetProperties.TagStatus,
                PropertyTypePsObject + "." + AssetProperties.TagType,
                PropertyTypePsObject + "." + AssetProperties.TagDescription,
                PropertyTypePsObject + "." + AssetProperties.FunctionalLocation
            };
            var values = repository.LoadPropertyValues(document, names);
            var properties = new Dictionary<string, object>();
            for (int i = 0; i < names.Count; i++)
            {
                properties[names[i]] = values[i] is DBNull ? null : values[i];
            }
            return new AssetDocument { BcDocument = document, Properties = properties };
        }

        /// <summary>The property definition with the full name "Set.Name", or null.</summary>
        private static BCPropertyDef FindPropertyDef(BCEnvironment environment, string fullName)
        {
            var dot = fullName.IndexOf('.');
            if (dot < 0)
                return null;
            var setName = fullName.Substring(0, dot);
            var set = environment.PropertySets.Cast<BCPropertySet>()
                .FirstOrDefault(x => string.Equals(x.Name, setName, StringComparison.OrdinalIgnoreCase));
            return set?.GetPropertyDefWithName(fullName.Substring(dot + 1));
        }

        private static MeridianPropertyDefinition ToDefinition(BCPropertyDef propertyDef, bool viewPathOnly, bool custom)
        {
            return new MeridianPropertyDefinition
            {
                Id = propertyDef.ID,
                FullName = propertyDef.FullName,
                DisplayName = propertyDef.DisplayName,
                Type = propertyDef.Type,
                TypeName = MapPropertyType(propertyDef.Type).Name,
                ViewPathOnly = viewPathOnly,
                ViewPathIndex = -1,
                Custom = custom
            };
        }
    }
}
