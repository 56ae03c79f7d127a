using System;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a Field Path level, which corresponds to a node in the Field Path Tree.
    /// </summary>
    public abstract class BCFieldPathLevel : BCRepositoryObject
    {
        /// <summary>
        /// Abstract: concrete kinds of level are told apart by their runtime type, as the
        /// IsBranchPoint message below says.
        /// </summary>
        private readonly IAMFieldPathLevel _theFieldPathLevel;

        internal IAMFieldPathLevel TheFieldPathLevel
        {
            get
            {
                ThrowIfDisposed();
                return _theFieldPathLevel;
            }
        }

        /// <summary>
        /// Wraps the underlying managed BCFieldPathLevel object.
        /// </summary>
        /// <param name="objectToWrap">AMEdm object to wrap.</param>
        /// <param name="repository">Repository from O_THIS_REPOSITORY.</param>
        [CLSCompliant(false)]
        protected internal BCFieldPathLevel(IAMFieldPathLevel objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theFieldPathLevel = objectToWrap;
        }

        /// <summary>
        /// Gets/sets field path level's name.
        /// </summary>
        public string DisplayName
        {
            get { return TheFieldPathLevel.DisplayName; }
            set { TheFieldPathLevel.DisplayName = value; }
        }

        /// <summary>
        /// Gets field path level's ID.
        /// </summary>
        public string ID
        {
            get { return TheFieldPathLevel.ID; }
        }

        /// <summary>
        /// Gets/sets field path level's icon.
        /// </summary>
        public int IconIndex
        {
            get { return TheFieldPathLevel.IconIndex; }
            set { TheFieldPathLevel.IconIndex = value; }
        }

        /// <summary>
        /// Gets/sets whether the level is a branch point.
        /// </summary>
        [Obsolete("This property is deprecated. Check the type of the object using the keyword Is, e.g.: myObject is BCFieldPathBranchPoint in C# and TypeOf myObject Is BCFieldPathBranchPoint in VB.NET.", true)]
        public bool IsBranchPoint
        {
            // Marked obsolete as an error, so callers cannot compile against it; the throw covers
            // late-bound or reflection callers.
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Gets field path level's name.
        /// </summary>
        public string Name
        {
            get { return TheFieldPathLevel.Name; }
        }

        /// <summary>
        /// Gets next Field Path level.
        /// </summary>
        public BCFieldPathLevel NextLevel
        {
            get
            {
                // NextLevel is a method on the interop object, so each read makes a fresh server
                // call.
                AMFieldPathLevel level = TheFieldPathLevel.NextLevel();
                // The last level has no next level; null is returned instead of a wrapper.
                return level == null ? null : Repository.GetWrapper<BCFieldPathLevel>(level);
            }
        }

        /// <summary>
        /// Gets parent Field Path branch.
        /// </summary>
        public BCFieldPathBranch ParentBranch
        {
            get
            {
                // A level that is not under a branch yields null.
                AMFieldPathBranch branch = TheFieldPathLevel.ParentBranch;
                return branch == null ? null : Repository.GetWrapper<BCFieldPathBranch>(branch);
            }
        }

        /// <summary>
        /// Gets/sets field path level's property definition.
        /// </summary>
        /// <exception cref="ArgumentNullException">Value is <see langword="null" /> .</exception>
        public BCPropertyDef Property
        {
            // The getter does no null check, while the setter rejects null, so the property cannot
            // be cleared through this wrapper.
            get { return Repository.GetWrapper<BCPropertyDef>(TheFieldPathLevel.Property); }
            set
            {
                // Checked here because value.ThePropertyDef would otherwise throw
                // NullReferenceException.
                if (value == null) throw new ArgumentNullException("value");
                TheFieldPathLevel.Property = value.ThePropertyDef;
            }
        }

        /// <summary>
        /// Gets/sets whether the level is required.
        /// </summary>
        public bool Required
        {
            get { return TheFieldPathLevel.Required; }
            set { TheFieldPathLevel.Required = value; }
        }
    }
}
