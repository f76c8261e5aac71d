/*
 * Admin page listing the votes of the current site language in a paged GridView, highest VoteId
 * first. Buttons set, invert or clear the delete checkboxes on the current page. Deletion collects
 * the ids of the ticked rows, removes them in one Delete call and redraws the grid.
 */
using System.Web;
using System.Data;
using System;
using System.Collections;
using System.Web.UI.WebControls;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.admin
{
    public class VoteList : System.Web.UI.Page
    {
        protected Label Msg;
        protected GridView gvVoteList;
        protected Button btnAll;
        protected Button btnReverse;
        protected Button btnCancell;
        protected Button btnDelete;

        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";
            // Hidden on every request; only the delete handler shows it.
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
            // Restricts the list to the language that SiteInfo reports.
            string condition= String.Format("SiteLanguage={0} ", SiteInfo.SiteLanguage());
            DataTable dt = db.DataTable("VoteId,Title,Type,Locked", "Vote", condition, "VoteId DESC");
            db.Close();
            gvVoteList.DataSource = dt;
            gvVoteList.DataBind();
        }

        protected void VoteList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebinding is needed because the grid holds only the rows of the current page.
            gvVoteList.PageIndex = e.NewPageIndex;
            Bind();
        }

        protected void VoteList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
        }


        protected void VoteList_RowEditing(object sender, GridViewEditEventArgs e)
        {
        }

        protected void VoteList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
        }

        protected void btnAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvVoteList.Rows.Count; i++)
            {
                CheckBox cbk = (CheckBox)gvVoteList.Rows[i].FindControl("chkDelete");
                cbk.Checked = true;
            }
        }

        /// <summary>
        /// Flips each checkbox on the current page independently.
        /// </summary>
        protected void btnReverse_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvVoteList.Rows.Count; i++)
            {
                CheckBox cbk = (CheckBox)gvVoteList.Rows[i].FindControl("chkDelete");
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
            for (int i = 0; i < gvVoteList.Rows.Count; i++)
            {
                CheckBox cbk = (CheckBox)gvVoteList.Rows[i].FindControl("chkDelete");
                cbk.Checked = false;
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            ArrayList list = new ArrayList();
            for (int i = 0; i < gvVoteList.Rows.Count; i++)
            {
                CheckBox cbk = (CheckBox)gvVoteList.Rows[i].FindControl("chkDelete");
                if (cbk.Checked)
                {
                    // The DataKeys index matches the row index, so this is the VoteId of the
                    // ticked row.
                    int voteId = Convert.ToInt32(gvVoteList.DataKeys[i].Value);
                    // Each entry is a "VoteId=n" condition; Delete receives all of them at once.
                    list.Add("VoteId=" + voteId);
                }
            }
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            db.Delete("vote", list);
            db.Close();
            // Rebinding before the message drops the deleted votes from the grid and clears the
            // checkboxes.
            Bind();
            Msg.Text = "投票删除成功！";
            Msg.Visible = true;
        }

    }
}
