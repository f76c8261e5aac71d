// Stand-in for the URL-rewriting library the site was built on (URLRewriter.SearchDir), which
// can't be had. Its rules file is plain XML:
//   <RewriterConfig>
//     <Postfix>.html</Postfix>                      the postfix of rewritten addresses
//     <Rules>
//       <RewriterRule><LookFor>regex</LookFor><SendTo>~/Page.aspx?..$1</SendTo></RewriterRule> ...
//     </Rules>
//   </RewriterConfig>
namespace URLRewriter
{
	using System.IO;
	using System.Web.Hosting;
	using System.Xml;

	public static class SearchDir
	{
		/// <summary>The physical path of the rules file, or null when none is named.</summary>
		internal static string RulesPath(string urlXmlDoc)
		{
			if (string.IsNullOrEmpty(urlXmlDoc))
			{
				return null;
			}
			if (urlXmlDoc.StartsWith("~/") && HostingEnvironment.IsHosted)
			{
				return HostingEnvironment.MapPath(urlXmlDoc);
			}
			return urlXmlDoc;
		}

		internal static XmlDocument Load(string urlXmlDoc)
		{
			string path = RulesPath(urlXmlDoc);
			if (path == null || !File.Exists(path))
			{
				return null;
			}
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(path);
			return doc;
		}

		/// <summary>The postfix (such as ".html") the rules file gives, "" when there is no file or none is set.</summary>
		public static string GetPostfix(string urlXmlDoc)
		{
			return Postfix(Load(urlXmlDoc));
		}

		internal static string Postfix(XmlDocument rules)
		{
			XmlNode node = rules == null ? null : rules.SelectSingleNode("/RewriterConfig/Postfix");
			return node == null ? "" : node.InnerText.Trim();
		}
	}
}
