using System;
using System.Security.Permissions;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
	#region BCProjectDefinition class

	/// <summary>
	/// Specifies the basic properties for a project.
	/// </summary>
	/// <seealso cref="BCProjectWorkflowDef" />
	public class BCProjectDefinition : BCRepositoryObject
	{
		#region Construction

		private readonly IICProjectDefinition _theProjectDefinition;

		internal IICProjectDefinition TheProjectDefinition
		{
			// Every access checks disposal before returning the wrapped project definition.
			get { ThrowIfDisposed(); return _theProjectDefinition; }
		}

		/// <summary>
		/// The constructor is private, so instances come only from the repository's wrapper
		/// factory.
		/// </summary>
		private BCProjectDefinition(IICProjectDefinition objectToWrap, BCRepository repository)
			: base(objectToWrap, repository)
		{
			_theProjectDefinition = objectToWrap;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Fetches a collection of project definitions that can be added as subprojects for this project 
		///  definition instance.
		/// </summary>
		public BCReadOnlyCollection<BCProjectDefinition> AllowedAsSubProjectDefs
		{
			get
			{
				// Each access builds a new read-only collection over the COM list.
				return new BCReadOnlyCollection<BCProjectDefinition>(
					TheProjectDefinition.AllowedAsSubProjectDefs,
					Repository.GetWrapperFactory<BCProjectDefinition>());
			}
		}
		
		/// <summary>
		/// Gets or sets the description for this project definition.
		/// </summary>
		public string Description {
			get { return TheProjectDefinition.Description; }
			set { TheProjectDefinition.Description = value; }
		}
		
		/// <summary>
		/// Gets or sets the display name for this project definition.
		/// </summary>
		public string DisplayName {
			get { return TheProjectDefinition.DisplayName; }
			set { TheProjectDefinition.DisplayName = value; }
		}
		
		/// <summary>
		/// Gets the environment this object is attached to.
		/// </summary>
		public BCEnvironment Environment
		{
			get { return Repository.Environment; }
		}
		
		/// <summary>
		/// Gets or sets a value representing the folder type for this project definition.
		/// </summary>
		public BCFolderType FolderType {
			get {
				AMFolderType iAMFolderType = TheProjectDefinition.FolderType;
				// A definition may have no folder type, so null maps to null.
				return iAMFolderType == null ? null : Repository.GetWrapper<BCFolderType>(iAMFolderType);
			}
			set {
				// Assigning null clears the folder type. Otherwise the IAMFolderType2 held by the
				// wrapper is cast to the concrete AMFolderType that the COM setter expects.
				TheProjectDefinition.FolderType = value == null ? null : (AMFolderType) value.TheFolderType;
			}
		}
		
		/// <summary>
		/// Gets a value that uniquely identifies this project definition.
		/// </summary>
		public string ID {
			get { return TheProjectDefinition.ID; }
		}
		
		/// <summary>
		/// Gets or sets the name of this project definition.
		/// </summary>
		/// <remarks>
		/// <para>Note that project definition names must be unique.</para>
		/// </remarks>
		public string Name {
			get { return TheProjectDefinition.Name; }
			// Renaming writes ChangeName, while the getter reads Name.
			set { TheProjectDefinition.ChangeName = value; }
		}
		
		/// <summary>
		/// Gets a collection of project definitions that are used as subprojects for this project.
		/// </summary>
		public BCCollection<BCProjectDefinition> SubProjectDefinitions {
			get
			{
				return new BCCollection<BCProjectDefinition>(TheProjectDefinition.SubProjectDefinitions,
					Repository.GetWrapperFactory<BCProjectDefinition>());
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether or not you can use this project definition to instantiate a 
		///  top-level project.
		/// </summary>
		public bool TopLevelProjectAllowed {
			get { return TheProjectDefinition.TopLevelProjectAllowed; }
			set { TheProjectDefinition.TopLevelProjectAllowed = value; }
		}
		
		/// <summary>
		/// Gets a value representing the workflow definition for this project.
		/// </summary>
		public BCProjectWorkflowDef WorkflowDefinition {
			// The COM workflow definition is wrapped without a null check.
			get { return Repository.GetWrapper<BCProjectWorkflowDef>(TheProjectDefinition.WorkflowDefinition); }
		}
		
		/// <summary>
		/// Gets a value representing the project workflow interlocks associated with this project definition.
		/// </summary>
		public BCCollection<BCWorkflowInterlock> WorkflowInterlocks {
			get
			{
				return new BCCollection<BCWorkflowInterlock>(TheProjectDefinition.WorkflowInterlocks,
					Repository.GetWrapperFactory<BCWorkflowInterlock>());
			}
		}
		#endregion

		#region Workflow Interlock

		/// <summary>
		/// Instantiates a new workflow interlock in this instance's collection of workflow interlocks and of the 
		///  specified subclass.
		/// </summary>
		/// <typeparam name="T">The type of <see cref="BCWorkflowInterlock"/> to create.</typeparam>
		/// <returns>The new object.</returns>
		public T NewWorkflowInterlock<T>() where T : BCWorkflowInterlock
		{
			// The cast relies on the repository producing a wrapper of type T for the created
			// kind. It throws InvalidCastException if it does not.
			return (T) NewWorkflowInterlock(typeof(T));
		}

		/// <summary>
		/// Instantiates a new workflow interlock in this instance's collection of workflow interlocks, of the 
		///  specified subclass type, and using the given name.
		/// </summary>
		/// <param name="name">The name for the instance.</param>
		/// <typeparam name="T">The type of <see cref="BCWorkflowInterlock"/> to create.</typeparam>
		/// <returns>The new object.</returns>
		public T NewWorkflowInterlock<T>(string name) where T : BCWorkflowInterlock
		{
			return (T) NewWorkflowInterlock(typeof(T), name);
		}

		/// <summary>
		/// Instantiates a new workflow interlock in this instance's collection of workflow interlocks, of the 
		///  specified type.
		/// </summary>
		/// <param name="type">The <c>Type</c> to create. Must be assignable to a <c>BCWorkflowInterlock</c>.
		/// </param>
		/// <returns>The new object.</returns>
		public BCWorkflowInterlock NewWorkflowInterlock(Type type)
		{
			return NewWorkflowInterlock(type, null);
		}

		/// <summary>
		/// Instantiates a new workflow interlock in this instance's collection of workflow interlocks, of the 
		/// specified type and name.
		/// </summary>
		/// <param name="name">The name for the instance.</param>
		/// <param name="type">The <c>Type</c> to create. Must be assignable to a <c>BCWorkflowInterlock</c>.
		/// </param>
		/// <returns>The new object.</returns>
		public BCWorkflowInterlock NewWorkflowInterlock(Type type, string name)
		{
			// The type check below needs a non-null type, so null is rejected first.
			if (type == null)
				throw new ArgumentNullException("type");
			Type baseType = typeof (BCWorkflowInterlock);
			// Only BCWorkflowInterlock or its subclasses can be created, because the result is
			// returned as that type.
			if (!baseType.IsAssignableFrom(type))
			{
				throw new ArgumentException(
					string.Format(
						Properties.Resources.Argument_NotAssignable_InvalidType,
						baseType.GetType().Name), "type");
			}
			// The project workflow kind is the default. Any assignable type other than the
			// document interlock, including the base class itself, creates a project workflow
			// interlock.
			var iAMType = WORKFLOW_INTERLOCK_TYPE.WFILOCK_TYPE_PROJECT_WORKFLOW;
			if (type == typeof (BCDocumentWorkflowInterlock))
			{
				iAMType = WORKFLOW_INTERLOCK_TYPE.WFILOCK_TYPE_DOCUMENT_WORKFLOW;
			}
			else if (type == typeof (BCProjectWorkflowInterlock))
			{
				iAMType = WORKFLOW_INTERLOCK_TYPE.WFILOCK_TYPE_PROJECT_WORKFLOW;
			}
			
			// The kind of COM interlock created decides which wrapper the repository returns.
			return Repository.GetWrapper<BCWorkflowInterlock>(
				TheProjectDefinition.NewWorkflowInterlock((int)iAMType, name));
		}

		/// <summary>
		/// Adds a new <see cref="BCWorkflowInterlock" /> instance to this instance's collection of workflow 
		/// interlocks. (obsolete)
		/// </summary>
		/// <param name="type">The type of <see cref="BCWorkflowInterlock" /> to create.</param>
		/// <returns>The new object.</returns>
		[Obsolete("This method might be removed from future versions. " +
			"Use the overloaded \"NewWorkflowInterlock\" method.")]
		public BCWorkflowInterlock NewWorkflowInterlock(WorkflowInterlockKind type)
		{
			// A null name leaves the naming to the COM object.
			return NewWorkflowInterlock(type, null);
		}

		/// <summary>
		/// Instantiates a new workflow interlock in this instance's collection of workflow interlocks, of the 
		///  specified type and with the given name. (obsolete)
		/// </summary>
		/// <param name="name">The name for the instance.</param>
		/// <param name="type">The type of <see cref="BCWorkflowInterlock" /> to create.</param>
		/// <returns>The new object.</returns>
		[Obsolete("This method might be removed from future versions. " +
			"Use the overloaded \"NewWorkflowInterlock\" method.")]
		public BCWorkflowInterlock NewWorkflowInterlock(WorkflowInterlockKind type, string name)
		{
			return Repository.GetWrapper<BCWorkflowInterlock>(
				TheProjectDefinition.NewWorkflowInterlock((int)type, name));
		}
		#endregion
	}
	#endregion
}
