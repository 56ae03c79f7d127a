using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Web.Api.Models.Responses
{
	/// <summary>
	/// Represents operation result of a batch operation.
	/// </summary>
	/// <typeparam name="T">Type of processed items in the batch.</typeparam>
	public class BatchOperationResponse<T>
	{
		/// <summary>
		/// Gets or sets the operation results.
		/// </summary>
		/// <value>The results of the operation.</value>
		public List<OperationResult<T>> Results { get; set; }
	}
}
