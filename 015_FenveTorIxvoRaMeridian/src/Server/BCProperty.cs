/*
 * Extends a property-definition wrapper with the state of one property value: whether it changed,
 * was deleted or is read-only, and what it holds. Each read casts the stored AMProperty to
 * DAMProperty before the native call.
 */
using FenveTor.IxvoRa.Interop.AMOm;
using System.Diagnostics.CodeAnalysis;
using Am = FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Integrating with Interop requires extensive use of multiple classes.")]
	public class BCProperty : BCPropertyDef
	{
		readonly AMProperty _theProperty;
		internal AMProperty TheProperty
		{
			get
			{
				ThrowIfDisposed();
				return _theProperty;
			}
		}

		/// <summary>
		/// The same object is passed to the base as AMPropertyDef and kept here as AMProperty.
		/// </summary>
		BCProperty(AMProperty objectToWrap, BCRepository repository) : base((AMPropertyDef)objectToWrap, repository)
		{
			_theProperty = objectToWrap;
		}

		public bool IsChanged
		{
			get
			{
				// The cast throws InvalidCastException if the native object does not support
				// DAMProperty.
				return ((DAMProperty)TheProperty).IsChanged;
			}
		}

		public bool IsDeleted
		{
			get
			{
				return ((DAMProperty)TheProperty).IsDeleted;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return ((DAMProperty)TheProperty).IsReadOnly;
			}
		}

		public object Value
		{
			get
			{
				return ((DAMProperty)TheProperty).get_Value();
			}
		}
	}
}
