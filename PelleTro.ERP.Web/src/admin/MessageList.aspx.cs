/*
 * Admin list of feedback messages for the menu whose id, name and file name sit in session. `Bind`
 * builds a WHERE clause from the search state, loads `Message` rows through `IDb`, and binds them
 * to the grid. The search button sets a hidden flag, so later paging and delete rebinds keep
 * applying the same filter. Three buttons tick, invert or clear the `chkDelete` checkbox in each
 * grid row. Delete gathers the ids of ticked rows, removes them in one `IDb.Delete` call, then
 * rebinds. The edit, update, cancel and answer handlers are empty.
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
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.admin
{
    public class MessageList : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected HyperLink MessageLink;
        protected Label Msg;
        protected Label MenuName;
        protected DropDownList IsAnswerList;
        protected TextBox MessageTitle;
        protected HiddenField IsSearch;
        protected Button Search;
        protected GridView gvMessageList;
        protected Button btnAll;
        protected Button btnReverse;
        protected Button btnCancell;
        protected Button btnDelete;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "示例CWMS后台管理";
            // Hidden on every load; only the delete handler shows it again.
            Msg.Visible = false;

            if (!IsPostBack)
            {
                Bind();
            }
        }

        protected void Bind()
        {
            string menuId = (string)Session["MenuId"];
            string fileName = (string)Session["FileName"];
            string menuName = (string)Session["MenuName"];
            // With no MenuId in session, the manager login is ended and the method returns before
            // any database access, leaving the grid unbound.
            if (menuId == null)
            {
                ManagerLogin.Out();
                return;
            }
            MessageLink.NavigateUrl = "Message.aspx?menuId=" + menuId;
            MenuName.Text = menuName;

            DbFactory factory=new DbFactory();
            IDb db=factory.DriverDb();
            db.Open();

            string selectString;

            // `IsSearch` is a hidden field, so its value survives postbacks; once a search has
            // run, every later `Bind` filters again.
            if (IsSearch.Value == "1")
            {
                string answerFilter = IsAnswerList.SelectedValue;
                // "10" means no answer filter, "1" keeps rows whose IsAnswer is not '0', and any
                // other value keeps only IsAnswer '0'. For example, menuId 5 with "1" gives
                // MenuId=5 AND IsAnswer <> '0'.
                if (answerFilter == "10")
                {
                    selectString = String.Format("MenuId={0} ", menuId);
                }
                else if (answerFilter == "1")
                {
                    selectString = String.Format("MenuId={0} AND IsAnswer <> '0'", menuId);
                }
                else 
                {
                    selectString = String.Format("MenuId={0} AND IsAnswer = '0'", menuId);
                }

                string keyword = this.MessageTitle.Text;
                // A blank keyword adds nothing. Otherwise single quotes are doubled, so O'Neil
                // becomes O''Neil, and the text must appear in the title or the content.
                if (keyword != "" && keyword != null)
                {
                    selectString = String.Format("{0} AND (Title LIKE '%{1}%' OR MessageContent LIKE '%{1}%') ", selectString, keyword.Replace("'", "''"));
                }
            }
            else
            {
                selectString = String.Format("MenuId={0}", menuId);
            }
            // Rows are sorted by IsAnswer ascending, then newest first within each IsAnswer value.
            DataTable myDataTable = db.DataTable("MessageId,Title,AddIp,AddTime,IsAnswer,IsAuditing", "Message", selectString, "IsAnswer ASC,AddTime DESC");
            db.Close();

            gvMessageList.DataSource = myDataTable;
            gvMessageList.DataBind();

        }

        protected void MessageList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new index must be set before `Bind` so that `DataBind` renders the requested
            // page.
            gvMessageList.PageIndex = e.NewPageIndex;
            Bind();
        }


        protected void MessageList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {

        }

       

        protected void MessageList_RowEditing(object sender, GridViewEditEventArgs e)
        {

        }

        protected void MessageList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {

        }

        protected void Search_Click(object sender, EventArgs e)
        {
            IsSearch.Value = "1";
            Bind();

        }

        protected void btnAll_Click(object sender, EventArgs e)
        {
            // `GridView.Rows` holds only the rows of the page shown, so this ticks boxes on the
            // visible page only.
            for (int i = 0; i < gvMessageList.Rows.Count; i++)
            {
                CheckBox chkDelete = (CheckBox)gvMessageList.Rows[i].FindControl("chkDelete");
                chkDelete.Checked = true;
            }
        }

        protected void btnReverse_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvMessageList.Rows.Count; i++)
            {
                CheckBox chkDelete = (CheckBox)gvMessageList.Rows[i].FindControl("chkDelete");
                if (chkDelete.Checked)
                {
                    chkDelete.Checked = false;
                }
                else
                {
                    chkDelete.Checked = true;
                }
            }
        }

        protected void btnCancell_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvMessageList.Rows.Count; i++)
            {
                CheckBox chkDelete = (CheckBox)gvMessageList.Rows[i].FindControl("chkDelete");
                chkDelete.Checked = false;
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            ArrayList deleteWhere = new ArrayList();
            for (int i = 0; i < gvMessageList.Rows.Count; i++)
            {
                CheckBox chkDelete = (CheckBox)gvMessageList.Rows[i].FindControl("chkDelete");
                if (chkDelete.Checked)
                {
                    // `DataKeys[i]` pairs with `Rows[i]`, so the id belongs to the same row as the
                    // ticked box.
                    int messageId = Convert.ToInt32(gvMessageList.DataKeys[i].Value);
                    // Each ticked row adds one MessageId=n condition to the list passed to
                    // `IDb.Delete`.
                    deleteWhere.Add("MessageId=" + messageId);
                }
            }
            DbFactory factory = new DbFactory();
            IDb db = factory.DriverDb();
            db.Open();
            db.Delete("Message", deleteWhere);
            db.Close();
            // Rebinding drops the removed rows; `Msg` is set afterwards, and `Bind` does not touch
            // it.
            Bind();
            Msg.Text = "反馈删除成功！";
            Msg.Visible = true;  
        }

        protected void btnIsAnswer_Click(object sender, EventArgs e)
        {

        }

    }
}
