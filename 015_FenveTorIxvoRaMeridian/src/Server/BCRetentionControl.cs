using System;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
	#region BCRetentionControl class

	/// <summary>
	/// Controls which Records Manager Series under which a document is placed.
	/// </summary>
	/// <seealso cref="BCDocument.GetRetentionControl" />
	/// <seealso cref="BCDocument.ApplyRetentionControl" />
	public class BCRetentionControl
	{
		#region Construction
		
		private readonly BCDocument _document;

		internal IAMRetentionControl TheRetentionControl
		{
			// The interface is queried from the document's COM object on each access. Any disposal
			// check happens through TheDocument.
			get { return Utils.QueryInterface<IAMRetentionControl>(_document.TheDocument); }
		}
		
		internal BCRetentionControl(BCDocument document)
		{
			// A retention control without a document has nothing to query, so null is rejected at
			// construction.
			if (document == null)
			{
				throw new ArgumentNullException("document");
			}
			_document = document;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets a value representing the document containing this retention control.
		/// </summary>
		public BCDocument Document { get { return _document; } }

		/// <summary>
		/// Sets or gets the date from which point retention can be performed on this document.
		/// </summary>
		public DateTime ExpirationDate {
			get { return TheRetentionControl.ExpirationDate; }
			set { TheRetentionControl.ExpirationDate = value; }
		}
		
		/// <summary>
		/// Sets or gets a value that indicates whether the document should be deleted or left checked out in 
		///  the user's local copyies directory.
		/// </summary>
		public bool RemoveLocalCopy {
			get { return TheRetentionControl.RemoveLocalCopy; }
			set { TheRetentionControl.RemoveLocalCopy = value; }
		}
		
		/// <summary>
		/// Sets or gets the date from which point the document retained can no longer be viewed.
		/// </summary>
		public DateTime RestrictedAccessDate {
			get { return TheRetentionControl.RestrictedAccessDate; }
			set { TheRetentionControl.RestrictedAccessDate = value; }
		}

		/// <summary>
		/// Gets the date that the retention settings on the document was last modified.
		/// </summary>
		public DateTime RetentionModified { get { return TheRetentionControl.RetentionModified; } }

		/// <summary>
		/// Gets the user name of the user that modified the retention settings on this document last.
		/// </summary>
		public string RetentionModifiedBy { get { return TheRetentionControl.RetentionModifiedBy; } }
		#endregion
	}
	#endregion
}
