using FenveTor.IxvoRa.Meridian.Internal;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Provides a mechanism for applications to attach attributes to objects, when they do not extend from BCObject.
    /// </summary>
    public class BCExtendedObject : DisposableObject
    {
        /// <summary>
        /// Unlike the other wrappers this one is not a repository object, so it carries no
        /// repository reference.
        /// </summary>
        private readonly FenveTor.IxvoRa.Interop.AMOm.IAMExtendedObject _theExtendedObject;

        internal FenveTor.IxvoRa.Interop.AMOm.IAMExtendedObject TheExtendedObject
        {
            get
            {
                ThrowIfDisposed();
                return _theExtendedObject;
            }
        }

        /// <summary>
        /// Internal, so only code in this library builds these wrappers.
        /// </summary>
        internal BCExtendedObject(FenveTor.IxvoRa.Interop.AMOm.IAMExtendedObject objectToWrap) : base(objectToWrap)
        {
            // The interface is queried explicitly instead of stored as passed, so the typed field
            // always holds the IAMExtendedObject interface of the COM object.
            _theExtendedObject = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IAMExtendedObject>(objectToWrap);
        }
        
        /// <summary>
        /// Deletes an attribute.
        /// </summary>
        /// <param name="location">
        /// The location of the attribute.
        /// </param>
        /// <param name="effectivityType">
        /// The attribute effectivity.
        /// </param>
        /// <param name="name">
        /// The name of the attribute that is being deleted.
        /// </param>
        public void DeleteAttribute(PropertyLocationKind location, PropertyEffectivityKind effectivityType, string name)
        {
            TheExtendedObject.DeleteAttribute((int)location, (int)effectivityType, name);
        }

        /// <summary>
        /// Gets an attribute value.
        /// </summary>
        /// <param name="name">
        /// The name of the attribute.
        /// </param>
        /// <returns>
        /// The attribute value.
        /// </returns>
        public object GetAttribute(string name)
        {
            // A missing or empty attribute comes back from COM as DBNull.
            var valueObj = TheExtendedObject.GetAttribute(name);
            // Compared through Equals on the returned value, so a null reference here would throw
            // rather than return null.
            if (valueObj.Equals(System.DBNull.Value))
                return null;
            return valueObj;
        }

        /// <summary>
        /// Sets an attribute value.
        /// </summary>
        /// <param name="location">
        /// The attribute location.
        /// </param>
        /// <param name="effectivityType">
        /// The attribute effectivity type.
        /// </param>
        /// <param name="name">
        /// The name of the attribute.
        /// </param>
        /// <param name="value">
        /// The new attribute value.
        /// </param>
        public void SetAttribute(PropertyLocationKind location, PropertyEffectivityKind effectivityType, string name, object value)
        {
            // The value is passed by reference only because the COM signature requires it.
            TheExtendedObject.SetAttribute((int)location, (int)effectivityType, name, ref value);
        }

        /// <summary>
        /// Determines whether the object is locked.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                // The COM method returns a numeric flag; any nonzero value counts as locked.
                return TheExtendedObject.IsLocked() != 0;
            }
        }
    }
}
