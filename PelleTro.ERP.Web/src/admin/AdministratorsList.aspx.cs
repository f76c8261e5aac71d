/*
 * Lists the rows of the manager table in a GridView and lets the admin page through them, edit a
 * row's pen name and optionally its password, or delete a row. Each grid event handler first
 * changes the grid's page or edit index, or writes to the database, and then calls Bind. Bind
 * reloads the whole table, newest first, and rebinds it, so the grid shows the database state
 * after every change. Msg is hidden on every request and shown only by the update and delete
 * handlers.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PelleTro.ERP.Web.admin
{
    public partial class AdministratorsList : System.Web.UI.Page
    {
    

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Title = "示例CWMS后台管理";
        // Hidden on every request, so a status message appears only on the postback whose handler
        // sets it.
        Msg.Visible = false;
        // Postbacks skip this because every grid handler calls Bind itself after changing state.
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
        // The connection is closed before binding, which works because the DataTable is already
        // filled in memory.
        DataTable ManagerData = DB.DataTable("ManagerId,ManagerName,Password,PenName,AddTime,UpTime", "manager", "", "AddTime DESC");
        DB.Close();
        gvManagerList.DataSource = ManagerData;
        gvManagerList.DataBind();
    }


    protected void gvManagerList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvManagerList.PageIndex = e.NewPageIndex;
        Bind();
    }
    protected void gvManagerList_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // The edit index must be set before Bind so that the rebind renders that row with its edit
        // controls.
        gvManagerList.EditIndex = e.NewEditIndex;
        Bind();
    }
    protected void gvManagerList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // An edit index of -1 leaves every row in display mode.
        gvManagerList.EditIndex = -1;
        Bind();
    }
    protected void gvManagerList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        if (IsValid)
        {
            int RowIndex = e.RowIndex;
            string ManagerId = gvManagerList.DataKeys[RowIndex].Values[0].ToString();
            string ManagerName = gvManagerList.Rows[RowIndex].Cells[1].Text;
            string ChangPassword = ((TextBox)gvManagerList.Rows[RowIndex].FindControl("ChangPassword")).Text;
            // The hash is computed even when the box is empty, but it is written only in the
            // three-column case below.
            string sPassword = PelleTro.ERP.WebsiteData.Function.MD5(ChangPassword);
            string PenName = ((TextBox)gvManagerList.Rows[RowIndex].Cells[3].Controls[0]).Text;
            string[,] Data;
            // A blank password box updates only PenName and UpTime, so the stored password is
            // kept. Typing "abc" instead builds the three-row array, which carries the MD5 of
            // "abc" in Password.
            if (ChangPassword == "")
            {
                Data = new string[2, 4] { { "PenName", PenName, "NVarChar", "32" }, { "UpTime", DateTime.Now.ToString(),"dateTime","0" } };
            }
            else
            {
                Data = new string[3, 4] { { "Password", sPassword, "NVarChar", "32" }, { "PenName", PenName, "NVarChar", "32" }, { "UpTime", DateTime.Now.ToString(), "dateTime", "0" } };
            }
            PelleTro.ERP.Data.DbFactory MyData = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb DB = MyData.DriverDb();
            DB.Open();
            // ManagerId is converted to int before it is formatted into the where clause, so a
            // non-numeric key throws here.
            DB.Update("manager", Data, string.Format("ManagerId={0}", Convert.ToInt32(ManagerId)));
            DB.Close();
            Msg.Text = string.Format("管理员 {0} 的信息修改成功!", ManagerName);
            Msg.Visible = true;
        }
        // This runs whether or not validation passed, so the row always leaves edit mode.
        gvManagerList.EditIndex = -1;
        Bind();
    }
    protected void gvManagerList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int RowIndex = e.RowIndex;
        string ManagerId = gvManagerList.DataKeys[RowIndex].Values[0].ToString();
        PelleTro.ERP.Data.DbFactory MyData = new PelleTro.ERP.Data.DbFactory();
        PelleTro.ERP.Data.IDb DB = MyData.DriverDb();
        DB.Open();
        DB.Delete("manager", string.Format("ManagerId={0}", Convert.ToInt32(ManagerId)));
        DB.Close();
        Bind();
        Msg.Text = "管理员删除成功！";
        Msg.Visible = true;
    }
    }
}
