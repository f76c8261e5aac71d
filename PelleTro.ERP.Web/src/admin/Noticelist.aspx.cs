/*
 * Lists the notices for the current site language, newest first, in gvNoticeList, with search,
 * paging and bulk delete. The hidden IsSearch field stays "1" across postbacks once Search is
 * clicked. Paging and rebinding after a delete therefore keep the title/content filter. The select
 * buttons and delete act only on rows of the page currently shown. Delete sends one NoticeId
 * condition per checked row, then rebinds.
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
    public partial class NoticeList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Msg is hidden on every request, so the delete message shows only on the request that
            // set it.
            this.Page.Title = "示例CWMS后台管理";
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
        }
        /// <summary>
        /// 绑定数据列表
        /// </summary>
        protected void Bind()
        {
            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();
            string where;
            // The flag is read on every bind, not only on a Search click, so the filter survives
            // paging.
            if (IsSearch.Value == "1")  //查询公告信息
            {
                where = string.Format("SiteLanguage={0} ", SiteInfo.SiteLanguage());
                string noticeTitle = NoticeTitle.Text;
                if (!(noticeTitle == "" | noticeTitle == null))
                {
                    where = string.Format("{0} AND (Title LIKE '%{1}%' OR NoticeContent LIKE '%{1}%')", where, noticeTitle.Replace("'", "''"));
                }
            }
            else
            {
                where = string.Format("SiteLanguage={0} ", SiteInfo.SiteLanguage()+"");
            }
            DataTable dt = db.DataTable("NoticeId,Title,AddTime",
                                        "Notice",
                                        where,                                       
                                        "AddTime DESC"
                                       );
            // The DataTable is held in memory, so the connection can be closed before the grid
            // binds.
            db.Close();     
            gvNoticeList.DataSource = dt;
            gvNoticeList.DataBind();
        }
        /// <summary>
        /// 翻页
        /// </summary>
        protected void NoticeList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid must be bound again after PageIndex changes, or it keeps showing the old
            // page.
            gvNoticeList.PageIndex = e.NewPageIndex;
            Bind();
        }
        protected void NoticeList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
        }
        protected void NoticeList_RowEditing(object sender, GridViewEditEventArgs e)
        {
        }
        protected void NoticeList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
        }
        /// <summary>
        /// 查询
        /// </summary>
        protected void Search_Click(object sender, EventArgs e)
        {
            IsSearch.Value = "1";
            Bind();
        }
        /// <summary>
        /// 全选
        /// </summary>
        protected void btnAll_Click(object sender, EventArgs e)
        {
            // Acts only on rows of the page currently displayed.
            for (int i = 0; i < gvNoticeList.Rows.Count; i++)
            {
                // Each row's template has to contain a CheckBox with the id chkDelete.
                CheckBox ckb = (CheckBox)gvNoticeList.Rows[i].FindControl("chkDelete");
                ckb.Checked = true;
            }
        }
        /// <summary>
        /// 反选
        /// </summary>
        protected void btnReverse_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvNoticeList.Rows.Count; i++)
            {
                CheckBox ckb = (CheckBox)gvNoticeList.Rows[i].FindControl("chkDelete");
                if (ckb.Checked)
                {
                    ckb.Checked = false;
                }
                else
                {
                    ckb.Checked = true;
                }
            }
        }
        /// <summary>
        /// 取消
        /// </summary>
        protected void btnCancell_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvNoticeList.Rows.Count; i++)
            {
                CheckBox ckb = (CheckBox)gvNoticeList.Rows[i].FindControl("chkDelete");
                ckb.Checked = false;
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            //获取复选框的值
            ArrayList conditions = new ArrayList();
            for (int i = 0; i < gvNoticeList.Rows.Count; i++)
            {
                CheckBox ckb = (CheckBox)gvNoticeList.Rows[i].FindControl("chkDelete");
                if (ckb.Checked)
                {
                    // DataKeys[i] lines up with Rows[i]. A key of 12 produces the condition
                    // "NoticeId=12".
                    int ID = Convert.ToInt32(gvNoticeList.DataKeys[i].Value);
                    conditions.Add("NoticeId=" + ID);
                }
            }
            DbFactory dbf = new DbFactory();
            IDb db = dbf.DriverDb();
            db.Open();
            // The collected conditions go to db.Delete as one list.
            db.Delete("notice", conditions);
            db.Close();
            // Bind reloads the list without the deleted notices. The message is set afterwards
            // because Bind does not touch Msg.
            Bind();
            Msg.Text = "公告删除成功！";
            Msg.Visible = true;
        }
    }
}
