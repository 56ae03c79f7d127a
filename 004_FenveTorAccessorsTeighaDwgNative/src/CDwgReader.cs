/*
 * Manages a native CReaderLink pointer that starts as null; Close and Dispose(true) both pass it
 * to CloseLink. Initialize and DeInitialize are static and forward to InitializeTeigha and
 * DeInitializeTeigha.
 */
#pragma warning disable 1591

namespace FenveTor.Accessors.TeighaDwgNative.DwgReader
{

public partial class CDwgReader : global::System.IDisposable
{
	unsafe private global::FenveTor.Accessors.TeighaDwgNative.DwgReader.CReaderLink* m_pReaderLink;

	unsafe public CDwgReader() {
		m_pReaderLink = (global::FenveTor.Accessors.TeighaDwgNative.DwgReader.CReaderLink*)0;
	}
	unsafe private void Cleanup() {
		this.CloseLink();
	}
	public static void Initialize() {
		InitializeTeigha();
	}
	public static void DeInitialize() {
		DeInitializeTeigha();
	}
	public static bool IsFileSupported(string szFileName) {
		bool fIsSupported = false;

		if (szFileName != null)
		{
			//get file extension
			string sExt = global::System.IO.Path.GetExtension(szFileName);
			if (sExt != null)
				fIsSupported = (string.Compare(sExt, ".dwg", global::System.StringComparison.OrdinalIgnoreCase) == 0);
		}

		return fIsSupported;
	}
	unsafe public void Close() {
		this.CloseLink();
	}
	unsafe protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			this.CloseLink();
		}
	}
    unsafe public void Dispose()
	{
		this.Dispose(true);
		global::System.GC.SuppressFinalize(this);
	}
}

}
