/*
 * An admin page that edits one notice. On the first load, Bind reads NoticeId from the query
 * string and copies that notice's title, content and time into the form. On a valid submit,
 * Edit_Click writes them back to the Notice table, keyed by the id shown in ShowNoticeId.
 * CustomValidator1 makes IsValid false when AddTime cannot be parsed as a date.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.admin
{
    public class NoticeEdit : System.Web.UI.Page
    {
        protected Label Msg;
        protected Label ShowNoticeId;
        protected TextBox NoticeTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox AddTime;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected CustomValidator CustomValidator1;
        protected FredCK.FCKeditorV2.FCKeditor NoticeContent;
        protected Button Edit;

        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";
            // Hidden on every request so a message shows only when this request sets one.
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
        }

        protected void Bind()
        {
            string noticeId = Request.QueryString["NoticeId"];
            int noticeIdValue;
            // A missing or non-integer id shows a link back to the list and disables Edit, so
            // nothing can be saved.
            if (noticeId == null || !int.TryParse(noticeId, out noticeIdValue))
            {
                ShowNoticeId.Text = "→ <a href=\"NoticeList.aspx\">请选择需编辑的公告</a>";

                
                Msg.Text = "→ <a href=\"NoticeList.aspx\">请选择需编辑的公告</a>";
                Msg.CssClass = "errorMsg";
                Msg.Visible = true;
                Edit.Enabled = false;

            }
            else
            {
                DbFactory myDbFactory = new DbFactory();
                IDb myIDb = myDbFactory.DriverDb();
                myIDb.Open();
                // The parsed integer, not the raw query text, goes into the where clause.
                DataRow myNoticeRow = myIDb.TopRow("Title,NoticeId,NoticeContent,AddTime", "notice", "noticeId=" + noticeIdValue, "");
                myIDb.Close();
                ShowNoticeId.Text = (string)myNoticeRow["NoticeId"];
                NoticeTitle.Text = (string)myNoticeRow["Title"];
                NoticeContent.Value = (string)myNoticeRow["NoticeContent"];
                AddTime.Text = (string)myNoticeRow["AddTime"];
           }
       }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        protected void Edit_Click(object sender, EventArgs e)
        {
            // Includes the result of CustomValidator1, so an unparseable AddTime blocks the
            // update.
            if (IsValid)
            {
                DbFactory myDbFactory = new DbFactory();
                IDb myIDb = myDbFactory.DriverDb();
                myIDb.Open();
                // Each row gives a column, its value, a type name and a size, which is 32 for the
                // NVarChar title and 0 for the rest.
                string[,] list ={
									{"Title",NoticeTitle.Text,"NVarChar","32"},
									{"AddTime",AddTime.Text,"DateTime", "0"},
									{"NoticeContent",NoticeContent.Value,"NText", "0"}
								};
                // The key comes from the label filled on the first load, whose text survives the
                // postback in view state.
                myIDb.Update("Notice", list, "NoticeId =" + ShowNoticeId.Text);
                myIDb.Close();
                Msg.Text = "公告更新成功！";
                Msg.Visible = true;
            }
        }

        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            try
            {
                // Parses with the current culture; any exception, such as an empty string, marks
                // the field invalid.
                DateTime myTime = System.Convert.ToDateTime(AddTime.Text);
                args.IsValid = true;
            }
            catch
            {
                args.IsValid = false;

            }
        }
    }
}
