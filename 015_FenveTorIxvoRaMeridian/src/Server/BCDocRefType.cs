/*
 * Exposes a document reference type's settings through the extended IAMDocRefType4 interface,
 * converting between wrappers and COM objects on each access. Getters for related types and
 * classes ask the repository for wrappers, and setters unwrap a passed wrapper back to its COM
 * object. Every access goes through TheDocRefType, so a disposed wrapper throws before any COM
 * call.
 */
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server {

	public class BCDocRefType : BCRepositoryObject {

		private readonly IAMDocRefType4 _theDocRefType;

		internal IAMDocRefType4 TheDocRefType { get { ThrowIfDisposed(); return _theDocRefType; } }

		BCDocRefType(IAMDocRefType objectToWrap, BCRepository repository) : base(objectToWrap, repository) {
			// The constructor accepts the base interface but keeps the extended one, so every
			// later member relies on the object answering this query.
			_theDocRefType = Utils.QueryInterface<IAMDocRefType4>(objectToWrap);
		}

		public string DisplayName {
			get { return TheDocRefType.DisplayName; }
			set { TheDocRefType.DisplayName = value; }
		}

		public string ID { get { return TheDocRefType.ID; } }

		public BCClass AMClass { get { return Repository.GetWrapper<BCClass>(TheDocRefType.AMClass); } }

		public bool CopyWithParent {
			get { return TheDocRefType.CopyWithParent; }
			set { TheDocRefType.CopyWithParent = value; }
		}

		public BCDocumentType DestinationDocumentType {
			get {
				var destinationDocumentType = TheDocRefType.DestinationDocumentType;
				// An unset type comes back as null instead of being passed to GetWrapper; setting
				// null clears it on the COM side, and SourceDocumentType below works the same way.
				if(destinationDocumentType == null) { return null; }
				return Repository.GetWrapper<BCDocumentType>(destinationDocumentType);
			}
			set { TheDocRefType.DestinationDocumentType = (value != null) ? value.TheDocumentType : null; }
		}

		public bool IsPart {
			get { return TheDocRefType.IsPart; }
			set { TheDocRefType.IsPart = value; }
		}

		public string Name { get { return TheDocRefType.Name; } }

		public bool SetByHand {
			get { return TheDocRefType.SetByHand; }
			set { TheDocRefType.SetByHand = value; }
		}

		public BCDocumentType SourceDocumentType {
			get {
				var sourceDocumentType = TheDocRefType.SourceDocumentType;
				if(sourceDocumentType == null) { return null; }
				return Repository.GetWrapper<BCDocumentType>(sourceDocumentType);
			}
			set { TheDocRefType.SourceDocumentType = (value != null) ? value.TheDocumentType : null; }
		}

		public DocRefTypeFlags TypeOfRefType {
			get { return (DocRefTypeFlags) TheDocRefType.TypeOfRefType; }
			set { TheDocRefType.TypeOfRefType = (DRT_TYPE) value; }
		}

	}

}
