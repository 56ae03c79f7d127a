using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
	/// <summary>
	/// Kinds of the Win32 file system inventory entities.
	/// </summary>
	[Serializable]
	public enum Win32ItemKind
	{
		/// <summary>
		/// Without explicit values the order sets the numbers: Machine 0, Drive 1, Folder 2, File
		/// 3.
		/// </summary>
		Machine,
		Drive,
		Folder,
		File,
		// Name used by 006 (the Enterprise Service program).
		Directory = Folder,
	}
}
