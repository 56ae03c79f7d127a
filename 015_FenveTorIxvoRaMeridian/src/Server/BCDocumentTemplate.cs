using System;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server {
	/// <summary>A master file for new file creation by associated authoring application.</summary>
	public class BCDocumentTemplate : BCRepositoryObject {
		// ========================================================================
		private readonly IAMDocumentTemplate2 _theDocumentTemplate;

		// ========================================================================
		internal IAMDocumentTemplate2 TheDocumentTemplate {
			get {
				// The dispose check comes first so a disposed template wrapper throws instead of
				// touching its released COM object.
				ThrowIfDisposed();
				return _theDocumentTemplate;
			}
		}

		// ========================================================================
		private BCDocumentTemplate(IAMDocumentTemplate objectToWrap, BCRepository repository)
			: base(objectToWrap, repository)
		{
			// Only the base IAMDocumentTemplate is accepted, but the IAMDocumentTemplate2 view is
			// stored. This works only when the COM object supports that interface, and the query
			// is made once here rather than on each call.
			_theDocumentTemplate = Utils.QueryInterface<IAMDocumentTemplate2>(objectToWrap);
		}

		// ========================================================================
		/// <summary>Gets the default extension for this template.</summary>
		/// <remarks>For example if the DefaultExtension is "mdb", then after
		/// checking-out a document using this template, the physical file name
		/// will be "document-name" + ".mdb".
		/// <para>You can set default extension value by yourself, but you must prepend extension
		/// with a dot.</para></remarks>
		/// <example>
		/// Possible string values include ".doc" or ".cad".
		/// </example>
		public string DefaultExtension {
			get {
				return TheDocumentTemplate.DefaultExtension;
			}
			set {
				// The value is passed on unchanged. Per the remarks, the caller must include the
				// leading dot, as in ".mdb" rather than "mdb", or the checked-out file name is
				// built from the value as given.
				TheDocumentTemplate.DefaultExtension = value;
			}
		}
		
		// ========================================================================
		/// <summary>Description of new document template.</summary>
		public string Description {
			get {
				return TheDocumentTemplate.Description;
			}
			set {
				TheDocumentTemplate.Description = value;
			}
		}
		
		// ========================================================================
		/// <summary>The displayed name of new document template.</summary>
		public string DisplayName {
			get {
				return TheDocumentTemplate.DisplayName;
			}
			set {
				TheDocumentTemplate.DisplayName = value;
			}
		}

		// ========================================================================
		/// <summary>Unique template identifier.</summary>
		public string ID {
			get {
				return TheDocumentTemplate.ID;
			}
		}

		// ========================================================================
		/// <summary>Gets template modification date and time.</summary>
		/// <remarks>
		/// This property allows checking whether the template was changed after a fixed
		/// moment of time and if so,it is possible to query for a new template copy.
		/// </remarks>
		public DateTime Modified {
			get {
				return TheDocumentTemplate.Modified;
			}
			set {
				TheDocumentTemplate.Modified = value;
			}
		}
		
		// ========================================================================
		/// <summary>Name (unique).</summary>
		public string Name {
			get {
				return TheDocumentTemplate.Name;
			}
		}

		// ========================================================================
		/// <summary>The template size (in bytes).</summary>
		public int Size { // Unsigned long
			get {
				// The value is a signed int, so templates larger than 2,147,483,647 bytes come
				// back negative. The trailing comment notes the COM side treats it as unsigned.
				return TheDocumentTemplate.Size;
			}
			set {
				TheDocumentTemplate.Size = value;
			}
		}
	}
}
