using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// One workflow transition a document can take, with what it demands of the user.
	/// </summary>
	public class GetDocumentWorkflowTransitionResponse
	{
		/// <summary>
		/// Top-level constructor
		/// </summary>
		public GetDocumentWorkflowTransitionResponse()
		{
			//Create subitems so that they are never null
			ToDoPersons = new List<User>();
		}

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public string Id { get; set; }
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this transition requires an eSignature.
		/// </summary>
		/// <value><c>true</c> if an eSignature is required; otherwise, <c>false</c>.</value>
		public bool ESignatureRequired { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether comments are required.
		/// </summary>
		/// <value><c>true</c> if comments are required; otherwise, <c>false</c>.</value>
		public bool CommentsRequired { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether wizard pages are required.
		/// </summary>
		/// <value><c>true</c> if wizard pages are required; otherwise, <c>false</c>.</value>
		public bool WizardPagesRequired { get; set; }
		/// <summary>
		/// Gets or sets the to do persons.
		/// </summary>
		/// <value>The to do persons.</value>
		public List<User> ToDoPersons { get; set; }
		/// <summary>
		/// Gets or sets the type of the to do persons.
		/// </summary>
		/// <value>The type of the to do persons.</value>
		public UserAssignmentKind ToDoPersonAssignment { get; set; }

		public class User
		{
			/// <summary>
			/// Gets or sets the name.
			/// </summary>
			/// <value>The name.</value>
			public string Name { get; set; }
			/// <summary>
			/// Gets or sets the full name.
			/// </summary>
			/// <value>The full name.</value>
			public string FullName { get; set; }
			/// <summary>
			/// Gets or sets a value indicating whether this <see cref="User"/> is default.
			/// </summary>
			/// <value><c>true</c> if default; otherwise, <c>false</c>.</value>
			public bool IsDefault { get; set; }
		}

		/// <summary>
		/// Describes how to-do persons are chosen; None is 0 and is the default of a new instance.
		/// </summary>
		public enum UserAssignmentKind
		{
			/// <summary>
			/// None
			/// </summary>
			None = 0,
			/// <summary>
			/// Fixed
			/// </summary>
			Fixed = 1,
			/// <summary>
			/// Single
			/// </summary>
			Single = 2,
			/// <summary>
			/// Multiple
			/// </summary>
			Multiple = 3,
			// Names the EDM domain (034) uses.
			NoValueAllowed = None,
			DefaultValue = Fixed,
			Required = Single,
			MultipleSelectionRequired = Multiple,
		}
	}
}
