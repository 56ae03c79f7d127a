using System;

using FenveTor.IxvoRa.Interop;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Properties;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents an enclosure (storage place) for user role assignments.
    /// </summary>
    public class BCRoleBasedEnclosure : DisposableObject
    {
        private readonly IAMRoleBasedEnclosure _theEnclosure;
        private readonly BCRepository _repository;

        internal new IAMRoleBasedEnclosure TheEnclosure
        {
            get
            {
                ThrowIfDisposed();
                return _theEnclosure;
            }
        }

        /// <summary>
        /// Private constructor, so instances come only from the repository's wrapper machinery. The
        /// repository is required to wrap assignments and new role assignments.
        /// </summary>
        private BCRoleBasedEnclosure(IAMRoleBasedEnclosure objectToWrap, BCRepository repository)
            : base(objectToWrap)
        {
            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }

            _repository = repository;
            _theEnclosure = objectToWrap;
        }

        /// <summary>
        /// The repository that contains the object.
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
        /// Returns the collection of role assignments (<see cref="BCUserRoleAssignment"/> objects) for an object.
        /// </summary>
        public BCCollection<BCUserRoleAssignment> Assignments
        {
            // Builds a new wrapper on every read; callers own each returned collection.
            get { return new BCCollection<BCUserRoleAssignment>(TheEnclosure.Assignments, _repository.GetWrapperFactory<BCUserRoleAssignment>()); }
        }

        /// <summary>
        /// Determines if the enclosure should inherit its role assignments from the parent enclosure given the user role inheritance settings of the parent folder.
        /// </summary>
        /// <remarks>
        /// When this property is set to true, the enclosure no longer contains its own roles. Access to this objet is granted based on the role assignments set on the parent enclosure.
        /// </remarks>
        public bool InheritFromParent
        {
            get { return TheEnclosure.InheritFromParent; }
            set { TheEnclosure.InheritFromParent = value; }
        }

        /// <summary>
        /// Creates a new assignment for the specified user and role.
        /// </summary>
        /// <param name="userOrUsergroup">The name of user or user group.</param>
        /// <param name="role">The role to assign to the user or user group.</param>
        /// <returns>Returns a <see cref="BCUserRoleAssignment"/> object that represents the new assignment.</returns>
        public BCUserRoleAssignment NewAssignment(string userOrUsergroup, BCUserRole role)
        {
            // A null role is passed to COM as null, and the result is wrapped through the
            // repository.
            return _repository.GetWrapper<BCUserRoleAssignment>(TheEnclosure.NewAssignment(userOrUsergroup, (AMUserRole)role?.TheUserRole));
        }

        /// <summary>
        /// Propagates the value of the Roles property to the values of each of its inherited enclosures (if the ApplyToSecurity property of the roles is set to PV_YES), and restores user role inheritance to child objects (if this enclosure is inheriting rights from its parent).
        /// </summary>
        public void PropagateAssignments()
        {
            TheEnclosure.PropagateAssignments();
        }

        /// <summary>
        /// Replaces all the assignments of this enclosure with a copy of the assignments from the specified enclosure.
        /// </summary>
        /// <param name="enclosure">A <see cref="BCRoleBasedEnclosure"/> object to replace the assignments with.</param>
        public void ReplaceAssignments(BCRoleBasedEnclosure enclosure)
        {
            // A null enclosure is passed through to COM as null.
            TheEnclosure.ReplaceAssignments(enclosure?.TheEnclosure);
        }
    }
}
