/*
 * Master page for the admin area. Page_Load redirects to Login.aspx unless ManagerLogin.Validate
 * passes. On first load it fills the language drop-down and sets the footer from the
 * WebsiteInfo.xml node for the current language. Changing the language stores the new choice and
 * redirects to LoginInfo.aspx, and the logout button clears the login and transfers to Login.aspx.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;
namespace PelleTro.ERP.Web.admin
{
    public class main : System.Web.UI.MasterPage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label UserNameMessage;
        protected HyperLink ChangePassWord;
        protected Label SiteLanguageStr;
        protected DropDownList SiteLanguageList;
        protected LinkButton LoginOut;
        protected ContentPlaceHolder LeftMenu;
        protected ContentPlaceHolder MidContent;
        protected Label CopyRight;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (ManagerLogin.Validate())
            {
                UserNameMessage.Text = (string)Session["ManagerName"]+"&nbsp;您好！";
            }
            else
            {
                // Passing true ends the response, so nothing after this line runs for a visitor
                // who is not logged in.
                Response.Redirect("Login.aspx", true);
            }
            if (!IsPostBack)
            {
                Bind();
                string SiteLanguage = SiteInfo.SiteLanguage();
                string xmlFullFile = Server.MapPath("~/App_Data/WebsiteInfo.xml");
                XmlProvider xmlProvider = new XmlProvider(xmlFullFile);
                // The XPath picks the Info node whose Language child equals the current site
                // language, for example Language=1.
                DataRow dr = xmlProvider.ReadNode(string.Format("descendant::Info[Language={0}]", SiteLanguage));
                Validate v = new Validate();
                string Bottm = "<div class='foot'>Powered by <a href='http://www.cwms.example/' class='thisclass' target='_blank'>wqCwms</a> 1.0&nbsp;&nbsp;Copyright &copy;  2008-2010&nbsp;&nbsp; <a href='http://www.vendor.example' target='_blank'>Pelletro</a> <span>Inc.</span></div>";
                // When the check passes, only the stored footer text is shown. When it fails, a
                // fixed powered-by block is appended after it.
                if (v.IsValidateCopyRight())
                {
                    CopyRight.Text = (string)dr["WebsiteBottm"];
                }
                else
                {
                    CopyRight.Text = (string)dr["WebsiteBottm"] + Bottm;
                }
            }
        }
        /// <summary>
        /// 退出登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void LoginOut_Click(object sender, EventArgs e)
        {
            ManagerLogin.Out();
            // Server.Transfer runs Login.aspx within the same request, so the browser's URL does
            // not change.
            Server.Transfer("Login.aspx");
        }
        //绑定数据
        /// <summary>
        /// bind site language
        /// </summary>
        protected  void Bind()
        {
            SortedList dict = SiteInfo.SiteLanguageList();
            // Each SortedList key becomes an option value, and each list value becomes the
            // displayed text.
            SiteLanguageList.DataSource = dict;
            SiteLanguageList.DataTextField = "value";
            SiteLanguageList.DataValueField = "key";
            SiteLanguageList.DataBind();
            // The current language must be one of the bound keys; otherwise setting SelectedValue
            // throws.
            SiteLanguageList.SelectedValue =SiteInfo.SiteLanguage();
            SiteLanguageStr.Text = SiteLanguageList.SelectedItem.Text;
        }

        protected void SiteLanguageList_SelectedIndexChanged(object sender, EventArgs e)
        {
            SiteInfo.SetSiteLanguage(SiteLanguageList.SelectedValue);
            SiteLanguageStr.Text = SiteLanguageList.SelectedItem.Text;
            // The redirect reloads the admin area so every page picks up the new language.
            Response.Redirect("LoginInfo.aspx", true);
        }
    }
}
