/*
 * Page schema that adds the reference type names to hide on screen.
 */
using System;
using System.Collections.Generic;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    [Serializable]
    public class ReferencePageSchema : PageSchemaBase
    {
        /// <summary>
        /// Ekranda gösterilmeyecek referanslarý tipleri
        /// </summary>
        public List<string> HiddenRefTypeNames
        {
            // Nothing here creates the list, so it stays null until assigned.
            get;
            set;
        }
    }
}
