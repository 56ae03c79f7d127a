using System;
using System.Diagnostics.CodeAnalysis;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a Field Path branch, which corresponds to a child branch node in the Field Path Tree.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "Done by theFieldPathBranch object.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1", Justification = "Done by theFieldPathBranch object.")]
    public class BCFieldPathBranch : BCRepositoryObject
    {
        /// <summary>
        /// A branch is a child node in the tree; its levels form a separate list from the
        /// definition's top-level levels.
        /// </summary>
        private readonly IAMFieldPathBranch _theFieldPathBranch;

        internal IAMFieldPathBranch TheFieldPathBranch
        {
            get
            {
                ThrowIfDisposed();
                return _theFieldPathBranch;
            }
        }        

        private BCFieldPathBranch(IAMFieldPathBranch objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theFieldPathBranch = objectToWrap;
        }                                         

        /// <summary>
        /// Gets/sets Field Path branch's name.
        /// </summary>
        public string DisplayName
        {
            get { return TheFieldPathBranch.DisplayName; }
            set { TheFieldPathBranch.DisplayName = value; }
        }

        /// <summary>
        /// Gets document types.
        /// </summary>
        public BCCollection<BCDocumentType> DocumentTypes
        {
            get { return new BCCollection<BCDocumentType>(TheFieldPathBranch.DocumentTypes, Repository.GetWrapperFactory<BCDocumentType>()); }
        }

        /// <summary>
        /// Gets level with a specified name.
        /// </summary>
        /// <param name="name">Level's name.</param>
        /// <returns>Level, if found, <see langword="null" /> otherwise.</returns>
        public BCFieldPathLevel GetLevelWithName(string name)
        {
            AMFieldPathLevel level = TheFieldPathBranch.GetLevelWithName(name);
            return Repository.GetWrapper<BCFieldPathLevel>(level);
        }

        /// <summary>
        /// Gets Field Path Branch's ID.
        /// </summary>
        public string ID
        {
            get { return TheFieldPathBranch.ID; }
        }

        /// <summary>
        /// Gets/sets Field Path Branch's icon.
        /// </summary>
        public int IconIndex
        {
            get { return TheFieldPathBranch.IconIndex; }
            set { TheFieldPathBranch.IconIndex = value; }
        }

        /// <summary>
        /// Gets Field Path Branch's levels.
        /// </summary>
        public BCCollection<BCFieldPathLevel> Levels
        {
            get { return new BCCollection<BCFieldPathLevel>(TheFieldPathBranch.Levels, Repository.GetWrapperFactory<BCFieldPathLevel>()); }
        }

        /// <summary>
        /// Gets Field Path Branch's name.
        /// </summary>
        public string Name
        {
            get { return TheFieldPathBranch.Name; }
        }

        /// <summary>
        /// Creates a new level.
        /// </summary>
        /// <param name="name">Level's name.</param>
        /// <returns>The new level.</returns>
        public BCFieldPathLevel NewLevel(string name)
        {
            // An index of -1 is forwarded unchanged, as in the definition's NewLevel.
            return NewLevel(name, -1);
        }

        /// <summary>
        /// Creates a new level.
        /// </summary>
        /// <param name="name">Level's name.</param>
        /// <param name="index">Index at which the new star will be inserted.</param>
        /// <returns>The new level.</returns>
        public BCFieldPathLevel NewLevel(string name, int index)
        {
            AMFieldPathLevel level = TheFieldPathBranch.NewLevel(name, index);
            return Repository.GetWrapper<BCFieldPathLevel>(level);
        }

        /// <summary>
        /// Gets parent level.
        /// </summary>
        public BCFieldPathLevel ParentLevel
        {
            get
            {
                // Unlike the other lookups, this level goes to GetWrapper without a null check.
                AMFieldPathLevel level = TheFieldPathBranch.ParentLevel;
                return Repository.GetWrapper<BCFieldPathLevel>(level);
            }
        }

        #region IAMFieldPathFolderTypeAvailability Members (implemented in each AMFieldPathXXXXX)

        /// <summary>
        /// Gets folder types that can be created.
        /// </summary>
        public BCCollection<BCFolderType> CreatableFolderTypes
        {
            // Queried each time from the branch object; each read returns a new collection
            // wrapper.
            get
            { return new BCCollection<BCFolderType>(Utils.QueryInterface<IAMFieldPathFolderTypeAvailability>(TheFieldPathBranch).CreatableFolderTypes,
                    Repository.GetWrapperFactory<BCFolderType>()); }
        }

        /// <summary>
        /// Gets/sets whether folder creation is disabled.
        /// </summary>
        public bool DisableAMFolder
        {
            get { return Utils.QueryInterface<IAMFieldPathFolderTypeAvailability>(TheFieldPathBranch).DisableAMFolder; }
            // The set goes through a fresh cast just like the get; nothing is cached between them.
            set { Utils.QueryInterface<IAMFieldPathFolderTypeAvailability>(TheFieldPathBranch).DisableAMFolder = value; }
        }

        #endregion
    }
}
