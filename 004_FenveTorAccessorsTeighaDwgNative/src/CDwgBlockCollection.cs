/*
 * Keeps CDwgBlock objects in the order they were added and finds one by name with an ordinal
 * case-insensitive linear scan. AddBlock accepts duplicate names, so GetBlock returns the first
 * block added under a name. Disposing clears the list but does not dispose the blocks in it.
 */
#pragma warning disable 1591

namespace FenveTor.Accessors.TeighaDwgNative.DwgReader
{

public class CDwgBlockCollection : global::System.IDisposable
{
	public global::System.Collections.Generic.List<CDwgBlock> m_lstBlocks;

	unsafe public CDwgBlockCollection() {
		m_lstBlocks = null;
	}
	unsafe private void Cleanup() {
		if (m_lstBlocks != null)
		{
			m_lstBlocks.Clear();
			m_lstBlocks = null;
		}
	}
	unsafe public CDwgBlock GetBlock(string sName) {
		CDwgBlock pBlock = null;

		if (string.IsNullOrEmpty(sName) == false)
		{
			if (m_lstBlocks != null)
			{
				int iCount = m_lstBlocks.Count;
				for (int i=0; i < iCount; i ++)
				{
					pBlock = m_lstBlocks[i];
					if (string.Compare(sName, pBlock.m_sBlockName, global::System.StringComparison.OrdinalIgnoreCase) == 0)
						break;
					// Reset after each miss so the loop ends with null when no name matches; a
					// null or empty name returns null without scanning.
					pBlock = null;
				}
			}
		}

		return pBlock;
	}
	unsafe public void AddBlock(CDwgBlock pBlock) {
		if (pBlock != null)
		{
			if (m_lstBlocks == null)
				m_lstBlocks = new global::System.Collections.Generic.List<CDwgBlock>();
			m_lstBlocks.Add(pBlock);
		}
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
