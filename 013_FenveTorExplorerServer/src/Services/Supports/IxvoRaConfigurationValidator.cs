/*
 * Builds, per repository, the sets of defined property names, type names and page names, and
 * checks a layout in two passes for each kind (document, object tag, area): first the pages'
 * properties, then the type-to-page mappings against that same layout's pages of that kind. Every
 * name comparison ignores case, and checking stops at the first fault.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages;

namespace FenveTor.ExplorerServer.Services
{
    /// <summary>
    /// Checks a repository layout against the repository's configuration: every property page
    /// must show only properties the repository defines, and every type mapping must name a known
    /// type and existing pages. The first fault found is thrown as an InvalidOperationException.
    /// </summary>
    public class IxvoRaConfigurationValidator
    {
        private readonly string _repositoryName;
        private readonly List<PropertyDefinition> _documentProperties;
        private readonly List<PropertyDefinition> _objectTagProperties;
        private readonly List<PropertyDefinition> _areaProperties;
        private readonly List<DocumentType> _documentTypes;
        private readonly List<ObjectTagType> _objectTagTypes;
        private readonly List<AreaType> _projectTypes;
        private readonly List<DocumentReferenceType> _documentReferenceTypes;
        private readonly List<ObjectTagReferenceType> _objectTagReferenceTypes;

        public IxvoRaConfigurationValidator(string repositoryName,
            List<PropertyDefinition> documentProperties, List<PropertyDefinition> objectTagProperties, List<PropertyDefinition> areaProperties,
            List<DocumentType> documentTypes, List<ObjectTagType> objectTagTypes, List<AreaType> projectTypes,
            List<DocumentReferenceType> documentReferenceTypes, List<ObjectTagReferenceType> objectTagReferenceTypes)
        {
            _repositoryName = repositoryName;
            // Null lists become empty ones, so a missing list never throws NullReferenceException;
            // any page or mapping that relies on it fails with an InvalidOperationException
            // instead.
            _documentProperties = documentProperties ?? new List<PropertyDefinition>();
            _objectTagProperties = objectTagProperties ?? new List<PropertyDefinition>();
            _areaProperties = areaProperties ?? new List<PropertyDefinition>();
            _documentTypes = documentTypes ?? new List<DocumentType>();
            _objectTagTypes = objectTagTypes ?? new List<ObjectTagType>();
            _projectTypes = projectTypes ?? new List<AreaType>();
            _documentReferenceTypes = documentReferenceTypes ?? new List<DocumentReferenceType>();
            _objectTagReferenceTypes = objectTagReferenceTypes ?? new List<ObjectTagReferenceType>();
        }

        /// <summary>
        /// hasDefaultConfiguration tells whether the layout maps no type to pages of its own, so
        /// that every type is shown with the default pages.
        /// </summary>
        public void ValidateRepositoryLayout(RepositoryLayoutConfiguration layout, out bool hasDefaultConfiguration)
        {
            if (layout == null)
            {
                throw new ArgumentNullException("layout");
            }

            // The names are compared only when both are non-empty, so an unnamed layout passes
            // against any repository, and "Main" matches "MAIN".
            if (!string.IsNullOrEmpty(layout.RepositoryName) && !string.IsNullOrEmpty(_repositoryName)
                && !string.Equals(layout.RepositoryName, _repositoryName, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(string.Format("The layout belongs to repository {0}, not to {1}.", layout.RepositoryName, _repositoryName));
            }

            // All three kinds' pages are checked before any mapping, so a layout with both a bad
            // page property and a bad mapping reports the property.
            ValidatePages("document", layout.DocumentPageSchemas, _documentProperties);
            ValidatePages("object tag", layout.ObjectTagPageSchemas, _objectTagProperties);
            ValidatePages("area", layout.AreaPageSchemas, _areaProperties);

            // Each kind's mappings are checked only against pages of the same kind, so a document
            // type mapped to the name of an object tag page fails.
            ValidateTypeMaps("document", layout.DocumentTypePageMapping, _documentTypes.Select(t => t.Name), layout.DocumentPageSchemas);
            ValidateTypeMaps("object tag", layout.ObjectTagTypePageMapping, _objectTagTypes.Select(t => t.Name), layout.ObjectTagPageSchemas);
            ValidateTypeMaps("area", layout.AreaTypePageMapping, _projectTypes.Select(t => t.Name), layout.AreaPageSchemas);

            // Reached only when every check passed; a single mapping of any kind makes the flag
            // false.
            hasDefaultConfiguration = layout.DocumentTypePageMapping.Count == 0
                && layout.ObjectTagTypePageMapping.Count == 0
                && layout.AreaTypePageMapping.Count == 0;
        }

        private static void ValidatePages(string kind, IEnumerable<PageSchemaBase> pages, List<PropertyDefinition> properties)
        {
            // Duplicate property names collapse into one entry. With no properties defined, any
            // page that shows a property fails, while a page that shows none still passes.
            var known = new HashSet<string>(properties.Select(p => p.Name), StringComparer.OrdinalIgnoreCase);
            foreach (var page in pages)
            {
                foreach (var shown in page.Properties)
                {
                    if (!known.Contains(shown.PropertyName))
                    {
                        throw new InvalidOperationException(string.Format("The {0} page {1} shows the unknown property {2}.", kind, page.Name, shown.PropertyName));
                    }
                }
            }
        }

        /// <summary>
        /// A mapping with an empty page list passes as long as its type is known; for example, the
        /// type name "Drawing" passes when the repository defines "drawing", while a mapping to the
        /// page "Extra" fails unless the layout has a page of that kind named "extra".
        /// </summary>
        private static void ValidateTypeMaps<TMap>(string kind, IEnumerable<TMap> maps, IEnumerable<string> typeNames, IEnumerable<PageSchemaBase> pages)
            where TMap : TypePropertyPageMap
        {
            var knownTypes = new HashSet<string>(typeNames, StringComparer.OrdinalIgnoreCase);
            var knownPages = new HashSet<string>(pages.Select(p => p.Name), StringComparer.OrdinalIgnoreCase);
            foreach (var map in maps)
            {
                if (!knownTypes.Contains(map.TypeName))
                {
                    throw new InvalidOperationException(string.Format("The {0} type {1} of the page mapping is unknown.", kind, map.TypeName));
                }

                foreach (var pageName in map.PropertyPageNames)
                {
                    if (!knownPages.Contains(pageName))
                    {
                        throw new InvalidOperationException(string.Format("The {0} type {1} is mapped to the unknown page {2}.", kind, map.TypeName, pageName));
                    }
                }
            }
        }
    }
}
