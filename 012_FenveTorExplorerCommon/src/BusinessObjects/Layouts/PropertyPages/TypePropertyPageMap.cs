using System;
using System.Collections.ObjectModel;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    /// <summary>
    /// Base of the type-to-page maps. TypeName selects the object type, and PropertyPageNames gives
    /// the pages to show for it.
    /// </summary>
    [Serializable]
    public abstract class TypePropertyPageMap : BusinessEntity
    {
        /// <summary>
        /// Ýçerik ekranýnda sekmeler hangi konfigurasyon üzerinden yürütülecek.
        /// </summary>
        public string TypeName
        {
            get;
            set;
        }

        /// <summary>
        /// Propertyler listesini temsil eder.
        /// </summary>
        public Collection<string> PropertyPageNames
        {
            get
            {
                return _propertyPageNames;
            }
        }
        /// <summary>
        /// Created at construction so the get-only property is never null and deserialization can
        /// add to it.
        /// </summary>
        private Collection<string> _propertyPageNames = new Collection<string>();
    }
}
