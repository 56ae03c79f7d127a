// Stand-in for the COM type library BCPropStorage (interop assembly FenveTor.IxvoRa.Interop.BCPropStorage): the property-storage reader and its table.
namespace FenveTor.IxvoRa.Interop.BCPropStorage
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Reads the property table that a drawing link keeps in a stream of the document. The stand-in
    /// reads a managed stream of text lines "layout name=tab order"; the native binary layout of the
    /// stream is not known here.
    /// </summary>
    public partial class CBCPropStorage
    {
        public CBCPSTable ReadProperties(object stream)
        {
            CBCPSTable table = new CBCPSTable();
            Stream source = stream as Stream;
            if (source == null)
            {
                return table;
            }
            StreamReader reader = new StreamReader(source);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int separator = line.IndexOf('=');
                long order;
                if (separator > 0 && Int64.TryParse(line.Substring(separator + 1).Trim(), out order))
                {
                    table.SetTabOrder(line.Substring(0, separator).Trim(), order);
                }
            }
            return table;
        }
    }

    /// <summary>The layouts of a drawing with their sheet tab order.</summary>
    public partial class CBCPSTable
    {
        private readonly Dictionary<string, long> _tabOrders = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);

        internal void SetTabOrder(string layoutName, long order)
        {
            _tabOrders[layoutName] = order;
        }

        /// <summary>The tab order of the named layout; -1 when the table does not hold it.</summary>
        public long get_TabOrderByLayoutName(string layoutName)
        {
            long order;
            return layoutName != null && _tabOrders.TryGetValue(layoutName, out order) ? order : -1;
        }
    }
}
