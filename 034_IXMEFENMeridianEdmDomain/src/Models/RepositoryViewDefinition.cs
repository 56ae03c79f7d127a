/*
 * Gathers what a repository view needs in one object: the view, its main, related, result grid and
 * advanced search schemas, a sort definition, and two property definition lists, one for
 * property-based navigation.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.Results;

namespace IXMEFEN.MeridianEdm.Domain.Models
{
    [ExcludeFromCodeCoverage]
    public class RepositoryViewDefinition
    {
        public RepositoryView View { get; set; }

        public ViewSchemaBase Schema { get; set; }

        public ViewSchemaBase RelatedSchema { get; set; }

        public GridViewSchema ResultSchema { get; set; }

        public AdvancedSearchSchema SearchSchema { get; set; }

        public SortDefinition Sort { get; set; }

        public List<PropertyDefinition> PropertyDefinitions { get; set; }

        public List<PropertyDefinition> PropertyBasedNavigationDefinitions { get; set; }
    }
}
