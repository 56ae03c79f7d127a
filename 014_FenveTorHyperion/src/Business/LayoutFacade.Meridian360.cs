namespace FenveTor.Hyperion.Business
{
    using System.Collections.Generic;
    using System.Linq;

    using FenveTor.Explorer.Common.BusinessObjects.Layouts;

    public static partial class LayoutFacade
    {
        /// <summary>
        /// The enabled views of all repositories' production layouts, as the clients are offered them.
        /// </summary>
        public static List<RepositoryView> GetAllClientViewSchemas()
        {
            return GetRepositoryViews().ToList();
        }
    }
}
