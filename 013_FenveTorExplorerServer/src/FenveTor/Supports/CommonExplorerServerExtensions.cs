using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.Explorer.Common;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.Supports
{
	public static class CommonExplorerServerExtensions
	{
		public static void SetPropertyValue(this ItemBase item, SystemProperty property, object value)
		{
			// Names match ordinal and ignoring case, so an existing entry keeps its stored casing.
			// Only the first match is updated if several differ only by case.
			var found = item.Properties.FirstOrDefault(p => p.Name.Equals(property.ToString(), StringComparison.OrdinalIgnoreCase));
			if (found != null)
			{
				found.Value = value;
				return;
			}

			// New entries take the enum member name exactly as ToString produces it.
			item.Properties.Add(new Property { Name = property.ToString(), Value = value });
		}

		///<summary>
		///	Attempts to locate a 'PropertyDefinition' in the collection supplied.
		///	(Internal use only.)
		///</summary>
		/// <param name = "propertyDefinitions">Collection of definitions</param>
		///<param name = "propertyName">Name of property to find</param>
		///<returns>Property Definition instance.</returns>
		public static DbPropertyDefinition GetPropertyDefinition(this DbPropertyDefinitionCollection propertyDefinitions, string propertyName)
		{
			var found = SingleOrDefaultPropertyDefinition(propertyDefinitions, propertyName);
			if (found == null)
			{
				// This overload throws InvalidOperationException when the name is missing, while
				// the List overload throws ArgumentException. Callers catching by type must tell
				// them apart.
				throw new InvalidOperationException(string.Format("Property {0} is invalid.", propertyName));
			}

			return found;
		}

		public static PropertyDefinition GetPropertyDefinition(this List<PropertyDefinition> propertyDefinitions, SystemProperty property)
		{
			return propertyDefinitions.GetPropertyDefinition(property.ToString());
		}

		public static PropertyDefinition GetPropertyDefinition(this List<PropertyDefinition> propertyDefinitions, string propertyName)
		{
			var found = propertyDefinitions.FirstOrDefault(p => p.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
			if (found != null)
			{
				return found;
			}

			throw new ArgumentException("Property not found: " + propertyName + " ");
		}

		public static DbPropertyDefinition GetPropertyDefinition(this DbPropertyDefinitionCollection propertyDefinitions, SystemProperty property)
		{
			return propertyDefinitions.GetPropertyDefinition(property.ToString());
		}

		public static bool TryFindPropertyDefinition(this DbPropertyDefinitionCollection propertyDefinitions, String propertyName, out DbPropertyDefinition propertyDefinition)
		{
			// A missing name gives false and a null out value instead of an exception.
			propertyDefinition = SingleOrDefaultPropertyDefinition(propertyDefinitions, propertyName);
			return (propertyDefinition != null);
		}

		/// <summary>
		/// Find a Property type from collection
		/// </summary>
		/// <param name="collection">Collection to search</param>
		/// <param name="propertyName">Property name to find</param>
		/// <returns>a Property type</returns>
		public static DbPropertyDefinition SingleOrDefaultPropertyDefinition(this DbPropertyDefinitionCollection collection, String propertyName)
		{
			return collection.GetSingleOrDefault(propertyName);
		}

		///<summary>
		/// Find the specified ItemType in the collection of ItemTypes.
		/// (Internal use only.)
		///</summary>
		/// <param name="types">Types collection</param>
		/// <param name="typeName">The Type name to find</param>
		/// <returns>A 'Type' instance if found, null if not</returns>
		public static T SingleOrDefaultItemType<T>(this List<T> types, string typeName) where T : DbItemType
		{
			// SingleOrDefault throws if more than one type matches the name, rather than picking
			// one.
			return types.SingleOrDefault(p => p.Name.CompareCultureInvariantIgnoreCase(typeName));
		}

		public static void RemovePropertyValue(this ItemBase item, SystemProperty property)
		{
			// Removes only the first case-insensitive match; other entries whose names differ only
			// by case stay.
			var found = item.Properties.FirstOrDefault(p => p.Name.Equals(property.ToString(), StringComparison.OrdinalIgnoreCase));
			if (found != null)
			{
				item.Properties.Remove(found);
			}
		}

		///<summary>
		///	Gets the requested property value
		///</summary>
		/// <param name = "item">Source document or instance</param>
		/// <param name = "property">Property to find</param>
		///<returns>A <see cref = "String" /> property value</returns>
		public static string GetPropertyValueID(this ItemBase item, SystemProperty property)
		{
			var value = item.GetPropertyValue<object>(property.ToString());
			// A null value gives an empty string. A missing property still throws from
			// GetPropertyValue.
			return (value == null) ? string.Empty : value.ToString();
		}

		///<summary>
		///	Gets the requested property value
		///</summary>
		/// <param name = "item">Source document or instance</param>
		/// <param name = "property">Property to find</param>
		///<returns>A 'String' property value</returns>
		public static string GetPropertyValueString(this ItemBase item, SystemProperty property)
		{
			// The value is cast, not converted, so a non-string value throws InvalidCastException.
			return item.GetPropertyValue<string>(property.ToString());
		}

		///<summary>
		///	Gets the requested property value
		///</summary>
		/// <param name = "item">Source document or instance</param>
		/// <param name = "property">Property to find</param>
		///<returns>A 'Int32' property value</returns>
		public static Int32 GetPropertyValueInt32(this ItemBase item, SystemProperty property)
		{
			var found = item.Properties.FirstOrDefault(p => p.Name.Equals(property.ToString(), StringComparison.OrdinalIgnoreCase));
			if (found != null)
			{
				// Parses the value's text, so a string "42" or a boxed Int64 of 42 both give 42.
				// "4.2" throws FormatException and out-of-range text throws OverflowException. A
				// null value gives 0.
				return found.Value == null ? 0 : Int32.Parse(found.Value.ToString());
			}

			throw new ArgumentException(string.Format("Property not found: {0}", property.ToString()));
		}

		///<summary>
		///	Gets the requested property value
		///</summary>
		/// <param name = "item">Source document or instance</param>
		/// <param name = "property">Property to find</param>
		///<returns>A 'Int64' property value</returns>
		public static Int64 GetPropertyValueLong(this ItemBase item, SystemProperty property)
		{
			var found = item.Properties.FirstOrDefault(p => p.Name.Equals(property.ToString(), StringComparison.OrdinalIgnoreCase));
			if (found != null)
			{
				return found.Value == null ? 0 : Int64.Parse(found.Value.ToString());
			}

			throw new ArgumentException(string.Format("Property not found: {0}", property.ToString()));
		}

		///<summary>
		///	Gets the requested property value
		///</summary>
		/// <param name = "item">Source document or instance</param>
		/// <param name = "property">Property to find</param>
		///<returns>A nullable 'Int32' property value</returns>
		public static Int32? GetNullablePropertyValueInt32(this ItemBase item, SystemProperty property)
		{
			var value = item.GetPropertyValue<object>(property.ToString());
			// Only a boxed Int32 yields a value. A boxed Int64 or the string "5" gives null,
			// unlike GetPropertyValueInt32, which parses.
			if (value is Int32)
			{
				return (Int32)value;
			}

			return null;
		}

		///<summary>
		///	Gets the requested property value
		///</summary>
		/// <param name = "item">Source document or instance</param>
		/// <param name = "property">Property to find</param>
		///<returns>A 'Boolean' property value</returns>
		public static Boolean GetPropertyValueBool(this ItemBase item, SystemProperty property)
		{
			// A null value gives false. A boxed non-bool throws, because unboxing needs the exact
			// type.
			return item.GetPropertyValue<bool>(property.ToString());
		}

		///<summary>
		///	Gets the requested property value
		///</summary>
		/// <param name = "item">Source document or instance</param>
		/// <param name = "property">Property to find</param>
		///<returns>A 'DateTime' property value</returns>
		public static DateTime GetPropertyValueDateTime(this ItemBase item, SystemProperty property)
		{
			// A null value gives default(DateTime), which is DateTime.MinValue.
			return item.GetPropertyValue<DateTime>(property.ToString());
		}

		///<summary>
		///	Gets the requested property value
		///</summary>
		/// <param name = "item">Source document or instance</param>
		/// <param name = "property">Property to find</param>
		///<returns>A 'DateTime' property value</returns>
		public static DateTime? GetNullablePropertyValueDateTime(this ItemBase item, SystemProperty property)
		{
			var value = item.GetPropertyValue<object>(property.ToString());
			// Only a boxed DateTime yields a value; a date held as text gives null.
			if (value is DateTime)
			{
				return (DateTime)value;
			}

			return null;
		}

		///<summary>
		///	Gets the requested property value
		///</summary>
		/// <param name = "item">Source document or instance</param>
		/// <param name = "property">Property to find</param>
		///<returns>So implementing objects designated T</returns>
		static T GetPropertyValue<T>(this ItemBase item, SystemProperty property)
		{
			return item.GetPropertyValue<T>(property.ToString());
		}

		/// <summary>
		/// Gets the requested property value Enum[T].
		/// </summary>
		/// <typeparam name="T">enum type.</typeparam>
		/// <param name="item">The <see cref="ItemBase"/> holding the properties.</param>
		/// <param name="property">The <see cref="SystemProperty"/> to find.</param>
		/// <returns>Enum instance.</returns>
		public static T GetPropertyValueEnum<T>(this ItemBase item, SystemProperty property) where T : struct, IConvertible
		{
			// The struct and IConvertible constraints also admit int and other primitives, so the
			// enum check has to happen at runtime.
			if (!typeof(T).IsEnum)
			{
				throw new ArgumentException("T must be an enumerated type");
			}

			var value = item.GetPropertyValue<object>(property.ToString());
			if (value != null)
			{
				// Text is parsed ignoring case, so "active" matches member Active. A boxed number
				// becomes text such as "3", which Enum.Parse accepts even when no member has that
				// value.
				return (value is T) ? (T)value : (T)Enum.Parse(typeof(T), value.ToString(), true);
			}

			// A null value gives the enum's zero value, whether or not a member is defined for it.
			return default(T);
		}

		///<summary>
		///	Gets the requested property value
		///</summary>
		/// <param name = "item">Source document or instance</param>
		/// <param name = "propertyName">Property name to find</param>
		///<returns>So implementing objects designated T</returns>
		public static T GetPropertyValue<T>(this ItemBase item, string propertyName)
		{
			var found = item.Properties.FirstOrDefault(p => p.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
			if (found != null)
			{
				// The direct cast unboxes, so a boxed int read as long throws
				// InvalidCastException. A null value gives default(T).
				return found.Value == null ? default(T) : (T)found.Value;
			}

			// Throwing here keeps a missing property distinct from one whose value is null.
			throw new ArgumentException(string.Format("Property not found: {0}", propertyName));
		}

		/// <summary>
		/// Add <see cref="List[System.String]"/> if it was not present.
		/// </summary>
		/// <param name="list">The list to add <paramref name="value"/> into.</param>
		/// <param name="value">This string to add into <paramref name="list"/></param>
		public static void AddIfNotPresent(this List<String> list, String value)
		{
			// Null or blank values are skipped. The comparison ignores case, so "Title" blocks
			// "TITLE" and the first casing stays.
			if (!String.IsNullOrWhiteSpace(value) && !list.Any(p => p.Equals(value, StringComparison.OrdinalIgnoreCase)))
			{
				list.Add(value);
			}
		}

		/// <summary>
		/// Add <see cref="String"/> if it was not present.
		/// </summary>
		/// <param name="list">The list to add <paramref name="value"/> into.</param>
		/// <param name="value">This <see cref="FenveTor.Explorer.Common.BusinessObjects.SystemProperty"/> to add into <paramref name="list"/></param>
		public static void AddIfNotPresent(this List<String> list, SystemProperty value)
		{
			list.AddIfNotPresent(value.ToString());
		}
	}
}
