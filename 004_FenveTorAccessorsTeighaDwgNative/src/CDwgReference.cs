/*
 * Describes one reference found in a drawing: its kind, path, name and whether it was resolved.
 * These are filled in through public fields and read back through getters. A new instance has kind
 * DWG_REF_NONE, null strings and is unresolved, and disposing releases nothing.
 */
#pragma warning disable 1591

namespace FenveTor.Accessors.TeighaDwgNative.DwgReader
{

public class CDwgReference : global::System.IDisposable
{
	public global::FenveTor.Accessors.TeighaDwgNative.DwgReader.dwgRefTypes m_eRefType;
	public string m_sPath;
	public string m_sName;
	public bool m_fIsResolved;

	unsafe public CDwgReference() {
		m_eRefType = global::FenveTor.Accessors.TeighaDwgNative.DwgReader.dwgRefTypes.DWG_REF_NONE;
		m_sPath = null;
		m_sName = null;
		m_fIsResolved = false;
	}
	unsafe private void Cleanup() {
	}
	unsafe public int GetRefType() {
		// Returns the enum's underlying integer, so callers get the numeric kind rather than a
		// label.
		return (int)m_eRefType;
	}
	unsafe public string GetRefTypeName() {
		// Four kinds map to fixed labels; DWG_REF_NONE and any other value give "Unknown".
		switch(m_eRefType)
		{
		case global::FenveTor.Accessors.TeighaDwgNative.DwgReader.dwgRefTypes.DWG_REF_EXTERNAL:
			return "AutoCAD External Reference";
		case global::FenveTor.Accessors.TeighaDwgNative.DwgReader.dwgRefTypes.DWG_REF_OVERLAID:
			return "AutoCAD Overlaid Reference";
		case global::FenveTor.Accessors.TeighaDwgNative.DwgReader.dwgRefTypes.DWG_REF_UNDERLAY:
			return "AutoCAD Underlay Reference";
		case global::FenveTor.Accessors.TeighaDwgNative.DwgReader.dwgRefTypes.DWG_REF_RASTER:
			return "AutoCAD Raster Image Reference";
		default:
			return "Unknown";
		}
	}
	unsafe public string GetRefTypeDispName() {
		// Gives the same label as GetRefTypeName, so both methods must stay in step.
		return this.GetRefTypeName();
	}
	unsafe public string GetPath() {
		return m_sPath;
	}
	unsafe public string GetName() {
		return m_sName;
	}
	unsafe public bool IsResolved() {
		return m_fIsResolved;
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
