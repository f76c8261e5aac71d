/*
 * Admin page listing every log entry, newest first, in a paged GridView, with buttons that set,
 * invert or clear the delete checkboxes on the current page. Deletion checks each ticked entry
 * against the database and proceeds only if all of them are older than seven days. One newer entry
 * stops the whole deletion. Afterwards the grid is read again.
 */
using System.Web;
using System.Data;
using System.Collections;
using System;
using System.Web.UI.WebControls;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.admin
{
    public class SysLog : System.Web.UI.Page
    {
        protected Label Msg;
        protected GridView LogList;
        protected Button btnAll;
        protected Button btnReverse;
        protected Button btnCancell;
        protected Button btnDelete;

        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";
            // Resets the style on each request, since a failed delete switches it to "errorMsg".
            Msg.CssClass = "msg";
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
        }

        protected void Bind()
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            DataTable dt = db.DataTable("LogId,ManagerName,Url,Info,AddTime,AddIp", "log", "", "AddTime DESC");
            db.Close();
            LogList.DataSource = dt;
            LogList.DataBind();
        }

        protected void LogList_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            // The grid holds only the current page's rows, so it is rebound after the index
            // changes.
            LogList.PageIndex = e.NewPageIndex;
            Bind();
        }

        protected void btnAll_Click(object sender, EventArgs e)
        {
            // Works on the rows of the page currently shown.
            for (int i = 0; i < LogList.Rows.Count; i++)
            {
                CheckBox cbk = (CheckBox)LogList.Rows[i].FindControl("chkDelete");
                cbk.Checked = true;
            }
        }

        protected void btnReverse_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < LogList.Rows.Count; i++)
            {
                CheckBox cbk = (CheckBox)LogList.Rows[i].FindControl("chkDelete");
                if (cbk.Checked)
                {
                    cbk.Checked = false;
                }
                else
                {
                    cbk.Checked = true;
                }
            }
        }

        protected void btnCancell_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < LogList.Rows.Count; i++)
            {
                CheckBox cbk = (CheckBox)LogList.Rows[i].FindControl("chkDelete");
                cbk.Checked = false;
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            bool canDelete = true;
            ArrayList list = new ArrayList();
            // The cut-off is seven days before now, so an entry added three days ago is too new
            // and blocks the deletion.
            DateTime weekAgo = DateTime.Now.AddDays(-7);
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            for (int i = 0; i < LogList.Rows.Count; i++)
            {
                CheckBox cbk = (CheckBox)LogList.Rows[i].FindControl("chkDelete");
                if (cbk.Checked)
                {
                    // DataKeys lines up with Rows, so index i gives the LogId of the ticked row.
                    int logId = Convert.ToInt32(LogList.DataKeys[i].Value);
                    // Counts the entry only if its AddTime is before the cut-off; zero means it is
                    // too new.
                    if (db.Scalar("count(LogId)", "log", String.Format("LogId={0} AND AddTime<'{1}'", logId, weekAgo.ToString())) > 0)
                    {
                        // Collected as "LogId=n" conditions and passed to Delete together.
                        list.Add("LogId=" + logId);
                    }
                    else
                    {
                        Msg.CssClass = "errorMsg";
                        Msg.Text = "日志删除出错：只能删除 7 天前的日志！";
                        canDelete = false;
                        // Stops checking further rows, and nothing is deleted.
                        break;
                    }
                }
            }
            if (canDelete)
            {
                db.Delete("log", list);
                Msg.Text = "日志删除成功！";
            }
            db.Close();
            Msg.Visible = true;
            // Rebinding redraws the grid, which also clears the checkboxes.
            Bind();
        }
    }
}
