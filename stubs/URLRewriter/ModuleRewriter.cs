// Stand-in for the rewriting module of the URL-rewriting library the site was built on. On each
// request it matches the application-relative path against the <LookFor> patterns of the rules
// file named by the URLXmlDoc setting and rewrites the request to the rule's <SendTo> (the
// request's own query string is kept). The client path is not rebased, so the page's resolved links
// and its form's postback address still work from the visitor's (rewritten) address. With no rules
// file, or one without a postfix, it does nothing.
namespace URLRewriter
{
	using System;
	using System.Text.RegularExpressions;
	using System.Web;
	using System.Web.Configuration;
	using System.Xml;

	public class ModuleRewriter : IHttpModule
	{
		public void Init(HttpApplication application)
		{
			application.BeginRequest += Rewrite;
		}

		public void Dispose()
		{
		}

		private static void Rewrite(object sender, EventArgs e)
		{
			HttpContext context = ((HttpApplication)sender).Context;
			XmlDocument rules = SearchDir.Load(WebConfigurationManager.AppSettings["URLXmlDoc"]);
			if (SearchDir.Postfix(rules) == "")
			{
				return;
			}
			string path = "~" + context.Request.Path.Substring(context.Request.ApplicationPath.TrimEnd('/').Length);
			foreach (XmlNode rule in rules.SelectNodes("/RewriterConfig/Rules/RewriterRule"))
			{
				Regex lookFor = new Regex("^" + rule.SelectSingleNode("LookFor").InnerText.Trim() + "$", RegexOptions.IgnoreCase);
				Match match = lookFor.Match(path);
				if (match.Success)
				{
					string sendTo = match.Result(rule.SelectSingleNode("SendTo").InnerText.Trim());
					string query = context.Request.QueryString.ToString();
					if (query != "")
					{
						sendTo += (sendTo.Contains("?") ? "&" : "?") + query;
					}
					context.RewritePath(sendTo, false);
					return;
				}
			}
		}
	}
}
