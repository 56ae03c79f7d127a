using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    /// <summary>
    /// Dokuman altýnda bulunan dokumanlarýn listelendiði content sayfasýnýn config yapýsýný oluþturmaktadýr.
    /// </summary>
    [Serializable]
    public class DocumentContentPageSchema : PageSchemaBase
    {
        /// <summary>
        /// Page schema for the content page that lists documents found under a document; it adds no
        /// fields.
        /// </summary>
        public DocumentContentPageSchema()
            : base()
        {

        }
    }
}
