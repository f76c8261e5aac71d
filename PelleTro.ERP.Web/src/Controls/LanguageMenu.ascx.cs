/*
 * Renders the site's language picker as an HTML unordered list of links. Page_Load calls Bind on
 * every request. Bind reads the LanguageList pairs from App_Data/WebsiteInfo.xml into a sorted
 * list and writes one list item per pair into the LanguageList literal. Each link takes a
 * rewritten form or a query-string form, depending on whether URL rewriting is on.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;

using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.Controls
{
    public class LanguageMenu : System.Web.UI.UserControl
    {
        protected Literal LanguageList;

        protected void Page_Load(object sender, EventArgs e)
        {
            Bind();
        }

        protected void Bind()
        {
            System.Collections.SortedList _sList = new System.Collections.SortedList();

            XmlProvider myProvider = new XmlProvider();
            myProvider.FilePath = HttpContext.Current.Server.MapPath("~/App_Data/WebsiteInfo.xml");
            // A SortedList orders its entries by key, so the menu follows key order rather than
            // the order of the nodes in the file.
            _sList = myProvider.ReadNode("descendant::LanguageList", "Value", "Text");

            // The key list and value list share indices, so languageValues[i] and languageNames[i]
            // always come from the same entry.
            IList languageValues = _sList.GetKeyList();
            IList languageNames = _sList.GetValueList();

            StringBuilder _sb = new StringBuilder();

            for (int i = 0; i < _sList.Count; i++)
            {
                string _sitePath = VirtualPathUtility.ToAbsolute("~/");
                if (Website.IsURLRewriter())
                {
                    // For example, a site root of "/" and a language value of 2 give a link to
                    // "/index2" followed by the configured postfix.
                    _sb.AppendFormat("<li><a href=\"{0}index{1}" + Function.GetPostfixName() + "\">{2}</a></li>\n", _sitePath, languageValues[i], languageNames[i]);
                }
                else
                {
                    _sb.AppendFormat("<li><a href=\"{0}Index.aspx?language={1}\">{2}</a></li>\n",_sitePath, languageValues[i], languageNames[i]);
                }
            }

            LanguageList.Text = String.Format("<ul id=\"languageMenuUl\">\n{0}</ul>\n", _sb.ToString());
        }
    }
}
