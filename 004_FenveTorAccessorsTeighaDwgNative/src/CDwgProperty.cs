/*
 * Holds one property's name, value and validity flag in public fields that callers set directly;
 * the getters only return them, and disposing does nothing. A new instance has a null name and
 * value and is not valid.
 */
#pragma warning disable 1591

namespace FenveTor.Accessors.TeighaDwgNative.DwgReader
{

public class CDwgProperty : global::System.IDisposable
{
	public string m_sName;
	public string m_sValue;
	public bool m_fValid;

	unsafe public CDwgProperty() {
		m_sName = null;
		m_sValue = null;
		m_fValid = false;
	}
	unsafe private void Cleanup() {
	}
	unsafe public string GetName() {
		return m_sName;
	}
	unsafe public string GetValue() {
		return m_sValue;
	}
	unsafe public bool IsValid() {
		return m_fValid;
	}
	unsafe protected virtual void Dispose(bool disposing)
	{
	}
	unsafe public void Dispose()
	{
		this.Dispose(true);
		global::System.GC.SuppressFinalize(this);
	}
}

}
