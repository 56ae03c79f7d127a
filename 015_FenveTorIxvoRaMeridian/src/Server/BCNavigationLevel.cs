using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a navigation level.
    /// </summary>
    public class BCNavigationLevel : BCRepositoryObject
    {
        /// <summary>
        /// Held directly so the checked accessor below can refuse use after this wrapper is
        /// disposed.
        /// </summary>
        private readonly IAMNavigationLevel _theNavigationLevel;
        /// <summary>
        /// Every member goes through this accessor, so any call on a disposed wrapper throws
        /// instead of reaching the COM object.
        /// </summary>
        internal IAMNavigationLevel TheNavigationLevel { get { ThrowIfDisposed(); return _theNavigationLevel; } }
        /// <summary>
        /// Private, so instances are built only from inside this class; NextLevel creates one
        /// directly rather than asking the repository for a shared wrapper.
        /// </summary>
        private BCNavigationLevel(IAMNavigationLevel objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            // The same COM reference is given to the base class and kept here typed, so no
            // interface query is needed.
            _theNavigationLevel = objectToWrap;
        }
        /// <summary>
        /// Gets or sets the display name of this navigation level. 
        /// </summary>
        public string DisplayName { get { return TheNavigationLevel.DisplayName; } set { TheNavigationLevel.DisplayName = value; } }
        /// <summary>
        /// Gets the object ID of the navigation level. 
        /// </summary>
        public string ID { get { return TheNavigationLevel.ID; } }
        /// <summary>
        /// Gets or sets the index into a predefined list of icons. 
        /// </summary>
        public int IconIndex { get { return TheNavigationLevel.IconIndex; } set { TheNavigationLevel.IconIndex = value; } }
        /// <summary>  
        /// Includes documents and folders that do not evaluate to a member of a 
        /// navigation level property value set. 
        /// </summary>
        public bool IncludeNotCategorised
        {
            // Read and written straight through to the server object; nothing is cached in the
            // wrapper.
            get { return TheNavigationLevel.IncludeNotCategorised; }
            set { TheNavigationLevel.IncludeNotCategorised = value; }
        }
        /// <summary> 
        /// Checks if this level is the last level in the hierarchy.
        /// </summary>
        public bool IsLastLevel { get { return TheNavigationLevel.IsLastLevel; } }
        /// <summary>  
        /// Gets the object name of the navigation level.
        /// </summary>
        public string Name { get { return TheNavigationLevel.Name; } }
        /// <summary>
        /// Gets the next level in the navigation hierarchy. 
        /// </summary>
        public BCNavigationLevel NextLevel { get { return new BCNavigationLevel(TheNavigationLevel.NextLevel, Repository); } }
        /// <summary>
        /// Gets the property definitions of this navigation level. 
        /// </summary>
        public BCCollection<BCPropertyDef> Properties { get { return new BCCollection<BCPropertyDef>(TheNavigationLevel.Properties, Repository.GetWrapperFactory<BCPropertyDef>()); } }
    }
}
