/*
 * Turns one item into a row of values, one per column definition, by calling each definition's
 * extractor with the item and the worker input.
 */
using System;
using System.Collections.Generic;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Meridian.Support;

namespace FenveTor.MeridianToExplorer.Meridian.Readers
{
    public static class FsObjectReader
    {
        /// <summary>
        /// Returns an array the same length as columnsDefs, where a definition with no extractor
        /// yields null at its position. For example, three definitions whose middle extractor is
        /// null give [a, null, c].
        /// </summary>
        public static IEnumerable<object> ReadRow<T>(T item, WorkerInput workerInput, IReadOnlyList<PropertyColumnDefinition<T>> columnsDefs)
        {
            var row = new object[columnsDefs.Count];
            for (var index = 0; index < columnsDefs.Count; index++)
            {
                var extractor = columnsDefs[index].Extractor;
                row[index] = null;
                if (extractor != null)
                {
                    row[index] = extractor(item, workerInput);
                }
            }
            return row;
        }
    }

    public class PropertyColumnDefinition<T>
    {
        /// <summary>
        /// Pairs the output column description with the function that reads its value from an item.
        /// </summary>
        public PropertyColumnDefinition(string columnName, DataType dataType, Func<T, WorkerInput, object> extractor)
        {
            DataColumn = new DColumn(columnName, dataType, 0);
            Extractor = extractor;
        }
        public DColumn DataColumn { get; set; }
        public Func<T, WorkerInput, object> Extractor { get; set; }
    }
}
