#region USES
using System;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ResourceContents
{
	/// <summary>
	/// Base object for resource content- Holds any types of content type and data
	/// </summary>
	[Serializable]
	public class ResourceContentDto
	{
        public int ID { get; set; }

        public int UserID { get; set; }

        public string DisplayName { get; set; }

        public string Name { get; set; }

        public ResourceContentType Type { get; set; }

        /// <summary>
        /// Raw content bytes, null until set; nothing here checks them against Type.
        /// </summary>
        public byte[] Data { get; set; }
	}
}
