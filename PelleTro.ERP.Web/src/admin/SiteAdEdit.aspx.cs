/*
 * Edits one `SiteAd` row chosen by the `ADId` query string. `Bind` loads the title into a text box
 * and the body into the rich-text editor, and shows the id in a label. A missing or non-numeric id
 * instead shows a link back to the ad list and disables the Edit button. `Edit_Click` reads the id
 * back from that label and updates the title, the text and `SiteLanguage`.
 */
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
using System.Data.OleDb;

namespace PelleTro.ERP.Web.admin
{
    public class SiteAdEdit : System.Web.UI.Page
    {
        protected Label Msg;
        protected Label ShowNoticeId;
        protected TextBox AdTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected FredCK.FCKeditorV2.FCKeditor AdContent;
        protected Button Edit;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "示例CWMS后台管理";
            Msg.Visible = false;

            if (!IsPostBack)
            {
                Bind();
            }
        }

        /// <summary>
        /// Page Initializations
        /// </summary>
        protected void Bind()
        {
            string siteADId = Request.QueryString["ADId"];
            int adId;
            // `ADId=abc` takes this branch as well as a missing `ADId`.
            if (siteADId == null || !int.TryParse(siteADId, out adId))
            {
                ShowNoticeId.Text = "→ <a href=\"SiteAdManage.aspx\">请选择需编辑的广告</a>";
                Msg.Text = "→ <a href=\"SiteAdManage.aspx\">请选择需编辑的广告</a>";
                Msg.CssClass = "errorMsg";
                Msg.Visible = true;
                Edit.Enabled = false;
            }
            else
            {
                DbFactory factory=new DbFactory();
                IDb db=factory.DriverDb();
                db.Open();
                DataRow adRow = db.TopRow("ID,Ad_Title,Ad_Text,Ad_Date", "SiteAd", String.Format("ID={0}", adId), "");
                db.Close();
                // The label's text carries the id across the postback to `Edit_Click`.
                ShowNoticeId.Text = (string)adRow["ID"];
                AdTitle.Text = (string)adRow["Ad_Title"];
                AdContent.Value = (string)adRow["Ad_Text"];
            }
        }

        protected void Edit_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                int adId;
                // If the label holds the error link instead of an id, parsing fails and nothing is
                // written.
                if (!int.TryParse(ShowNoticeId.Text, out adId))
                {
                    return;
                }

                DbFactory factory = new DbFactory();
                IDb db = factory.DriverDb();
                db.Open();

                // `SiteLanguage` is overwritten with the current site language on every save.
                string[,] updateValues ={ { "Ad_Title", AdTitle.Text, "NVarChar", "100" }, { "Ad_Text", AdContent.Value, "NText", "0" },
                                      { "SiteLanguage", SiteInfo.SiteLanguage(), "int", "0"}
                                  };

                //执行写数据库操作
                db.Update("SiteAd", updateValues, String.Format("ID ={0}", adId));

                db.Close();
                //提交成功提示
                Msg.Text = "广告更新成功！";
                Msg.Visible = true;
            }
        }
    }
}
