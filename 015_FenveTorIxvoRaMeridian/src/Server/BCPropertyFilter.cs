/*
 * Wraps one property filter of a search: the property definition it tests, the comparison operator
 * and the value to compare against. The operator crosses the COM boundary as a plain int cast to
 * and from OperatorKind, and the property setter unwraps a BCPropertyDef or passes null.
 */
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server {
	public class BCPropertyFilter : BCRepositoryObject {

		private readonly IAMPropertyFilter _thePropertyFilter;

		internal IAMPropertyFilter ThePropertyFilter { get { ThrowIfDisposed(); return _thePropertyFilter; } }

		BCPropertyFilter(IAMPropertyFilter objectToWrap, BCRepository repository) : base(objectToWrap, repository) {
			_thePropertyFilter = objectToWrap;
		}

		public string DisplayName {
			get { return ThePropertyFilter.DisplayName; }
			set { ThePropertyFilter.DisplayName = value; }
		}

		public string ID { get { return ThePropertyFilter.ID; } }

		public string Name { get { return ThePropertyFilter.Name; } }

		public OperatorKind Operator {
			get { return (OperatorKind)ThePropertyFilter.Operator; }
			set { ThePropertyFilter.Operator = (int)value; }
		}

		public BCPropertyDef Property {
			get { return Repository.GetWrapper<BCPropertyDef>(ThePropertyFilter.Property); }
			set { ThePropertyFilter.Property = (value != null) ? value.ThePropertyDef : null; }
		}

		/// <summary>
		/// The value is passed through as an untyped object, with no conversion or check against
		/// the property's type.
		/// </summary>
		public object Value { get { return ThePropertyFilter.Value; } set { ThePropertyFilter.Value = value; } }

	}

}
