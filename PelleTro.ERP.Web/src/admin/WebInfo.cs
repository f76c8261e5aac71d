/*
 * Admin page for the site name, title, keywords, description, logo and footer of the current site
 * language. These are kept in App_Data/WebsiteInfo.xml, one Info node per language. Bind loads the
 * matching node into the form on first load. Save_Click writes the form back, creating the node
 * under Doc when none matches yet.
 */
using System.Web;
using System.Data;
using System;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
using System.Xml.Serialization;
using System.Web.UI.WebControls;

namespace PelleTro.ERP.Web.admin
{
    public class WebInfo : System.Web.UI.Page
    {
        protected Label Msg;
        protected TextBox WebsiteName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox WebsiteTitle;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox KeyWords;
        protected TextBox Description;
        protected FredCK.FCKeditorV2.FCKeditor WebsiteLogo;
        protected FredCK.FCKeditorV2.FCKeditor WebsiteBottm;
        protected Button Save;

        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
        }

        protected void Bind()
        {
            string language = WebsiteData.SiteInfo.SiteLanguage();
            string path = Server.MapPath("~/App_Data/WebsiteInfo.xml");
            XmlProvider xmlProvider = new XmlProvider(path);
            // For language 2 the path is "descendant::Info[Language=2]"; with no match, row is
            // null and the form stays empty.
            DataRow row = xmlProvider.ReadNode(String.Format("descendant::Info[Language={0}]", language));
            if (row != null)
            {
                WebsiteName.Text = (string) row["WebsiteName"];
                WebsiteTitle.Text = (string)row["WebsiteTitle"];
                WebsiteBottm.Value = (string)row["WebsiteBottm"];
                KeyWords.Text= (string)row["KeyWords"];
                Description.Text= (string)row["Description"];
                WebsiteLogo.Value= (string)row["WebsiteLogo"];
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            string language = WebsiteData.SiteInfo.SiteLanguage();
            string path = Server.MapPath("~/App_Data/WebsiteInfo.xml");
            XmlProvider xmlProvider = new XmlProvider(path);
            // Name/value pairs; Language is included so the XPath above finds a newly created node
            // next time.
            string[,] values = new string[,] { { "Language", language}
                 ,{ "WebsiteName", WebsiteName.Text},
                 { "WebsiteTitle", WebsiteTitle.Text},
                 {"WebsiteBottm",WebsiteBottm.Value},
                 {"KeyWords",KeyWords.Text},
                 {"Description",Description.Text},
                 {"WebsiteLogo",WebsiteLogo.Value}};
            // Choosing between create and change keeps one Info node per language instead of
            // adding duplicates.
            bool nodeExists = xmlProvider.ValidateNode(String.Format("descendant::Info[Language={0}]",language));
            if (!nodeExists)
            {
                xmlProvider.CreateNode("Doc", "Info", values);
            }
            else
            {
                xmlProvider.ChangeNode(String.Format("descendant::Info[Language={0}]", language), values);
            }

            Msg.Text = "站点信息配置更新成功！";
            Msg.Visible = true;
        }

    }
}
