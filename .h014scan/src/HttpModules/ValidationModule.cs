using FenveTor.Hyperion.Supports;
using Newtonsoft.Json.Linq;
using System;
using System.Web;
using System.Web.Security;

namespace FenveTor.Hyperion.HttpModules
{
	public class ValidationModule : IHttpModule
	{
		#region IHttpModule Members

		public void Init(HttpApplication context)
		{

		}

		/// <summary>
		/// Acts only on .aspx/.ashx requests from an authenticated forms user whose ticket UserData
		/// holds a security token. An invalid token gets 401 with a JSON body
		/// {"IsAuthenticated":false}.
		/// </summary>
		public void CheckUserDisabled(object sender, EventArgs e)
		{
			//target only aspx or ashx
			if (IsHandler())
			{
				if ((HttpContext.Current.User != null) && (HttpContext.Current.User.Identity.IsAuthenticated))
				{
					//check only IForms authentication
					if (HttpContext.Current.User.Identity is FormsIdentity)
					{
						FormsAuthenticationTicket ticket = ((FormsIdentity)HttpContext.Current.User.Identity).Ticket;
						//check security token validation
						if (!SecurityUtils.ValidateSecurityToken(ticket.UserData))
						{
							var session = HttpContext.Current.Session;
							//return 401 for ajax request
							HttpContext.Current.Response.StatusCode = 401;
							HttpContext.Current.Response.Write(new JObject(new JProperty("IsAuthenticated", false)));
							// Ends the request here, so the page or handler never runs for a
							// rejected token.
							HttpContext.Current.Response.End();
						}
					}
				}
			}
		}

		public void Dispose()
		{
		}
		#endregion

		#region Utilities

		private bool IsHandler()
		{
			// Lowercased first, so ".ASPX" also counts as a handler.
			var filePath = HttpContext.Current.Request.FilePath.ToLower();

			return (filePath.EndsWith(".aspx") || filePath.EndsWith(".ashx"));
		}

		#endregion
	}
}
