/*
 * Lists the friend links for the current site language in a paged grid and lets an administrator
 * bulk-delete them, set their audit flag, or filter them by audit state. Every action builds a
 * SQL-style where string and calls Bind, which opens a connection from DbFactory, reads the
 * FriendLink table, closes the connection and rebinds the grid. The checkbox buttons and the
 * delete and audit handlers all walk the grid's current rows, so they act only on the page being
 * shown. Delete and audit use each row's grid data key as its FriendLinkId.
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

using PelleTro.ERP;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.Web.admin
{
    public partial class FriendLinkList : System.Web.UI.Page
    {
        /// <summary>
        /// Msg is hidden on every request, so a message set by a handler shows only in that
        /// handler's response. The grid is bound only on the first request; on postbacks it keeps
        /// the rows it already holds, and the handlers read the posted checkbox states from those
        /// rows.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";

            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind(string.Format("SiteLanguage={0} ", SiteInfo.SiteLanguage()));
            }
        }

        /// <summary>
        /// whereStr is passed unchanged as the filter. Rows are ordered by FriendLinkId descending,
        /// so the newest links come first. The connection is closed before binding because the grid
        /// only needs the returned DataTable.
        /// </summary>
        protected void Bind(string whereStr)
        {
            DbFactory mydbF = new DbFactory();
            IDb mydbI;

            mydbI = mydbF.DriverDb();
            mydbI.Open();
            DataTable dt = mydbI.DataTable("FriendLinkId,Title,Type,Url,LogoPath,Auditing", "FriendLink", whereStr, "FriendLinkId DESC");
            mydbI.Close();
            gvFriendLinkList.DataSource = dt;
            gvFriendLinkList.DataBind();
        }

        /// <summary>
        /// The grid needs a rebind after PageIndex changes, or the old page stays on screen. This
        /// rebind always uses the language-only filter, whatever ddlCondition currently shows.
        /// </summary>
        protected void FriendLinkList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvFriendLinkList.PageIndex = e.NewPageIndex;
            Bind(string.Format("SiteLanguage={0} ", SiteInfo.SiteLanguage()));
        }

        protected void FriendLinkList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {

        }

        protected void FriendLinkList_RowEditing(object sender, GridViewEditEventArgs e)
        {

        }

        protected void FriendLinkList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {

        }

        /// <summary>
        /// Only rows on the current grid page are checked, because Rows holds just those rows.
        /// </summary>
        protected void btnAll_Click(object sender, EventArgs e)
        {
            for (int intIndex = 0; intIndex < gvFriendLinkList.Rows.Count; intIndex++)
            {
                CheckBox cbSelect = (CheckBox)gvFriendLinkList.Rows[intIndex].FindControl("chkDelete");
                cbSelect.Checked = true;
            }
        }

        /// <summary>
        /// Inverts each row's delete checkbox on the current page.
        /// </summary>
        protected void btnReverse_Click(object sender, EventArgs e)
        {
            for (int intIndex = 0; intIndex < gvFriendLinkList.Rows.Count; intIndex++)
            {
                CheckBox cbSelect = (CheckBox)gvFriendLinkList.Rows[intIndex].FindControl("chkDelete");
                if (cbSelect.Checked)
                {
                    cbSelect.Checked = false;
                }
                else
                {
                    cbSelect.Checked = true;
                }
            }
        }

        /// <summary>
        /// Clears each delete checkbox on the current page.
        /// </summary>
        protected void btnCancell_Click(object sender, EventArgs e)
        {
            for (int intIndex = 0; intIndex < gvFriendLinkList.Rows.Count; intIndex++)
            {
                CheckBox cbSelect = (CheckBox)gvFriendLinkList.Rows[intIndex].FindControl("chkDelete");
                cbSelect.Checked = false;
            }
        }

        /// <summary>
        /// Builds one "FriendLinkId=n" condition per checked row and hands the whole list to
        /// Delete. For example, if rows 0 and 2 are checked and their keys are 15 and 9, the list
        /// is {"FriendLinkId=15", "FriendLinkId=9"}. The grid is then rebound so the removed rows
        /// disappear.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            ArrayList strWhere = new ArrayList();

            for (int intIndex = 0; intIndex < gvFriendLinkList.Rows.Count; intIndex++)
            {
                CheckBox cbSelect = (CheckBox)gvFriendLinkList.Rows[intIndex].FindControl("chkDelete");
                if (cbSelect.Checked)
                {
                    // DataKeys uses the same index as Rows, so this is the key of the row whose
                    // checkbox was just read.
                    int intCurrentId = System.Convert.ToInt32(gvFriendLinkList.DataKeys[intIndex].Value);
                    strWhere.Add("FriendLinkId=" + intCurrentId);
                }
            }

            DbFactory mydbF = new DbFactory();
            IDb mydbI;

            mydbI = mydbF.DriverDb();
            mydbI.Open();
            mydbI.Delete("friendLink", strWhere);
            mydbI.Close();

            //刷新
            Bind(string.Format("SiteLanguage={0} ", SiteInfo.SiteLanguage()));

            Msg.Text = "友情链接删除成功！";
            Msg.Visible = true;
        }

        /// <summary>
        /// Every row on the page lands in exactly one of the two lists. Checked rows get Auditing 1
        /// and unchecked rows get Auditing 0, so clearing a box un-audits that link. The grid is
        /// not rebound afterwards.
        /// </summary>
        protected void btnAuditing_Click(object sender, EventArgs e)
        {
            DbFactory mydbF = new DbFactory();
            IDb mydbI;

            mydbI = mydbF.DriverDb();
            mydbI.Open();

            ArrayList strWhereAuditingOn = new ArrayList();
            ArrayList strWhereAuditingOut = new ArrayList();

            //检查是选中或没选中
            for (int intIndex = 0; intIndex < gvFriendLinkList.Rows.Count; intIndex++)
            {
                //提取每行的主键值
                int intCurrentId = System.Convert.ToInt32(gvFriendLinkList.DataKeys[intIndex].Value);

                //检查每行的checkbox是否选中
                CheckBox cbSelect = (CheckBox)gvFriendLinkList.Rows[intIndex].FindControl("chkAuditing");
                if (cbSelect.Checked)
                {
                    strWhereAuditingOn.Add("FriendLinkId=" + intCurrentId);
                }
                else
                {
                    strWhereAuditingOut.Add("FriendLinkId=" + intCurrentId);
                }
            }

            // Each parameter row holds the column name, the value, the type name and a fourth
            // field, in the same layout as the Pic update in PicEdit.
            string[,] ParamOn = {
                                     {"Auditing","1", "int","0"}
                                };
            string[,] ParamOut ={
                                     {"Auditing","0", "int","0"}
                                };

            mydbI.Update("friendLink", ParamOn, strWhereAuditingOn);
            mydbI.Update("friendLink", ParamOut, strWhereAuditingOut);
            mydbI.Close();
        }

        /// <summary>
        /// The dropdown values select the filter: 0 shows all links, 1 shows rows with
        /// Auditing&lt;&gt;0, and any other value shows rows with Auditing=0. For example, a value
        /// of 2 lists only unaudited links. Convert.ToInt32 throws if the value is not numeric.
        /// </summary>
        protected void ddlCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Convert.ToInt32(ddlCondition.SelectedValue) == 0)
            {
                Bind(string.Format("SiteLanguage={0} ", SiteInfo.SiteLanguage()));
            }
            else if (Convert.ToInt32(ddlCondition.SelectedValue) == 1)
            {
                Bind(string.Format("SiteLanguage={0} AND Auditing<>0", SiteInfo.SiteLanguage()));
            }
            else
            {
                Bind(string.Format("SiteLanguage={0} AND Auditing=0 ", SiteInfo.SiteLanguage()));
            }
        }
    }
}
