using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents an assignment of a <see cref="BCPropertyDef"/> instance to a specific base class (thus, also applies to all of it's descendants).
    /// </summary>
    public class BCPropertyAssignment : BCRepositoryObject
    {
        /// <summary>
        /// The wrapped COM interface is kept in its own typed field so members can call it without
        /// casting the object handed to the base class.
        /// </summary>
        private readonly FenveTor.IxvoRa.Interop.AMEdm.IICPropertyAssignment _thePropertyAssignment;
        internal FenveTor.IxvoRa.Interop.AMEdm.IICPropertyAssignment ThePropertyAssignment
        {
            get
            {
                // Every member reaches the COM object through this getter, so any use after
                // disposal throws here instead of calling into a released object.
                ThrowIfDisposed();
                return _thePropertyAssignment;
            }
        }
        /// <summary>
        /// Private, so instances come only from the repository's wrapper factory, which calls this
        /// constructor.
        /// </summary>
        private BCPropertyAssignment(FenveTor.IxvoRa.Interop.AMEdm.IICPropertyAssignment objectToWrap, BCRepository repository) : base (objectToWrap, repository)
        {
            _thePropertyAssignment = objectToWrap;
        }

        /// <summary>
        /// Changes the property definition of an assignment.
        /// </summary>
        /// <param name="propertyDef">
        /// New property definition.
        /// </param>
        /// <param name="value">
        /// Default property value.
        /// </param>
        public void ChangePropertyAssignment(BCPropertyDef propertyDef, object value)
        {
            // A null definition is passed through as null rather than rejected, so the COM side
            // decides what a null property definition means. The default value goes by reference
            // because the COM signature declares it that way; the caller's argument is not
            // changed.
            ThePropertyAssignment.ChangePropertyAssignment(propertyDef != null ? (FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef)propertyDef.ThePropertyDef : null, ref value);
        }

        /// <summary>
        /// Gets the display name of the property assignment.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return ThePropertyAssignment.DisplayName;
            }
        }
        
        /// <summary>
        /// Gets the ID of the property assignment.
        /// </summary>
        public string ID
        {
            get
            {
                return ThePropertyAssignment.ID;
            }
        }

        /// <summary>
        /// Gets the name of the property assignment.
        /// </summary>
        public string Name
        {
            get
            {
                return ThePropertyAssignment.Name;
            }
        }

        /// <summary>
        /// Gets the property definition.
        /// </summary>
        public BCPropertyDef Property
        {
            get
            {
                var propertyDef = ThePropertyAssignment.Property;
                // Checked before wrapping because the repository's GetWrapper is not relied on to
                // accept null.
                if (propertyDef == null)
                    return null;
                return Repository.GetWrapper<BCPropertyDef>(propertyDef);
            }
        }

        /// <summary>
        /// Gets the property assignment value.
        /// </summary>
        public object Value
        {
            get
            {
                return ThePropertyAssignment.Value;
            }
        }
    }
}
