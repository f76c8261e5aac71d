/*
 * Admin page that inserts one site advertisement into the SiteAd table and then clears the form.
 * The row holds the title, the editor HTML, the current time and the site language.
 */
using System.Web;
using System;
using System.Web.UI.WebControls;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.admin
{
    public class SiteAdAdd : System.Web.UI.Page
    {
        protected Label Msg;
        protected TextBox AdTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected FredCK.FCKeditorV2.FCKeditor AdContent;
        protected Button Add;

        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";
            // Hidden on every request; Add_Click makes it visible after an insert.
            Msg.Visible = false;
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            // Each row gives column name, value, type name and a length: 100 for the title and 0
            // for the rest.
            string[,] adValues = new string[,] { { "Ad_Title", AdTitle.Text, "NVarChar", "100" }, 
                { "Ad_Text", AdContent.Value, "NText", "0" }, { "Ad_Date", DateTime.Now.ToString(), "DateTime", "0" }, { "SiteLanguage", SiteInfo.SiteLanguage(), "int", "0" } };
            db.Insert("SiteAd", adValues);
            db.Close();
            Msg.Text = "添加成功！";
            Msg.Visible = true;

            AdTitle.Text = "";
            AdContent.Value = "";
        }
    }
}
