/*
 * Checks the current host against the Pelletro app setting by searching it for salted MD5 hex
 * hashes. The request's server name is hashed, and for names shorter than 32 characters only the
 * tail of the hash is used. IsValidateCopyRight also requires hashes of the name length and of a
 * fixed product string.
 */
namespace PelleTro.ERP.Data
{
    using System;
	using System.Web;
	using System.Web.Configuration;
	using System.Web.Security;

	public class Validate
	{
		public bool validateA()
		{
			// Any exception, such as a missing setting or no current HttpContext, yields false.
			try
			{
				string name = HttpContext.Current.Request.ServerVariables["SERVER_NAME"].ToLower();
				int length = name.Length;
				string s = WebConfigurationManager.AppSettings["Pelletro"];

				string serverName = name;
				serverName = MD5(serverName);
				if (length < 32)
				{
					// For a 10-character host name, the 32-character hash keeps only its last 22
					// characters.
					serverName = serverName.Substring(length);
				}
				if (s.Contains(serverName))
				{
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}
		public bool validateC()
		{
			return true;
		}

		public bool validateD()
		{
			return true;
		}

		/// <summary>
		/// Wraps the input between three fixed salt pieces, then returns the uppercase hex MD5
		/// digest of the whole string.
		/// </summary>
		public string MD5(string str)
		{
			string s=string.Format("SALT_PART_1{0}SALT_PART_2{0}SALT_PART_3", str);
			return FormsAuthentication.HashPasswordForStoringInConfigFile(s, "MD5");
		}

		public bool IsValidateCopyRight()
		{
			string name = HttpContext.Current.Request.ServerVariables["SERVER_NAME"].ToLower();
			int length = name.Length;
			string s = WebConfigurationManager.AppSettings["Pelletro"];

			string serverName = name;
			serverName = MD5(serverName);
			if (length < 32)
			{
				serverName = serverName.Substring(length);
			}

			string size = length.ToString();
			size = MD5(size);

			string webName = "ContosoCwms 2008 Version";
			webName = MD5(webName);

			if (s.Contains(serverName) && s.Contains(size) && s.Contains(webName))
			{
				return true;
			}
            else return false;
		}

	}
}
