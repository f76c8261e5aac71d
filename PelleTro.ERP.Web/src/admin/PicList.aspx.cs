/*
 * Lists pictures for the admin menu held in session, with a search by class and text, and bulk
 * selection and deletion through row checkboxes. Bind loads the class table and the picture list
 * and binds the grid. On the first request it also fills the class drop-down from a tree-ordered
 * table built by PopulateTable. The hidden IsSearch field keeps search mode across postbacks, so
 * paging after a search stays filtered. The select buttons only change checkbox states;
 * btnDelete_Click turns checked rows into delete conditions and rebinds.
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
    public class PicList : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected HyperLink PicLink;
        protected Label Msg;
        protected Label MenuName;
        protected DropDownList ClassList;
        protected TextBox PicTitle;
        protected HiddenField IsSearch;
        protected Button Search;
        protected GridView gvPicList;
        protected Button btnAll;
        protected Button btnReverse;
        protected Button btnCancell;
        protected Button btnDelete;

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
            //menuId是栏目的ID，以便区分内容函数中公用的变量。 
            string menuId = (string)Session["MenuId"];
            string fileName = (string)Session["FileName"];
            string menuName = (string)Session["MenuName"];

            // Without a menu id in session the manager is logged out before anything loads.
            if (menuId == null)
            {
                ManagerLogin.Out();
                return;
            }
            //**********************判断是否是按钮过来的操作*************************
            string QueryDisableString = (Request.Params["op"] == null) ? "" : "&op=Hidden";
            PicLink.NavigateUrl = "Pic.aspx?menuId=" + menuId + QueryDisableString;
            //**********************************************************
            MenuName.Text = menuName;
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();

            /*所有类别的载入*/
            DataTable pictureClassTable = db.DataTable("OrderId,ClassName,FileName,ParentId,PicClassId", "PicClass", String.Format("MenuId={0}", menuId), "OrderId ASC");

            /*查询模式*/
            string where;
            // IsSearch becomes "1" only through Search_Click. Search mode filters by the id list
            // ChildIdList returns for the selected class, plus an optional text match.
            if (IsSearch.Value == "1")
            {
                string classId = ClassList.SelectedValue;
                string picClassIdList = Function.ChildIdList(pictureClassTable, "PicClassId", "ParentId", classId, true);
                where = String.Format("MenuId={0} AND PicClassId IN({1})", menuId, picClassIdList);
                string title = PicTitle.Text;
                // Single quotes are doubled before the text goes into the LIKE patterns, so it's
                // becomes it''s. An empty box adds no text condition.
                if (title != "" && title != null)
                {
                    where = String.Format("{0} AND (Title LIKE '%{1}%' OR PicContent LIKE '%{1}%')", where, title.Replace("'", "''"));
                }
            }
            else
            {
                where = String.Format("MenuId={0}", menuId);
            }

            /*图片列表的载入*/
            DataTable picList = db.DataTable("ClassName,PicId,Title,PicPathSmall,PicPathBig,AddTime", "PicList", where, "AddTime DESC,PicClassId ASC,OrderId ASC");
            // The connection closes before binding because the grid and the drop-down work only
            // from the tables already loaded.
            db.Close();




            gvPicList.DataSource = picList;
            gvPicList.DataBind();

            // ClassNameText must be added before Clone so that treeTable has the same columns.
            // PopulateTable then fills treeTable starting from parent 0.
            pictureClassTable.Columns.Add("ClassNameText");
            DataTable treeTable = pictureClassTable.Clone();
            Function.PopulateTable(pictureClassTable, treeTable, "ClassName", "PicClassId", "ParentId", 0, 0);
            /*搜索载入菜单*/
            if (!IsPostBack)
            {
                // The drop-down is filled only on the first request, so the chosen class survives
                // postbacks.
                ClassList.DataSource = treeTable;
                ClassList.DataTextField = "ClassNameText";
                ClassList.DataValueField = "PicClassId";
                ClassList.DataBind();
            }



        }

        #region GridView事件
        /// <summary>
        /// Paging rebinds with the current IsSearch state, so search results stay filtered.
        /// </summary>
        protected void PicList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvPicList.PageIndex = e.NewPageIndex;
            Bind();
        }

        protected void PicList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {

        }

        protected void PicList_RowEditing(object sender, GridViewEditEventArgs e)
        {

        }

        protected void PicList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {

        }
        #endregion

        protected void Search_Click(object sender, EventArgs e)
        {
            IsSearch.Value = "1";
            Bind();
        }

        protected void btnAll_Click(object sender, EventArgs e)
        {
            // Rows holds only the rows on the displayed grid page, so these buttons affect only
            // that page.
            for (int i = 0; i < gvPicList.Rows.Count; i++)
            {
                CheckBox chk = (CheckBox)gvPicList.Rows[i].FindControl("chkDelete"); //选择checkbox
                chk.Checked = true;
            }



        }

        protected void btnReverse_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvPicList.Rows.Count; i++)
            {
                CheckBox chk = (CheckBox)gvPicList.Rows[i].FindControl("chkDelete"); //选择checkbox
                if (chk.Checked)
                {
                    chk.Checked = false;
                }
                else
                {
                    chk.Checked = true;
                }

            }
        }

        protected void btnCancell_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvPicList.Rows.Count; i++)
            {
                CheckBox chk = (CheckBox)gvPicList.Rows[i].FindControl("chkDelete"); //选择checkbox
                chk.Checked = false;
            }
        }

        /// <summary>
        /// Each checked row yields one "PicId=n" condition, taken from DataKeys at the same index;
        /// Convert.ToInt32 keeps each id numeric. If no row is checked, an empty list is passed to
        /// Delete.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            ArrayList conditionsArray = new ArrayList();
            for (int i = 0; i < gvPicList.Rows.Count; i++)
            {


                CheckBox chk = (CheckBox)gvPicList.Rows[i].FindControl("chkDelete"); //选择checkbox

                if (chk.Checked)
                {

                    int picId = Convert.ToInt32(gvPicList.DataKeys[i].Value); //取得对应行的DateKeys值（ID）
                    conditionsArray.Add("PicId=" + picId);

                }

            }
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            //删除操作
            db.Delete("Pic", conditionsArray);
            db.Close();
            //重新绑定数据
            Bind();
            // The message is set after Bind, which does not reset Msg, so it shows over the
            // refreshed list.
            Msg.Text = "图文删除成功！";
            Msg.Visible = true;
        }
    }
}
