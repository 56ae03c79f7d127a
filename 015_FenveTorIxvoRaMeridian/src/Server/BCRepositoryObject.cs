using System;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Base class for most Meridian repository objects.
    /// </summary>
    public abstract class BCRepositoryObject : DisposableObject
    {
        private readonly BCRepository _repository;

        /// <summary>
        /// The persistence object is obtained through two interface queries on each access and is
        /// not cached.
        /// </summary>
        internal IAMObject ThePersistObject
        {
            get { return Utils.QueryInterface<IAMObject>(Utils.QueryInterface<IPersistAMObject>(UnderlyingObject).AMObject); }
        }

        /// <summary>
        /// Initializes a new instance of the BCRepositoryObject class.
        /// </summary>
        /// <param name="objectToWrap">The object to wrap.</param>
        /// <param name="repository">The repository from which the object is.</param>
        protected internal BCRepositoryObject(object objectToWrap, BCRepository repository) : base(objectToWrap)
        {
            // Validated after the base constructor has already taken the wrapped object.
            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }
            _repository = repository;
        }

        /// <summary>
        /// Gets the repository from which the object is.
        /// </summary>
        public BCRepository Repository
        {
            get
            {
                ThrowIfDisposed();
                return _repository;
            }
        }

        /// <summary>
        /// Gets the interface for retrieving and manipulating security information.
        /// </summary>
        public virtual BCRoleBasedSecuredObject Securable
        {
            // A new security wrapper is created on every access.
            get { return new BCRoleBasedSecuredObject(Utils.QueryInterface<IAMRoleBasedSecuredObject>(ThePersistObject), Repository); }
        }

        /// <summary>
        /// Gets the interface for retrieving extended properties.
        /// </summary>
        public virtual BCExtendedObject Extendable
        {
            get { return new BCExtendedObject(Utils.QueryInterface<IAMExtendedObject>(ThePersistObject)); }
        }

        /// <summary>
        /// Loads the properties from the specified property set as defined in the environment.
        /// </summary>
        /// <param name="propertySetName">Name of the property set.</param>
        /// <returns>The collection of properties that was loaded with data from the database.</returns>
        public virtual BCPropertyCollection LoadProperties(string propertySetName)
        {
            // The environment, property set collection and property set are disposed once the
            // properties are loaded; only the returned collection outlives this call.
            using (BCEnvironment env = Repository.Environment)
            {
                using (BCCollection<BCPropertySet> propSetEx = env.PropertySets)
                {
                    using (BCPropertySet propertySet = propSetEx[propertySetName])
                    {
                        // The indexer lookup by name decides what happens for an unknown set name;
                        // this method adds no check of its own.
                        return Repository.GetHoldeeWrapper<BCPropertyCollection>(ThePersistObject.LoadProperties((AMPropertySet) propertySet.ThePropertySet));
                    }
                }
            }
        }

        /// <summary>
        /// Saves all modified properties in the collection.
        /// </summary>
        /// <param name="collection">The collection.</param>
        public virtual void SaveProperties(BCPropertyCollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            ThePersistObject.SaveProperties(collection.TheCollection);
        }

        /// <summary>
        /// Gets the collection of database sequences in environment that are relevant for this object.
        /// </summary>
        /// <returns>An array of sequence objects.</returns>
        /// <remarks>
        /// An array of IAMSequence objects to be filled in with a list of the objects of which the workgroup database has sequences.
        /// </remarks>
        public BCSequence[] GetSequenceList()
        {
            // Sequences are looked up by the object's long ID; null is passed as the second
            // argument.
            return Repository.GetSequenceList(ThePersistObject.LongID, null);
        }

        /// <summary>
        /// Gets the sequence with the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>A sequence object.</returns>
        public BCSequence GetSequence(string name)
        {
            return Repository.GetObjectSequence(ThePersistObject.LongID, name);
        }
    }
}
