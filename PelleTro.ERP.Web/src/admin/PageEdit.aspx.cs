/*
 * Edits the content of an existing single page in the current menu. On first load, Bind fills the
 * page drop-down as a tree and selects the page from the singlePageId query value, or the list's
 * current selection if none is given. When the drop-down changes, Bind runs again and loads the
 * newly selected page's content into the editor. UpDate_Click writes the editor content back to
 * the selected page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FredCK.FCKeditorV2;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
namespace PelleTro.ERP.Web.admin
{
    /// <summary>
    /// Page 编辑 的摘要说明
    /// </summary>
    public class PageEdit : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected HyperLink PageLink;
        protected Label Msg;
        protected Label MenuName;
        protected DropDownList SinglePageIdList;
        protected FCKeditor PageContent;
        protected Button UpDate;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "星河CWMS后台管理";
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
            if (menuId == null)
            {
                ManagerLogin.Out();
            }
            else
            {                
                string op = Request.Params["op"] == null ? "" : "&op=Hidden";
                PageLink.NavigateUrl = "Page.aspx?menuId=" + menuId + op;
                MenuName.Text = menuName;
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                DataTable dt, dtTree;
                // The list is filled only on first load; on postbacks it keeps its items and
                // selection through view state.
                if (!IsPostBack)
                {
                    dt = db.DataTable("Title,ParentId,SinglePageId", "SinglePage", string.Format("MenuId={0}", menuId), "OrderId ASC");
                    dt.Columns.Add("TitleText");
                    dtTree = dt.Clone();
                    Function.PopulateTable(dt, dtTree, "Title", "SinglePageId", "ParentId", 0, 0);
                    SinglePageIdList.DataSource = dtTree;
                    SinglePageIdList.DataTextField = "TitleText";
                    SinglePageIdList.DataValueField = "SinglePageId";
                    SinglePageIdList.DataBind();
                }
                string singlePageId;
                if (!IsPostBack)
                {
                    singlePageId = Request.QueryString["singlePageId"];
                    // This uses the non-short-circuit |, so both comparisons are evaluated. That
                    // is harmless here, because comparing null with "" just returns false.
                    if (singlePageId == null | singlePageId == "")
                    {
                        singlePageId = SinglePageIdList.SelectedValue;
                    }
                }
                else
                {
                    singlePageId = SinglePageIdList.SelectedValue;
                }
                SinglePageIdList.SelectedValue = singlePageId;
                // Convert.ToInt32 throws on a non-numeric id. The row is expected to exist, since
                // the next line reads from it directly.
                DataRow dr = db.TopRow("PageContent", "singlePage", string.Format("SinglePageId={0}", Convert.ToInt32(singlePageId)), "");
                // Bind runs only on first load and on a drop-down change. An UpDate postback
                // therefore keeps the edited text in the editor instead of reloading it.
                PageContent.Value = (string)dr["PageContent"];
                db.Close();
            }
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UpDate_Click(object sender, EventArgs e)
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            // Only the PageContent column of the currently selected page is written.
            db.Update("singlePage", new string[,]{{"PageContent", PageContent.Value, "NText", "0"}
            },"SinglePageId ="+Convert.ToInt32(SinglePageIdList.SelectedValue));
            db.Close();
            Msg.Text = "内容更新成功！";
            Msg.Visible = true;
        }
        protected void SinglePageIdList_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
