/*
 * Lists the current language's site ads newest first in a grid, with an optional keyword search on
 * title and text, and deletes the rows whose check boxes are ticked. Once Search is clicked, the
 * hidden IsSearch field keeps search mode on across postbacks. Paging and deleting then rebind
 * with the filter built from whatever the keyword box holds at that moment.
 */
using System;
using System.Data;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;
using System.Collections;

namespace PelleTro.ERP.Web.admin
{
    public partial class SiteAdManage : System.Web.UI.Page
    {
        /// <summary>
        /// Maps an ad type to a display label: "1" and "2" get their own labels and any other value
        /// gets the default label. DBNull gives "" and so the default label.
        /// </summary>
        protected string GetText(object adType)
        {
            string result;
            switch (adType.ToString())
            {
                case "1":
                    result = "图片";
                    break;
                case "2":
                    result = "Flash";
                    break;
                default:
                    result = "文本";
                    break;
            }
            return result;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "星河CWMS后台管理";

            // Hidden on every request, so a delete message shows only on the postback that
            // performed the delete.
            Msg.Visible = false;

            // Only the first request binds here. Later postbacks keep the grid from view state
            // until a handler calls Bind.
            if (!IsPostBack)
            {
                this.Bind();
            }
        }
        /// <summary>
        /// 绑定数据到绑定控件
        /// </summary>
        protected void Bind()
        {
            DbFactory dbFactory = new DbFactory();
            IDb dbclient = dbFactory.DriverDb();
            dbclient.Open();

            string sqlWhere;
            if (IsSearch.Value == "1")
            {
                sqlWhere = string.Format("SiteLanguage={0} ", WebsiteData.SiteInfo.SiteLanguage());

                string keyWord = NoticeTitle.Text;

                // An empty keyword gives the same filter as the unsearched view.
                if (!(keyWord == "" || keyWord == null))
                {
                    // The keyword is matched anywhere inside Ad_Title or Ad_Text, with single
                    // quotes doubled. For example, "sale" matches "Summer sale" in either column.
                    sqlWhere = string.Format("{0} AND (Ad_Title LIKE '%{1}%' OR Ad_Text LIKE '%{1}%')", sqlWhere, keyWord.Replace("'", "''"));
                }

            }
            else
            {
                sqlWhere = string.Format("SiteLanguage={0} ", WebsiteData.SiteInfo.SiteLanguage());
            }

            // Sorting by Ad_Date DESC keeps the newest ad in the first row.
            DataTable adTable = dbclient.DataTable("ID,Ad_Title,Ad_Text,Ad_Date", "SiteAd", sqlWhere, "Ad_Date DESC");
            dbclient.Close();

            gvNoticeList.DataSource = adTable;
            gvNoticeList.DataBind();
        }

        protected void NoticeList_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            gvNoticeList.PageIndex = e.NewPageIndex;
            this.Bind();
        }

        protected void NoticeList_RowCancelingEdit(object sender, System.Web.UI.WebControls.GridViewCancelEditEventArgs e)
        {
        }

        protected void NoticeList_RowEditing(object sender, System.Web.UI.WebControls.GridViewEditEventArgs e)
        {
        }

        protected void NoticeList_RowUpdating(object sender, System.Web.UI.WebControls.GridViewUpdateEventArgs e)
        {

        }

        protected void Search_Click(object sender, EventArgs e)
        {
            // Set before Bind, so this call and every later rebind apply the keyword filter.
            IsSearch.Value = "1";
            this.Bind();
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">参数</param>
        protected void btnAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvNoticeList.Rows.Count; i++)
            {
                System.Web.UI.WebControls.CheckBox chk = (System.Web.UI.WebControls.CheckBox)gvNoticeList.Rows[i].FindControl("chkDelete");
                // There is no visibility test here, so every row on the current grid page becomes
                // checked.
                chk.Checked = true;
            }
        }

        /// <summary>
        /// 反选
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">参数</param>
        protected void btnReverse_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvNoticeList.Rows.Count; i++)
            {
                System.Web.UI.WebControls.CheckBox chk = (System.Web.UI.WebControls.CheckBox)gvNoticeList.Rows[i].FindControl("chkDelete");

                if (chk.Checked)
                    chk.Checked = false;
                else
                    chk.Checked = true;
            }
        }

        /// <summary>
        /// 全不选
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">参数</param>
        protected void btnCancell_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvNoticeList.Rows.Count; i++)
            {
                System.Web.UI.WebControls.CheckBox chk = (System.Web.UI.WebControls.CheckBox)gvNoticeList.Rows[i].FindControl("chkDelete");
                chk.Checked = false;
            }
        }

        /// <summary>
        /// 删除选中的节点
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">参数</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            ArrayList list = new ArrayList();

            for (int i = 0; i < gvNoticeList.Rows.Count; i++)
            {
                System.Web.UI.WebControls.CheckBox chk = (System.Web.UI.WebControls.CheckBox)gvNoticeList.Rows[i].FindControl("chkDelete");

                if (chk.Checked)
                {
                    // DataKeys[i] matches Rows[i] on the current page and yields the ad ID, giving
                    // one "ID=n" condition per checked row.
                    int adId = Convert.ToInt32(gvNoticeList.DataKeys[i].Value);
                    list.Add("ID=" + adId);
                }
            }

            DbFactory dbFactory = new DbFactory();
            IDb dbclient = dbFactory.DriverDb();
            dbclient.Open();
            dbclient.Delete("SiteAd", list);

            dbclient.Close();
            // Rebinding after the delete removes the deleted rows from the grid before the message
            // shows.
            this.Bind();

            Msg.Text = "公告删除成功！";
            Msg.Visible = true;

        }


    }
}
