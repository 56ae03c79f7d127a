// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): the property filters of document and folder search queries, matched against the property values the in-memory vault holds.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// A document or folder search query: it keeps what is set on it, the area it is limited to, its
    /// property filters, each made by NewPropertyFilter (which adds it to the query's filters), and
    /// the document types added to its document type filters.
    /// </summary>
    internal sealed class VaultSearchQuery : VaultObjectHandler
    {
        private readonly List<object> _filters = new List<object>();
        private readonly List<object> _documentTypes = new List<object>();

        public object NewPropertyFilter(string name)
        {
            var filter = new VaultObjectHandler();
            filter["Name"] = name;
            object created = VaultObjectHandler.Create(filter, "IAMPropertyFilter");
            lock (_filters) _filters.Add(created);
            return created;
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection get_PropertyFilters()
        {
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection)VaultObjectHandler.Create(new Filters(_filters), @"IAMTableViewCollection\d*", "AMTableViewCollection");
        }

        public FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection get_DocumentTypeFilters()
        {
            return (FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection)VaultObjectHandler.Create(new Filters(_documentTypes), @"IAMTableViewCollection\d*", "AMTableViewCollection");
        }

        /// <summary>Whether a document type is one of the document type filters; without any, every type is.</summary>
        internal static bool MatchesType(FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection documentTypes, object documentType)
        {
            int count = documentTypes == null ? 0 : documentTypes.Count();
            for (int i = 0; i < count; i++)
            {
                object key = i;
                if (documentTypes.Item(ref key) == documentType) return true;
            }
            return count == 0;
        }

        public void LimitSearchArea(int areaLimit, string folderPath)
        {
            this["SearchAreaLimit"] = areaLimit;
            this["SearchFolderPath"] = folderPath;
        }

        /// <summary>
        /// Whether an object's values (by full property name) pass the filters: all of them, or any
        /// of them when the query is LogicalOR; without filters every object passes.
        /// </summary>
        internal static bool Matches(FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection filters, bool logicalOR, Func<string, object> valueOf)
        {
            int count = filters == null ? 0 : filters.Count();
            for (int i = 0; i < count; i++)
            {
                object key = i;
                bool match = Matches((IAMPropertyFilter)filters.Item(ref key), valueOf);
                if (match == logicalOR) return match;
            }
            return !logicalOR || count == 0;
        }

        /// <summary>
        /// Whether the value of the filter's property compares to the filter's value by its operator
        /// (an empty or unset value reads as ""; text compares without regard to case).
        /// </summary>
        private static bool Matches(IAMPropertyFilter filter, Func<string, object> valueOf)
        {
            FenveTor.IxvoRa.Interop.AMOm.DAMPropertyDef2 property = filter.Property;
            if (property == null)
                throw new System.Runtime.InteropServices.COMException("The property filter has no property.", unchecked((int)0x80070057));
            string text = Convert.ToString(valueOf(((FenveTor.IxvoRa.Interop.AMOm.IAMPropertySet)property.PropertySet).Name + "." + property.Name), CultureInfo.InvariantCulture) ?? string.Empty;
            string wanted = Convert.ToString(filter.Value, CultureInfo.InvariantCulture) ?? string.Empty;
            switch (filter.Operator)
            {
                case 1: // equal
                    return string.Equals(text, wanted, StringComparison.OrdinalIgnoreCase);
                case 6: // not equal
                    return !string.Equals(text, wanted, StringComparison.OrdinalIgnoreCase);
                case 7: // like: % any run of characters, _ one character
                    return Regex.IsMatch(text, "^" + Regex.Escape(wanted).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                case 9: // empty
                    return text.Length == 0;
                default:
                    throw new NotSupportedException("The property filter operator " + filter.Operator + " is not kept by the in-memory stand-in of the vault server.");
            }
        }

        /// <summary>The filters of a query (IAMTableViewCollection), indexed from 0; adding one it holds keeps it once.</summary>
        private sealed class Filters : VaultObjectHandler
        {
            private readonly List<object> _items;

            public Filters(List<object> items)
            {
                _items = items;
            }

            public int Count() { lock (_items) return _items.Count; }
            public object Item(ref object Key) { lock (_items) return _items[Convert.ToInt32(Key)]; }

            public void Add(ref object Item, ref object Key, ref object Before, ref object After)
            {
                lock (_items) if (!_items.Contains(Item)) _items.Add(Item);
            }
        }
    }
}
