using System;
using System.Linq;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
	/// <summary>
	/// Helper class to create and read publish options string using the format "_option_<option argument>_"
	/// Switches are read anywhere in the PublishOptions string.  The last instance of the switch read is used.
	/// A switch with no corresponding option argument is read with '_<' and '>_' which consumes the last space
	/// before the next switch. If _ is used as the last character of the PublishOptions string, it must be doubled up to __.
	/// </summary> 
	public static class PublishOptionsHelper
	{
		/// <summary>
		/// Adds a publish option to the existing publish options string.
		/// </summary>
		/// <param name="publishOptions">Publish Option string to add option to</param>
		/// <param name="optionName">Option name enum value</param>
		/// <param name="optionValue">Optional string value, use null for switches</param>
		public static string AddPublishOption(string publishOptions, PublishOption optionName, string optionValue = null)
		{
			// A null options string is treated as empty, so the result never begins with "null".
			publishOptions = publishOptions ?? string.Empty;
			optionValue = optionValue ?? string.Empty;

			// A value holding a delimiter would end the value early when read back, so it is
			// rejected before anything is written.
			if (optionValue.Contains("_<") || optionValue.Contains(">_"))
				throw new ArgumentException("Invalid publish option");

			//Remove existing options value if exists
			var strTemp = RemovePublishOption(publishOptions, optionName);

			//Add new option and value (if supplied)
			return string.Format("{0}_{1}_{2}", strTemp, optionName.ToString(), StringEx.IsNullOrWhiteSpace(optionValue) ? string.Empty : string.Format("<{0}>_", optionValue));
		}

		/// <summary>
		/// Retrieves a publish option value.
		/// </summary>
		/// <param name="publishOptions">Publish Option string to parse</param>
		/// <param name="optionName">Publish Option value</param>
		/// <param name="optionValue">out, value of option</param>
		/// <returns>true if option found, false if not found</returns>
		public static bool GetPublishOption(string publishOptions, PublishOption optionName, out string optionValue)
		{
			publishOptions = publishOptions ?? string.Empty;
			optionValue = string.Empty;

			var strPublishOption = string.Format("_{0}_", optionName.ToString());
			// The match ignores case, and only the first occurrence is read.
			int p = publishOptions.IndexOf(strPublishOption, StringComparison.OrdinalIgnoreCase); //-V205
			if (p < 0) return false;

			int optionValueBegin = publishOptions.IndexOf("_<", p);
			// A value counts only if "_<" begins at the closing underscore of this switch;
			// otherwise the "_<" belongs to a later option and the switch has no value.
			if (optionValueBegin > 0 && optionValueBegin == p + strPublishOption.Length - 1)
			{
				optionValueBegin = optionValueBegin + "_<".Length;
				int optionValueEnd = publishOptions.IndexOf(">_", optionValueBegin) - optionValueBegin;
				// An empty "<>" or a missing ">_" leaves the value empty, but the option still
				// reports as found.
				if (optionValueEnd > 0)
					optionValue = publishOptions.Substring(optionValueBegin, optionValueEnd);
			}
			// A switch with no value still returns true.
			return true;
		}

		/// <summary>
		/// Same lookup as GetPublishOption without reading any value.
		/// </summary>
		public static bool HasPublishOption(string publishOptions, PublishOption optionName)
		{
			publishOptions = publishOptions ?? string.Empty;

			var strPublishOptionName = string.Format("_{0}_", optionName.ToString());
			int p = publishOptions.IndexOf(strPublishOptionName, StringComparison.OrdinalIgnoreCase); //-V205

			if (p < 0)
				return false;

			return true;
	
		}

		/// <summary>
		/// Determines whether there is a publish option present.
		/// </summary>
		/// <param name="publishOptions">Publish Option string to parse</param>
		/// <param name="optionName">Publish Option value</param>
		/// <returns>true if is publish option present, false otherwise</returns>
		public static bool GetPublishOption(string publishOptions, PublishOption optionName)
		{
			string strValue = string.Empty;
			return GetPublishOption(publishOptions, optionName, out strValue);
		}

		/// <summary>
		/// Gets the value of the specified publish option.
		/// </summary>
		/// <param name="publishOptions">The publish options.</param>
		/// <param name="optionName">Name of the option.</param>
		/// <returns>string</returns>
		public static string GetPublishOptionString(string publishOptions, PublishOption optionName)
		{
			string result = string.Empty;
			GetPublishOption(publishOptions, optionName, out result);
			return result;
		}
        

		/// <summary>
		/// Retrieves a publish option that has a value where
		/// the value is an Enum.
		/// </summary>
		/// <param name="publishOptions">Publish Option string to parse</param> 
		/// <param name="optionName">Publish Option value</param>
		/// <param name="defaultValue">Default Enum</param>
		/// <returns>Parsed Enum</returns>
		public static T GetPublishOption<T>(string publishOptions, PublishOption optionName, T defaultValue) where T : struct, IConvertible
		{
			if (!typeof(T).IsEnum)
				throw new ArgumentException("T must be an enumerated type");

			// An empty string cannot hold the option, so the default is returned at once.
			if (string.IsNullOrEmpty(publishOptions))
				return defaultValue;

			T result = defaultValue;
			string strValue = string.Empty;
			if (GetPublishOption(publishOptions, optionName, out strValue))
			{
				result = ParseEnumValue(strValue, defaultValue);
			}

			return result;
		}

		/// <summary>
		/// Removes the specified publish option.
		/// </summary>
		/// <param name="publishOptions">Publish Option string to remove an option from</param>
		/// <param name="optionName">Publish Option value to remove</param>
		/// <returns>The updated publish options string</returns>
		public static string RemovePublishOption(string publishOptions, PublishOption optionName)
		{
			if (string.IsNullOrEmpty(publishOptions))
				return string.Empty;

			var strTemp = publishOptions;
			string strOption = string.Format("_{0}_", optionName.ToString());
			int p = publishOptions.IndexOf(strOption, StringComparison.OrdinalIgnoreCase); //-V205
			if (p >= 0)
			{
				// contains a switch
				int qp = strOption.Length; //Length of "_SWITCH_"
				strOption = publishOptions.Substring(p, qp);
				// A '<' just after the switch means a value follows, and the whole
				// "_Name_<value>_" span is removed.
				if (publishOptions.Length > p + qp && publishOptions[p + qp] == '<')
				{
					//Switch with value, remove everything up to next end of option
					int qpOptionEnd = strTemp.IndexOf(">_", p);
					strOption = publishOptions.Substring(p, qpOptionEnd - p + ">_".Length);
				}
					
				// Replace removes every exact copy of the matched text, not only the first.
				strTemp = strTemp.Replace(strOption, string.Empty);
			}
			return strTemp;
		}

		/// <summary>
		/// Parses the string value, handles underlying type coverted to int and or hex string.
		/// </summary> 
		/// <param name="value">Enum value (Enum, string, or int)</param> 
		/// <param name="defaultValue">The default Enum value</param>
		/// <returns>The parsed value as an Enum type</returns>
		/// <exception cref="System.ArgumentException">T must be an enumerated type</exception>
		public static T ParseEnumValue<T>(object value, T defaultValue) where T : struct
		{
			if (!typeof(T).IsEnum)
				throw new ArgumentException("T must be an enumerated type");

			if (value == null)
				return defaultValue;

			//Nested enum, TypeConverter is not going to handle this, try an parse explicitly.
			if (value is string)
			{
				T result = defaultValue;
				if (Enum.TryParse(value.ToString(), true, out result))
					return result;

				return defaultValue;
			}

			//converting numeric value to enum, handle underlying value (for example "DriverName = 0x0")
			try
			{
				// Any other type is converted to int and cast, so a number with no named member
				// still becomes an enum value.
				int convertedValue = Convert.ToInt32(value);
				return (T)Enum.ToObject(typeof(T), convertedValue);
			}
			catch
			{ }//ignore any conversion exceptions and return default		

			return defaultValue;
		}
	}
}
