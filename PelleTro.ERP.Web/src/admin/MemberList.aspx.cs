/*
 * Lists the members for the current site language from MemberGroupList, optionally filtered by a
 * search term, and bulk-deletes checked rows from the member table. The hidden field IsSearch
 * keeps the search mode across postbacks: Search_Click sets it, and Bind reads it each time, so
 * paging after a search keeps the filter. The select-all, invert and clear buttons only change the
 * checkboxes in the currently rendered rows and do not touch the database. btnDelete_Click gathers
 * the keys of the checked rows into one list for a single Delete call and then rebinds.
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

namespace PelleTro.ERP.Web.admin
{
    public partial class MemberList : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "示例CWMS后台管理";
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
        }

    protected void Bind()
    {
        PelleTro.ERP.Data.DbFactory MyData = new PelleTro.ERP.Data.DbFactory();
        PelleTro.ERP.Data.IDb DB = MyData.DriverDb();
        DB.Open();
        string MemberName;
        string wherestr;
        // Nothing shown here resets IsSearch to another value, so once a search has run, every
        // later Bind filters by whatever the text box then holds.
        if (IsSearch.Value == "1")
        {
            wherestr = string.Format("SiteLanguage={0} ", PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage());
            MemberName = this.MemberName.Text;
            // An empty box falls through to the language filter alone, the same as the non-search
            // branch.
            if (!(MemberName == "" || MemberName == null))
            {
                // The same term is placed in all four LIKE clauses through the repeated {1}.
                // Single quotes are doubled so the term stays inside the SQL literal, for example
                // O'Neil becomes '%O''Neil%'.
                wherestr = string.Format("{0} AND (MemberName LIKE '%{1}%' OR FullName LIKE '%{1}%' OR Email LIKE '%{1}%' OR Tel LIKE '%{1}%')", wherestr, MemberName.Replace("'", "''")); ;
            }
        }
        else
        {
            wherestr = string.Format("SiteLanguage={0} ", PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage());
        }
        DataTable MemberData = DB.DataTable("*", "MemberGroupList", wherestr, "RegTime DESC");
        DB.Close();
        gvMemberList.DataSource = MemberData;
        gvMemberList.DataBind();
    }


    protected void MemberList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvMemberList.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void MemberList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
    }
    protected void MemberList_RowEditing(object sender, GridViewEditEventArgs e)
    {
    }
    protected void MemberList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
    }
    protected void Search_Click(object sender, EventArgs e)
    {
        IsSearch.Value = "1";
        Bind();
    }
    protected void btnAll_Click(object sender, EventArgs e)
    {
        // Only rows on the current grid page exist in Rows, so checkboxes on other pages are never
        // touched.
        for (int i = 0; i < gvMemberList.Rows.Count; i++)
        {
            CheckBox cb_Delete = (CheckBox)gvMemberList.Rows[i].FindControl("chkDelete");
            cb_Delete.Checked = true;
        }
    }
    protected void btnReverse_Click(object sender, EventArgs e)
    {
        // Each box is flipped, so checked rows become unchecked and unchecked rows become checked.
        for (int i = 0; i < gvMemberList.Rows.Count; i++)
        {
            CheckBox cb_Delete = (CheckBox)gvMemberList.Rows[i].FindControl("chkDelete");
            if (cb_Delete.Checked)
            {
                cb_Delete.Checked = false;
            }
            else
            {
                cb_Delete.Checked = true;
            }
        }
    }
    protected void btnCancell_Click(object sender, EventArgs e)
    {
        for (int i = 0; i < gvMemberList.Rows.Count; i++)
        {
            CheckBox cb_Delete = (CheckBox)gvMemberList.Rows[i].FindControl("chkDelete");
            cb_Delete.Checked = false;
        }
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        ArrayList WhereArr = new ArrayList();
        // The index i addresses Rows and DataKeys together, because both describe the rows
        // rendered on the current page.
        for (int i = 0; i < gvMemberList.Rows.Count; i++)
        {
            CheckBox cb_Delete = (CheckBox)gvMemberList.Rows[i].FindControl("chkDelete");
            if (cb_Delete.Checked)
            {
                int MemberId = Convert.ToInt32(gvMemberList.DataKeys[i].Value);
                // Each checked row adds its own condition, such as "MemberId=7". When no box is
                // checked, the list is empty and is still passed to Delete.
                WhereArr.Add("MemberId=" + MemberId);
            }
        }

        PelleTro.ERP.Data.DbFactory MyData = new PelleTro.ERP.Data.DbFactory();
        PelleTro.ERP.Data.IDb DB = MyData.DriverDb();
        DB.Open();
        DB.Delete("member", WhereArr);
        DB.Close();
        // Rebinding after the delete removes the deleted members from the grid before the message
        // is shown.
        Bind();
        Msg.Text = "会员删除成功！";
        Msg.Visible = true;
    }
    }
}
