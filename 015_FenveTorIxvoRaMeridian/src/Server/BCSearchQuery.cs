/*
 * Builds a document search on one COM search-query object, which is reached through several
 * interfaces: the main query, a document-reference view, a search area, a document filter for OR
 * logic, a property source and a changed-document filter. Each extra interface is queried from the
 * same object at the time of the call, and only the main one is stored. Property filters are
 * created and looked up through the query and returned as repository wrappers, and each collection
 * property builds a new collection wrapper on every read.
 */
using System;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server {

	public class BCSearchQuery : BCRepositoryObject {

		private readonly IAMSearchQuery _theSearchQuery;

		internal IAMSearchQuery TheSearchQuery { get { ThrowIfDisposed(); return _theSearchQuery; } }

		/// <summary>
		/// Queried from UnderlyingObject on each use, so it does not pass through TheSearchQuery's
		/// disposal check.
		/// </summary>
		IAMDocRefView theDocRefView { get {
			return Utils.QueryInterface<IAMDocRefView>(UnderlyingObject);
		} }

		IAMSearchArea theSearchArea { get {
			return Utils.QueryInterface<IAMSearchArea>(UnderlyingObject);
		} }

		[CLSCompliant(false)]
		protected internal BCSearchQuery(IAMSearchQuery objectToWrap, BCRepository repository) : base(objectToWrap, repository) {
			_theSearchQuery = objectToWrap;
		}

		public string DisplayNameWildCard {
			get { return TheSearchQuery.DisplayNameWildCard; }
			set { TheSearchQuery.DisplayNameWildCard = value; }
		}

		public BCCollection<BCDocumentType> DocumentTypeFilters { get {
			return new BCCollection<BCDocumentType>(TheSearchQuery.DocumentTypeFilters, Repository.GetWrapperFactory<BCDocumentType>());
		} }

		public BCPropertyFilter GetPropertyFilter(string objectID) {
			return Repository.GetWrapper<BCPropertyFilter>(TheSearchQuery.GetPropertyFilter(objectID));
		}

		public BCPropertyFilter NewPropertyFilter() {
			return NewPropertyFilter(null);
		}

		public BCPropertyFilter NewPropertyFilter(string name) {
			return Repository.GetWrapper<BCPropertyFilter>(TheSearchQuery.NewPropertyFilter(name));
		}

		public BCCollection<BCPropertyFilter> PropertyFilters { get {
			return new BCCollection<BCPropertyFilter>(TheSearchQuery.PropertyFilters, Repository.GetWrapperFactory<BCPropertyFilter>());
		} }

		public bool ShowOutOfScopeDocs {
			get { return TheSearchQuery.ShowOutOfScopeDocs; }
			set { TheSearchQuery.ShowOutOfScopeDocs = value; }
		}

		public bool LogicalOR {
			 // The filter interface is queried anew on each get and set, so the OR flag lives on
			 // the COM object, not in this wrapper.
			 get { return Utils.QueryInterface<IAMDocumentFilterEx>(TheSearchQuery).LogicalOR; }
			 set { Utils.QueryInterface<IAMDocumentFilterEx>(TheSearchQuery).LogicalOR = value; }
		}

		public RefDirectionKind DocRefDirection {
            get { return (RefDirectionKind)theDocRefView.DocRefDirection; }
            set { theDocRefView.DocRefDirection = (int)value; }
        }

		public BCDocRefType DocRefType {
            get {
				var docRefType = theDocRefView.DocRefType;
				// An unset reference type comes back as null instead of a wrapper; the setter
				// casts the stored IAMDocRefType4 to the AMDocRefType the view takes, or clears it
				// with null.
				if(docRefType == null) { return null; }
				return Repository.GetWrapper<BCDocRefType>(docRefType);
            }
            set { theDocRefView.DocRefType = (value != null) ? (AMDocRefType)value.TheDocRefType : null; }
        }

		public RefInclusionKind IncludeReferenced {
            get { return (RefInclusionKind)theDocRefView.IncludeReferenced; }
            set { theDocRefView.IncludeReferenced = (int)value; }
        }

		public BCReadOnlyCollection<BCPropertyDef> AvailableProperties { get {
			return new BCReadOnlyCollection<BCPropertyDef>(Utils.QueryInterface<IAMPropertySource>(TheSearchQuery).AvailableProperties, Repository.GetWrapperFactory<BCPropertyDef>());
		} }

		public DateTime OnlyIncludeDocumentsChangedSince {
            get { return Utils.QueryInterface<IAMFilterChangedDocuments>(TheSearchQuery).OnlyIncludeDocumentsChangedSince; }
            set { Utils.QueryInterface<IAMFilterChangedDocuments>(TheSearchQuery).OnlyIncludeDocumentsChangedSince = value; }
        }

		/// <summary>
		/// The area kind travels as an int; SearchAreaLimit and SearchFolderPath read their values
		/// back from the same search-area interface.
		/// </summary>
		public void LimitSearchArea(SearchAreaKind areaType, string folderPath) {
            theSearchArea.LimitSearchArea((int)areaType, folderPath);
        }

		public SearchAreaKind SearchAreaLimit { get { return (SearchAreaKind)theSearchArea.SearchAreaLimit; } }

        public string SearchFolderPath { get { return theSearchArea.SearchFolderPath; } }

	}

}
