using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
using PelleTro.AdminUrl.BLL;

namespace PelleTro.ERP.Web.Controls
{
    public class WebsiteInfo : System.Web.UI.UserControl
    {

        protected string _showName;
        protected string _cssClass;
        protected System.Web.UI.WebControls.Label ShowContent;

        protected void Page_Load(object sender, EventArgs e)
        {
            Validate validate = new Validate();
            string Power = "<div class='foot'>Powered by <a href='http://www.sitecms.example/' class='thisclass' target='_blank'>dorsaLia</a> 1.0&nbsp;&nbsp;Copyright &copy;  2008-2010&nbsp;&nbsp; <a href='http://www.sitevendor.example' target='_blank'>Pelletro</a> <span>Inc.</span></div>";
            if (_showName == "CopyRight")
            {
                string language = Website.GetLanguage();
                string webFile = Server.MapPath("~/App_Data/WebsiteInfo.xml");
                XmlProvider CtlXml = new XmlProvider(webFile);
                // The XPath selects the Info element whose Language child equals the current
                // language value.
                DataRow r = CtlXml.ReadNode("descendant::Info[Language=" + language + "]");
                if (validate.IsValidateCopyRight())
                {
                    ShowContent.Text = (string)r["WebsiteBottm"];
                }
                else
                {
                    ShowContent.Text = (string)r["WebsiteBottm"] + Power; //判断文件里的版权，如果没改的话，就添加友情提示的显示
                }
            }
            else
            {
                // Any other ShowName, including null, is passed straight to Website.GetHtmlValue.
                ShowContent.Text = Website.GetHtmlValue(_showName);
            }
        }
        public string ShowName
        {
            set
            {
                _showName = value;
            }
            get
            {
                return _showName;
            }
        }
        public string CssClass
        {
            set
            {
                _cssClass = value;
                // The setter writes through to the label at once, so ShowContent must already
                // exist when CssClass is assigned.
                ShowContent.CssClass = _cssClass;
            }
            get
            {
                return _cssClass;
            }
        }
        protected void LoginOut_Click(object sender, EventArgs e)
        {

            // The member is logged out before the redirect.
            PelleTro.ERP.WebsiteData.MemberLogin.Out();
            if (Website.IsURLRewriter())
            {
                // With rewriting, the language is appended to "index", e.g. language 1 and postfix
                // ".html" give "~/index1.html"; LoginIn_Click puts the language in a folder
                // instead.
                System.Web.HttpContext.Current.Response.Redirect(string.Format("~/index{0}" + Function.GetPostfixName(), Website.GetLanguage()));
            }
            else
            {
                System.Web.HttpContext.Current.Response.Redirect(string.Format("~/Index.aspx?Language={0}", Website.GetLanguage()));
            }
        }

        /// <summary>
        /// 得到后缀名如果没有则返回空
        /// </summary>
        protected string GetPostfixName()
        {
            // Returns whatever postfix GetURLRewriterFile reports.
            GetURLRewriterFile geturl = new GetURLRewriterFile();
            return geturl.GetPostfix();
        }

        protected void LoginIn_Click(object sender, EventArgs e)
        {
            if (Website.IsURLRewriter())
            {
                // The rewritten login target is "~/{language}/index" plus the postfix, while the
                // plain form matches the logout target.
                System.Web.HttpContext.Current.Response.Redirect(string.Format("~/{0}/index"+Function.GetPostfixName(), Website.GetLanguage()));
            }
            else
            {
                System.Web.HttpContext.Current.Response.Redirect(string.Format("~/Index.aspx?Language={0}", Website.GetLanguage()));
            }
        }
    }
}
