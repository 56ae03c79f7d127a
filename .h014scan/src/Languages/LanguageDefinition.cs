using System;
using System.Collections.Generic;

namespace FenveTor.Hyperion.Languages
{
	[Serializable]
	public class LanguageDefinition
	{
		/// <summary>
		/// 対象のカルチャコードを含んでいるかを返却します
		/// </summary>
		/// <param name="code">対象のカルチャコード</param>
		/// <returns>結果</returns>
		public bool HasCodeMatch(string code)
		{
			// A null list means no match. The comparison ignores case, so "en-us" matches "EN-US".
			return (CultureCodes == null) ?
				false :
				CultureCodes.Exists(p => p.Equals(code, StringComparison.OrdinalIgnoreCase));
		}


		/// <summary>
		/// プリマシー優先のカルチャコードを取得します
		/// </summary>
		/// <returns>プリマシー優先のカルチャコード</returns>
		public string GetPrimacyCultureCode()
		{
			if (CultureCodes != null && CultureCodes.Count > 0)
			{
				// The first code in codeString order is the primacy code. Returns an empty string
				// when there are no codes.
				return CultureCodes[0];
			}

			return string.Empty;
		}


		public LanguageDefinition()
			: this(null, null, null)
		{ }

		public LanguageDefinition(string name, string codeString)
			: this(name, codeString, null)
		{ }

		public LanguageDefinition(string name, string codeString, string dateFormat)
		{
			Name = name;
			// The list is always created, so CultureCodes starts empty rather than null, even for
			// a null or blank codeString.
			CultureCodes = new List<string>();
			DateFormat = dateFormat;

			if (!string.IsNullOrWhiteSpace(codeString))
			{
				// Splits on comma or semicolon, drops empty pieces and trims each one. For
				// example, "ja-JP; en-US,," gives ["ja-JP","en-US"]. A piece of only spaces
				// survives the split and is added as an empty string.
				string[] codes = codeString.Split(",;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if ((codes != null) && (codes.Length > 0))
				{
					foreach (string code in codes)
					{
						CultureCodes.Add(code.Trim());
					}
				}
			}
		}


		/// <summary>
		/// Name 
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// CultureCodes 
		/// </summary>
		public List<string> CultureCodes { get; set; }

		/// <summary>
		/// DateFormat 
		/// </summary>
		public string DateFormat { get; set; }

		/// <summary>
		/// サーバー符号化(データベース)日付形式
		/// </summary>
		public string ServerDateFormat { get; set; }

		/// <summary>
		/// サーバー符号化時刻フォーマット
		/// </summary>
		public string ServerTimeFormat { get; set; }


		/// <summary>
		/// NullValue 
		/// </summary>
		public string NullValue { get; set; }

		/// <summary>
		/// EmptyValue 
		/// </summary>
		public string EmptyValue { get; set; }

		/// <summary>
		/// Country 
		/// </summary>
		public string Country { get; set; }

		/// <summary>
		/// DisplayName 
		/// </summary>
		public string DisplayName { get; set; }
	}
}
