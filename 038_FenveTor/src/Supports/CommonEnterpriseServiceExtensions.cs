using System;
using System.Security;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.IO;

using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using System.Text.RegularExpressions;

namespace FenveTor.Supports
{
	/// <summary>
	/// Class of extension methods for shared use in the Enterprise Service framework.
	/// </summary>
	public static class CommonEnterpriseServiceExtensions
	{
		#region String extensions

		/// <summary>
		/// Convert a string to a Secure String
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public static SecureString ToSecureString(this string data)
		{
			// The result is left writable; a null string throws on enumeration.
			SecureString ret = new SecureString();
			foreach (var item in data)
				ret.AppendChar(item);
			return ret;
		}

		/// <summary>
		/// Gets the connection string without password (if has one)
		/// </summary>
		/// <param name="db"></param>
		/// <returns></returns>
		public static string GetConnectionStringWithoutPassword(this DatabaseDescriptor db)
		{
			if (string.IsNullOrEmpty(db.ConnectionString))
				return string.Empty;

			return db.ConnectionString.GetConnectionStringWithoutPassword();
		}

		/// <summary>
		/// Gets the connection string without password (if has one)
		/// </summary>
		/// <param name="con"></param>
		/// <returns></returns>
		public static string GetConnectionStringWithoutPassword(this string con)
		{
			try
			{
				// Masks Pwd, Uid and password values up to the next ';', ignoring case. Example:
				// "Uid=sa;Pwd=x" becomes "Uid=●●●●●●●●●●;Pwd=●●●●●●●●●●".
				string ret = Regex.Replace(con, @"Pwd=[^;]*", "Pwd=●●●●●●●●●●", RegexOptions.IgnoreCase);
				ret = Regex.Replace(ret, @"Uid=[^;]*", "Uid=●●●●●●●●●●", RegexOptions.IgnoreCase);
				ret = Regex.Replace(ret, @"password=[^;]*", "password=●●●●●●●●●●", RegexOptions.IgnoreCase);
				return ret;
			}
			catch
			{
				// Any failure returns an empty string instead of the original text, so a secret is
				// never passed through.
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets whether or not the string is null or empty.
		/// </summary>
		/// <param name="t">String to be evaluated.</param>
		/// <returns>True if string is null or empty, false otherwise.</returns>
		public static bool IsNullOrEmpty(this string t)
		{
			return string.IsNullOrEmpty(t);
		}

		/// <summary>
		/// Gets whether or not the string is null, empty or consists only of white space characters.
		/// </summary>
		/// <param name="t">String to be evaluated.</param>
		/// <returns>True if string is null or empty, false otherwise.</returns>
		public static bool IsNullOrWhiteSpace(this string t)
		{
			return string.IsNullOrWhiteSpace(t);
		}

		/// <summary>
		/// Compares the calling string object against another string 
		/// considering string culture comparison and ignoring sensitive cases.
		/// </summary>
		/// <param name="first">First string to be compared.</param>
		/// <param name="second">Second string to be compared.</param>
		/// <returns>True if the strings are equals, ignoring case considerations and culture settings. False otherwise.</returns>
		public static bool CompareCultureInvariantIgnoreCase(this string first, string second)
		{
			// Ordinal comparison, despite the name, is culture-free; it throws if first is null.
			return first.Equals(second, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Checks if the calling string is null or white space, if it is,
		/// returns the default value string passed to the method.
		/// </summary>
		/// <param name="value">Value to be tested.</param>
		/// <param name="defaultValue">Default value to be returned if the first value if null or empty.</param>
		/// <returns></returns>
		public static string IfNullOrWhiteSpace(this string value, string defaultValue)
		{
			if (!string.IsNullOrWhiteSpace(value))
				return value;

			return defaultValue;
		}

		/// <summary>
		/// Checks if the calling string is totally alphanumeric.
		/// </summary>
		/// <param name="text">String to be tested.</param>
		/// <param name="ignore">Chars to be ignored in the test.</param>
		/// <returns>Returns true if the string is alphanumeric.</returns>
		public static bool IsAlphaNumeric(this string text, string ignore)
		{
			// check each character in string
			for (int i = 0; i < text.Length; i++)
			{
				// exit immediately is one is found to fail
				if (!IsAlphaNumeric(text[i], ignore))
				{
					return false;
				}
			}

			// got this far, so string is alpha numeric
			return true;
		}

		/// <summary>
		/// Checks if the calling string is totally alphanumeric.
		/// </summary>
		/// <param name="text">String to be tested.</param>
		/// <returns>Returns true if the string is alphanumeric.</returns>
		public static bool IsAlphaNumeric(this string text)
		{
			// With an empty ignore list only ASCII letters and digits pass; an empty text returns
			// true.
			return IsAlphaNumeric(text, "");
		}

		/// <summary>
		///  Returns a copy of this string with all non alpha numeric characters replaced with an
		///  alpha (non digit) character.
		/// </summary>
		/// <param name="text">String to be tested.</param>
		/// <param name="replaceChar">Character to be used as replacement for the invalid characters.</param>
		/// <returns>A copy of the string where the invalid characters were replaced.</returns>
		public static string ReplaceNoneAlphaNumeric(this string text, char replaceChar)
		{
			// create copy of parm
			string ret = text;

			// loop thru each character
			foreach (char c in text)
			{
				// if not doesn't pass replace it
				if (!(char.IsLetterOrDigit(c) || c == replaceChar))
				{
					// Replace changes every occurrence at once, so later repeats of the same
					// character are redundant passes.
					ret = ret.Replace(c, replaceChar);
				}
			}

			// return string with bad char removed
			return ret;
		}

		/// <summary>
		/// Checks a URL for invalid characters and return a copy of the URL without the invalid characters.
		/// </summary>
		/// <param name="text">URL to be validated.</param>
		/// <returns>URL copy without invalid characters.</returns>
		public static string RemoveInvalidCharactersFromUrl(this string text)
		{
			// create copy of parm
			string ret = text;

			// loop thru each character
			foreach (char c in text)
			{
				// if not alpha, dot, space or dash, so not replace it with a underscore
				if (!(char.IsLetterOrDigit(c) || c == '.' || c == ' ' || c == '-'))
				{
					// Anything other than a Unicode letter or digit, '.', ' ' or '-' becomes '_'.
					// Example: "a/b?c" becomes "a_b_c".
					ret = ret.Replace(c, '_');
				}
			}

			// return string with bad char removed
			return ret;
		}

		/// <summary>
		/// Checks if the calling string is totally alphanumeric.
		/// </summary>
		/// <param name="character">Char to be tested.</param>
		/// <param name="ignore">String with chars to be ignored.</param>
		/// <returns></returns>
		public static bool IsAlphaNumeric(this char character, string ignore)
		{
			// Only ASCII ranges count here, unlike char.IsLetterOrDigit used by the replace
			// helpers.
			if (character >= 'a' && character <= 'z')
			{
				return true;
			}
			if (character >= 'A' && character <= 'Z')
			{
				return true;
			}
			if (character >= '0' && character <= '9')
			{
				return true;
			}
			return ignore.Contains(character);
		}

		/// <summary>
		/// Gives a new path in the temp directory that ends with the file name (so its extension is kept);
		/// used by the vault module.
		/// </summary>
		public static string GetTempFilePath(this string fileName)
		{
			string folder = Path.Combine(FenveTor.EnterpriseService.Common.Supports.CommonUtilities.GetTempDirectory(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, Path.GetFileName(fileName));
		}

		/// <summary>
		/// Deletes a file does not throws exceptions.
		/// </summary>
		/// <param name="filePath">full path to be deleted.</param>
		public static void SafeDeleteFile(this string filePath)
		{
			try
			{
				// Missing paths and all delete errors are silently ignored.
				if (!string.IsNullOrEmpty(filePath) &&
					File.Exists(filePath))
				{
					File.Delete(filePath);
				}
			}
			catch (Exception)
			{

			}
		}
		#endregion
	}
}
