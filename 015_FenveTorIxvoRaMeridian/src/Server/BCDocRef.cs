/*
 * Wraps a document-reference COM object, handing back its names and ID as strings and its type,
 * source and destination documents as wrappers fetched from the owning repository. Each member
 * goes through TheDocRef, which throws once the wrapper is disposed.
 */
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server {

	public class BCDocRef : BCRepositoryObject {

		private readonly IAMDocRef _theDocRef;

		internal IAMDocRef TheDocRef { get { ThrowIfDisposed(); return _theDocRef; } }

		BCDocRef(IAMDocRef objectToWrap, BCRepository repository) : base(objectToWrap, repository) {
			_theDocRef = objectToWrap;
		}

		public string DisplayName {
			get { return TheDocRef.DisplayName; }
			set { TheDocRef.DisplayName = value; }
		}

		public string ID { get { return TheDocRef.ID; } }

		public string Name { get { return TheDocRef.Name; } }

		public BCDocRefType DocRefType { get { return Repository.GetWrapper<BCDocRefType>(TheDocRef.DocRefType); } }

		public BCDocument Source { get { return Repository.GetWrapper<BCDocument>(TheDocRef.Source); } }

		public BCDocument Destination { get { return Repository.GetWrapper<BCDocument>(TheDocRef.Destination); } }

	}

}
