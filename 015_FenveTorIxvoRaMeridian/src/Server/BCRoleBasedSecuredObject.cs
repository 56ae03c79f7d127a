using System;

using FenveTor.IxvoRa.Interop;
using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Properties;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a secured object within a role-based security system.
    /// </summary>
    public class BCRoleBasedSecuredObject : DisposableObject
    {
        private readonly IAMRoleBasedSecuredObject2 _theSecuredObject;
        private readonly BCRepository _repository;

        internal new IAMRoleBasedSecuredObject2 TheSecuredObject
        {
            get
            {
                ThrowIfDisposed();
                return _theSecuredObject;
            }
        }

        /// <summary>
        /// Accepts the base interface but keeps the version 2 interface, so construction fails if
        /// the object does not support it.
        /// </summary>
        internal BCRoleBasedSecuredObject(IAMRoleBasedSecuredObject objectToWrap, BCRepository repository)
            : base(objectToWrap)
        {
            if (repository == null)
            {
                throw new ArgumentNullException("repository");
            }

            _repository = repository;
            _theSecuredObject = Utils.QueryInterface<IAMRoleBasedSecuredObject2>(objectToWrap);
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
        /// Returns the <see cref="BCRoleBasedEnclosure"/> object (e.g. <see cref="TaskDefsFolder"/>, <see cref="IndexGroupDef"/>, etc.) that contains the current object, or null in case of failure.
        /// </summary>
        public BCRoleBasedEnclosure Enclosure
        {
            get
            {
                // No enclosure yields null rather than an exception.
                IAMObject enclosure = TheSecuredObject.EnclosureObject;
                // The enclosure is obtained through GetHoldeeWrapper, which differs from the
                // GetWrapper call used in NewAssignment.
                return enclosure == null ? null : Repository.GetHoldeeWrapper<BCRoleBasedEnclosure>(Utils.QueryInterface<IAMRoleBasedEnclosure>(enclosure));
            }
        }

        /// <summary>
        /// Determines if the current user has the specified privilege.
        /// </summary>
        /// <param name="privilegeName">The name of the privilege to check for.</param>
        /// <returns>Returns true if the user has the specified privilege, false otherwise.</returns>
        public bool HasPrivilege(string privilegeName)
        {
            return TheSecuredObject.HasPrivilege(privilegeName);
        }

        /// <summary>
        /// Determines if a privilege is effectively given to the current user (i.e. given by one of his roles), taking relations into account. For Privilege of type <b>Relation</b>, check if the user has an effective Privilege of type <b>Allow</b> for each members of any contributing relations.
        /// </summary>
        /// <param name="privilegeName">The name of the privilege to check for.</param>
        /// <returns>Returns true if the current user has an privilege of type granted, denied, allowed, or not allowed by a relation, false otherwise.</returns>
        public bool IsPrivilegeGrantedToUser(string privilegeName)
        {
            // A null user name is passed through to the COM call, and the name is used as given.
            return IsPrivilegeGrantedToUser(privilegeName, null, PrivilegeNameFlags.PRIVILEGE_NAME_USE_ORIGINAL);
        }

        /// <summary>
        /// Determines if a privilege is effectively given to a user (i.e. at least one of his roles grant that privilege), taking into account any user role inheritance and the eventual relations defining that Privilege. For Privilege of type Relation, check if the user has an effective Privilege of type Allow for each members of any contributing relations. 
        /// </summary>
        /// <param name="privilegeName">The name of the privilege to check for.</param>
        /// <param name="userName">The user name of the user to check which user role this object holds.</param>
        /// <returns>Returns true if the current user has an privilege of type granted, denied, allowed, or not allowed by a relation, false otherwise.</returns>
        public bool IsPrivilegeGrantedToUser(string privilegeName, string userName)
        {
            return IsPrivilegeGrantedToUser(privilegeName, userName, PrivilegeNameFlags.PRIVILEGE_NAME_USE_ORIGINAL);
        }

        /// <summary>
        /// Determines if a privilege is effectively given to a user (i.e. at least one of his roles grant that privilege), taking into account any user role inheritance and the eventual relations defining that Privilege. For Privilege of type Relation, check if the user has an effective Privilege of type Allow for each members of any contributing relations. 
        /// </summary>
        /// <param name="privilegeName">The name of the privilege to check for.</param>
        /// <param name="userName">The user name of the user to check which user role this object holds.</param>
        /// <param name="flags">A combination of the <see cref="PrivilegeNameFlags"/> constants that identify how the privilege name will be used.</param>
        /// <returns>Returns true if the current user has an privilege of type granted, denied, allowed, or not allowed by a relation, false otherwise.</returns>
        public bool IsPrivilegeGrantedToUser(string privilegeName, string userName, PrivilegeNameFlags flags)
        {
            // Queries the version 3 interface on each call; objects without it fail here.
            return Utils.QueryInterface<IAMRoleBasedSecuredObject3>(TheSecuredObject).IsPrivilegeGrantedToUser(privilegeName, userName, (int)flags);
        }

        /// <summary>
        /// Returns a table view collection of all privileges that this object answers to.
        /// </summary>
        /// <remarks>
        /// If you wish to have only the privileges of this object (and not the ones in the global namespace, you should filter the returned Table by the value of the "Secured Object ID" property.
        /// </remarks>
        public BCReadOnlyCollection<BCPrivilege> Privileges
        {
            get
            {
                // If this is null, the collection is read from the section's table view collection
                // 1 instead.
                AMTableViewROCollection privileges = TheSecuredObject.Privileges;
                if (privileges == null)
                {
                    // Enterprise bug: may return a null object even if it claims that there are privileges.
                    IAMSection section = Utils.QueryInterface<IPersistAMSection>(Repository.TheRepository).AMSection;
                    // The section is disposed once the table view collection has been taken from
                    // it.
                    using ((IDisposable)section)
                    {
                        privileges = Utils.QueryInterface<AMTableViewROCollection>(section.GetTableViewCollection(1));
                    }
                }
                // Each read returns a new collection wrapper.
                return new BCReadOnlyCollection<BCPrivilege>(privileges, _repository.GetWrapperFactory<BCPrivilege>());
            }
        }

        /// <summary>
        /// Determines if the specified user has the specified privilege.
        /// </summary>
        /// <param name="userName">The name of the user to check if he has the privilege.</param>
        /// <param name="privilegeName">The name of the privilege to check for.</param>
        /// <returns>Returns true if the user has the specified privilege, false otherwise.</returns>
        public bool UserHasPrivilege(string userName, string privilegeName)
        {
            return TheSecuredObject.UserHasPrivilege(userName, privilegeName);
        }

        /// <summary>
        /// Determines if the specified user has the specified role.
        /// </summary>
        /// <param name="userName">The name of the user to check if holds the role.</param>
        /// <param name="roleName">The name of the role to check for.</param>
        /// <returns>Returns true if the user has the specified role, false otherwise.</returns>
        public bool UserHasRole(string userName, string roleName)
        {
            return TheSecuredObject.UserHasRole(userName, roleName);
        }
    }
}
