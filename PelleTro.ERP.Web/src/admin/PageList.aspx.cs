/*
 * Lists, edits and deletes the single pages of the menu held in the admin session. Bind loads the
 * menu's SinglePage rows and flattens their parent hierarchy into a shadow table with
 * PopulateTable, then binds the grid to it. The grid handlers set the page or edit index and
 * rebind. Row updates write the title, file name and order after a validator rejects file names
 * used by another page. The buttons tick, untick or invert the delete boxes on the shown rows, and
 * delete the ticked pages.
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
    public class PageList : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected HyperLink PageLink;
        protected Label Msg;
        protected GridView gvPageList;
        protected Button btnAll;
        protected Button btnReverse;
        protected Button btnCancell;
        protected Button btnDelete;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "星云CWMS后台管理";
            // Msg is hidden on every request; the update and delete handlers turn it back on after
            // setting their text.
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }

        }

        //绑定表格PageList gvPageList
        protected void Bind()
        {
            string _menuId = (string)Session["MenuId"];
            string _fileName = (string)Session["FileName"];
            string _menuName = (string)Session["MenuName"];

            // Without a MenuId in session, the manager is logged out and nothing is bound.
            if (_menuId == null)
            {
                ManagerLogin.Out();
                return;
            }

            // Any op value, not only "Hidden", adds "&op=Hidden" to the new-page link.
            string _hiddenPage = Request.Params["op"] == null ? "" : "&op=Hidden";

            PageLink.NavigateUrl = "Page.aspx?menuId=" + _menuId + _hiddenPage;

            DbFactory dbF = new DbFactory();
            IDb driverdb = dbF.DriverDb();


            driverdb.Open();

            // The session MenuId goes into the condition unquoted, so it is matched as a number.
            string condition = String.Format("MenuId={0}", _menuId);
            DataTable dt = driverdb.DataTable("OrderId,Title,FileName,ParentId,SinglePageId", "SinglePage", condition, "OrderId ASC");

            driverdb.Close();


            //保存层级格式的影子Table
            dt.Columns.Add("TitleText");
            DataTable shadowDt= dt.Clone();
            
            PelleTro.ERP.WebsiteData.Function.PopulateTable(dt, shadowDt, "Title", "SinglePageId", "ParentId",0,0);

            gvPageList.DataSource = shadowDt;
            gvPageList.DataBind();
            
            
        }

        protected void PageList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvPageList.PageIndex = e.NewPageIndex;
            Bind();
        }
        
        protected void PageList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            gvPageList.EditIndex = -1;
            Bind();
        }


        protected void PageList_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // IsValid includes CustomValidator1, so a duplicate file name skips the write, but
            // edit mode is still cleared below.
            if (IsValid)
            {
                int i = e.RowIndex;
                // In edit mode, the order id is read from the textbox in the row's first cell,
                // while title and file name come from named template controls.
                string gvOrderid = ((TextBox)gvPageList.Rows[i].Cells[0].Controls[0]).Text;
                string gvTitle = ((TextBox)gvPageList.Rows[i].FindControl("PageTitle")).Text;
                string gvFileName = ((TextBox)gvPageList.Rows[i].FindControl("FileName")).Text;

                
                DbFactory dbF = new DbFactory();
                IDb driverdb = dbF.DriverDb();
                string[,] updateData =
                {
                    {"Title",gvTitle,"NVarChar","32"},
                    {"FileName",gvFileName,"NVarChar","32"},
                    {"OrderId",gvOrderid,"int","0"}
                };

                driverdb.Open();
                // The row's first data key is used as its SinglePageId.
                string SinglePageId = gvPageList.DataKeys[i].Values[0].ToString();
                string condition = String.Format("SinglePageId={0}", SinglePageId);
                driverdb.Update("SinglePage", updateData, condition);
                driverdb.Close();

                Msg.Text = "子频道编辑成功！";
                Msg.Visible = true;
            }

            gvPageList.EditIndex = -1;
            Bind();
        }

        protected void PageList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            HiddenField _ParentHidden = (HiddenField)e.Row.FindControl("ParentIdHiddenField");
            string _parentId = "";
            if (_ParentHidden != null)
            {
                _parentId = _ParentHidden.Value;
            }

            // Top-level rows (ParentId "0") get no edit button and no delete box.
            if (_parentId == "0")
            {
                ((Button)e.Row.FindControl("EditBt")).Visible = false;
                ((CheckBox)e.Row.FindControl("chkDelete")).Visible = false;

            }
            

        }

        protected void PageList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            gvPageList.EditIndex = e.NewEditIndex;
            Bind();
        }

        //文件名验证
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {

            // The validator reads the row in edit mode, so it only makes sense during an update.
            // Excluding that row's own id lets a page keep its current file name.
            string SinglePageId = gvPageList.DataKeys[gvPageList.EditIndex].Values[0].ToString();



            DbFactory dbF = new DbFactory();
            IDb driverdb = dbF.DriverDb();
            driverdb.Open();
            int count = driverdb.Scalar("count(FileName)", "SinglePage", String.Format("FileName='{0}' AND SinglePageId<>{1}", args.Value.Replace("'", "''"), SinglePageId));
            driverdb.Close();
            if (count > 0)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }

        //全选
        protected void btnAll_Click(object sender, EventArgs e)
        {
            // Select all, invert and clear act only on the rows of the current grid page.
            for (int i = 0; i < gvPageList.Rows.Count; i++)
            {
                CheckBox _ContentCheckBox = (CheckBox)gvPageList.Rows[i].FindControl("chkDelete");
                _ContentCheckBox.Checked = true;
            }
        }

        //反选
        protected void btnReverse_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvPageList.Rows.Count; i++)
            {
                CheckBox _ContentCheckBox = (CheckBox)gvPageList.Rows[i].FindControl("chkDelete");
                if (_ContentCheckBox.Checked == true)//已经选项
                {
                    _ContentCheckBox.Checked = false;
                }
                else
                {
                    _ContentCheckBox.Checked = true;
                }
            }
        }

        protected void btnCancell_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvPageList.Rows.Count; i++)
            {
                CheckBox _ContentCheckBox = (CheckBox)gvPageList.Rows[i].FindControl("chkDelete");
                _ContentCheckBox.Checked = false;
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            ArrayList _list = new ArrayList();
            for (int i = 0; i < gvPageList.Rows.Count; i++)
            {
                CheckBox _ContentCheckBox = (CheckBox)gvPageList.Rows[i].FindControl("chkDelete");
                if (_ContentCheckBox.Checked == true)//已经选项
                {
                    // Each ticked row adds a condition such as "SinglePageId=5" to the list handed
                    // to Delete.
                    int id = Convert.ToInt32(gvPageList.DataKeys[i].Value);//id
                    _list.Add("SinglePageId=" + id);
                }

            }
            
            DbFactory dbF = new DbFactory();
            IDb driverdb = dbF.DriverDb();
            driverdb.Open();
            driverdb.Delete("SinglePage", _list);
            driverdb.Close();
            
            // The grid is rebound after the delete so that removed pages disappear before the
            // success message is shown.
            Bind();
            Msg.Text = "频道删除成功！";
            Msg.Visible = true;

        }
    }
}
