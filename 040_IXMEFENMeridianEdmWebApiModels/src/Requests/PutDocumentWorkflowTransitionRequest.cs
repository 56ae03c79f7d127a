using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Requests
{
	public class PutDocumentWorkflowTransitionRequest
	{
		/// <summary>
		/// Gets or sets the comment.
		/// </summary>
		/// <value>The comment.</value>
		public string Comment { get; set; }
		/// <summary>
		/// Gets or sets the to do persons.
		/// </summary>
		/// <value>The to do persons.</value>
		public List<string> ToDoPersons { get; set; }
	}
}
