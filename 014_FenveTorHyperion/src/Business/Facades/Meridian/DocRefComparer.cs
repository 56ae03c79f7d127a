/*
 * Orders DocumentReference items by document name for a sort request, reversing the result for
 * descending order.
 */
using System;
using System.Collections.Generic;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.Localizations;

namespace FenveTor.Hyperion.Business.Facades.Meridian
{
    internal class DocRefComparer:IComparer<DocumentReference>
    {        
        private readonly SortItem sortItem;
        public DocRefComparer(SortItem sortItem)
        {           
            this.sortItem = sortItem;
        }
        public int Compare(DocumentReference dr1, DocumentReference dr2)
        {
            int result = 0;

            // Only "Name" is recognised; any other property leaves result 0, so all items compare
            // equal. Names compare under the current culture.
            if (sortItem.PropertyName == "Name")
                result = dr1.Document.Name.CompareTo(dr2.Document.Name);

            // If is SortOrder.Descending reverse the result
            if (sortItem.Order == SortOrder.Descending)
                result = -result;

            return result;
        }
    }
}
