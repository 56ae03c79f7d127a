/*
 * Records which properties are wanted from one named block: either the m_fAll flag set by SetAll,
 * or a list of CDwgProperty entries that carry only a name. The list is created on the first
 * AddProperty call. Names stay unique under an ordinal case-insensitive match, so adding "Width"
 * after "WIDTH" leaves one entry. Dispose clears the list and drops it, so later lookups return
 * null.
 */
#pragma warning disable 1591

namespace FenveTor.Accessors.TeighaDwgNative.DwgReader
{

public class CDwgBlock : global::System.IDisposable
{
	public bool m_fAll;
	public string m_sBlockName;
	/// <summary>
	/// Stays null until the first accepted AddProperty, and is set back to null by SetAll(true) and
	/// by Dispose.
	/// </summary>
	public global::System.Collections.Generic.List<CDwgProperty> m_lstProperties;

	unsafe public CDwgBlock(string sName) {
		m_lstProperties = null;
		m_fAll = false;
		m_sBlockName = sName;
	}
	unsafe private void Cleanup() {
		if (m_lstProperties != null)
		{
			m_lstProperties.Clear();
			m_lstProperties = null;
		}
	}
	unsafe public void AddProperty(string sName) {
		// Null or empty names, and names already present ignoring case, are skipped without any
		// error.
		if (string.IsNullOrEmpty(sName) == false && this.GetProperty(sName) == null)
		{
			var pNewProperty = new CDwgProperty();
			if (pNewProperty != null)
			{
				pNewProperty.m_sName = sName;
				if (m_lstProperties == null)
					m_lstProperties = new global::System.Collections.Generic.List<CDwgProperty>();
				m_lstProperties.Add(pNewProperty);
			}
		}
	}
	unsafe public void SetAll(bool fAll) {
		m_fAll = fAll;
		// Passing false only clears the flag; names dropped by an earlier SetAll(true) are not
		// restored.
		if (fAll)
		{
			//if reading all - don't need to store anything
			if (m_lstProperties != null)
			{
				m_lstProperties.Clear();
				m_lstProperties = null;
			}
		}
	}
	unsafe public CDwgProperty GetProperty(string sName) {
		CDwgProperty pProperty = null;

		if (string.IsNullOrEmpty(sName) == false && m_lstProperties != null)
		{
			int iCount = m_lstProperties.Count;
			for (int i=0; i < iCount; i ++)
			{
				pProperty = m_lstProperties[i];
				// The scan keeps the first match. pProperty is reset after each miss, so an
				// unmatched search returns null.
				if (string.Compare(pProperty.m_sName, sName, global::System.StringComparison.OrdinalIgnoreCase) == 0)
					break;
				pProperty = null;
			}
		}

		return pProperty;
	}
	unsafe protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			this.Cleanup();
		}
	}
	unsafe public void Dispose()
	{
		this.Dispose(true);
		global::System.GC.SuppressFinalize(this);
	}
}

}
