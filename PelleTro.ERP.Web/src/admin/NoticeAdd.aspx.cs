/*
 * Adds a notice for the current site language. Bind prefills AddTime with the server's current
 * time, the custom validator accepts AddTime only if Convert.ToDateTime can parse it, and
 * Add_Click inserts title, editor content and time, then clears the form and refreshes the time.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PelleTro.ERP.Web.admin
{
    public partial class NoticeAdd : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "星川CWMS后台管理";

            Msg.Visible = false;

            if (!IsPostBack)
            {
                Bind();
            }
        }

        #region Function
        protected void Bind()
        {
            // ToString uses the current culture's format, the same culture Convert.ToDateTime uses
            // in the validator, so the prefilled value parses back.
            AddTime.Text = DateTime.Now.ToString();
        }

        #endregion

        #region ControlsEvent
        protected void Add_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                Data.DbFactory DbFactory = new Data.DbFactory();
                Data.IDb Db = DbFactory.DriverDb();
                Db.Open();

                string[,] InsertData = new string[,]
				{{"Title",NoticeTitle.Text,"NVarChar","32"},
                {"NoticeContent",NoticeContent.Value,"NText","0"},
                {"AddTime",AddTime.Text,"dateTime","0"},
                {"SiteLanguage",PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage(),"int","0"},
				};
                // Rows are column, value, SQL type, size; AddTime is passed as the text the user
                // left in the box.
                Db.Insert("Notice", InsertData);

                Db.Close();

                Msg.Text = "公告添加成功！";
                Msg.Visible = true;

                NoticeTitle.Text = "";
                NoticeContent.Value = "";

                // Refreshes the time so a following entry starts from the current time rather than
                // the previous one.
                Bind();
            }
        }

        #endregion

        protected void CustomValidator1_ServerValidate1(object source, ServerValidateEventArgs args)
        {
            try
            {
               // Unparsable text throws, and the catch marks the field invalid; the parsed value
               // itself is not kept.
               DateTime dt=Convert.ToDateTime(AddTime.Text);
                args.IsValid = true;
            }
            catch{
                 args.IsValid = false;
            }
        }
    }
}
