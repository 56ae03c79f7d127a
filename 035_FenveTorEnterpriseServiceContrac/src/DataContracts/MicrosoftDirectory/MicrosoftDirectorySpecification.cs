/*
 * Holds the server and account for a directory connection. The password is kept only in encrypted
 * form: UserPassword is the stored and serialized value, and UnsafeUserPassword converts to and
 * from plain text through CryptoUtil.
 */
#region USES
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
#endregion

namespace FenveTor.EnterpriseService.Contracts.DataContracts.MicrosoftDirectory
{
    [Serializable]
	[DataContract(Namespace = EnterpriseServices.WCF_XML_NAMESPACE)]
    public class MicrosoftDirectorySpecification
    {
		[DataMember]
		public string Server { get; set; }
		[DataMember]
		public string UserName { get; set; }
		/// <summary>
		/// Holds the CryptoUtil.Encrypt output; write plain text through UnsafeUserPassword rather
		/// than here.
		/// </summary>
		[DataMember]
		public string UserPassword { get; set; }
		[XmlIgnore]
		public string UnsafeUserPassword
		{
			// A value that CryptoUtil cannot decrypt gives an empty string instead of throwing;
			// other exception types still propagate.
			get 
			{
				try
				{
					return CryptoUtil.Decrypt(this.UserPassword);
				}
				catch(System.Security.Cryptography.CryptographicException)
				{
					return string.Empty;
				}
			}
			// Overwrites UserPassword, so the next get decrypts back the value set here.
			set 
			{
				this.UserPassword = CryptoUtil.Encrypt(value);
			}
		}

		public override string ToString()
		{
			return Convert.ToString(Server);
		}
    }
}
