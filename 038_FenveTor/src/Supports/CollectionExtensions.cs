/*
 * Adds bulk-add and first-match lookup to Collection<T>, both walking items in order through the
 * collection's own Add and enumerator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FenveTor.Supports
{
	public static class CollectionExtensions
	{
		public static void AddRange<T>(this Collection<T> collection, IEnumerable<T> values)
		{
			foreach (var value in values)
			{
				collection.Add(value);
			}
		}

		public static T Find<T>(this Collection<T> collection, Predicate<T> predicate)
		{
			foreach (var value in collection)
			{
				if (predicate(value))
					return value;
			}
			// No match, or an empty collection, yields default(T), so this result cannot be told
			// apart from a matching null or zero item.
			return default;
		}
	}
}
