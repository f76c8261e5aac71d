/*
 * Manages the picture categories of the section held in session. Bind loads that section's
 * PicClass rows, rebuilds them through Function.PopulateTable, and gives the same table to the
 * grid and to the parent list used when adding. Edits, additions and deletions each write to
 * PicClass and then call Bind again. Two validators check file names, one for new categories and
 * one for the row being edited. Rows with ParentId 0 are shown without their delete checkbox and
 * edit button.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PelleTro.ERP.Web.admin
{
    /// <summary>
    /// PicClass 的摘要说明。
    /// </summary>
    public class PicClass : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected System.Web.UI.WebControls.HyperLink PicLink;
        protected System.Web.UI.WebControls.Label Msg;
        protected System.Web.UI.WebControls.GridView PicClassList;
        protected System.Web.UI.WebControls.Button btnAll;
        protected System.Web.UI.WebControls.Button btnReverse;
        protected System.Web.UI.WebControls.Button btnCancell;
        protected System.Web.UI.WebControls.Button btnDelete;
        protected System.Web.UI.WebControls.DropDownList ClassList;
        protected System.Web.UI.WebControls.TextBox ClassName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.TextBox FileName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.CustomValidator CustomValidator1;
        protected System.Web.UI.WebControls.Button AddClass;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.Page.Title = "网奇CWMS后台管理";
            // The CSS class is reset on each load because btnDelete_Click can switch Msg to the
            // error style.
            Msg.CssClass = "msg";
            Msg.Visible = false;
            if(!IsPostBack)
            {
                Bind();
            }
        }

        protected void Bind()
        {
            //验证是否登录
            string menuId=(string)Session["MenuId"];
            string fileName=(string)Session["FileName"];
            string menuName=(string)Session["MenuName"];
            // Without a MenuId in session, the request goes to ManagerLogin.Out and nothing is
            // bound.
            if (menuId == null)
                PelleTro.ERP.WebsiteData.ManagerLogin.Out();
            else
            {
                //判断是否有隐藏属性
                string op=Request.Params["op"]==null?"":"&op=Hidden";
                // The picture link carries the menu id, plus op=Hidden when op is present in the
                // request.
                PicLink.NavigateUrl="Pic.aspx?menuId="+menuId+op;
                PelleTro.ERP.Data.DbFactory dbFactory=new PelleTro.ERP.Data.DbFactory();
                PelleTro.ERP.Data.IDb db=dbFactory.DriverDb();
				db.Open();
                string whereString=string.Format("MenuId={0}",menuId);
                DataTable myDataTable=db.DataTable("OrderId,ClassName,FileName,ParentId,PicClassId","PicClass",whereString,"OrderId ASC");
				db.Close();
                // ClassNameText is added before cloning so the clone has the column too; ClassList
                // shows it as its text.
                myDataTable.Columns.Add("ClassNameText");
                // Clone copies only the columns, giving an empty table. PopulateTable fills it
                // from the loaded rows, given the name, id and parent-id columns and the starting
                // values 0, 0.
                DataTable clonedTable = myDataTable.Clone();
                
                PelleTro.ERP.WebsiteData.Function.PopulateTable(myDataTable,clonedTable,"ClassName","PicClassId","ParentId",0,0);
                // The grid and the parent list share the same rebuilt table, so categories appear
                // in the same order in both.
                PicClassList.DataSource=clonedTable;
                PicClassList.DataBind();
                ClassList.DataSource=clonedTable;
				ClassList.DataTextField="ClassNameText";
                ClassList.DataValueField="PicClassId";
				ClassList.DataBind();
            }
        }

        #region 基本功能按钮
        protected void PicClassList_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            PicClassList.PageIndex = e.NewPageIndex;
            this.Bind();
        }

        protected void PicClassList_RowCancelingEdit(object sender, System.Web.UI.WebControls.GridViewCancelEditEventArgs e)
        {
            // -1 ends edit mode, and Bind draws the rows in display mode again.
            PicClassList.EditIndex = -1;
            Bind();
        }

        protected void PicClassList_RowEditing(object sender, System.Web.UI.WebControls.GridViewEditEventArgs e)
        {
            PicClassList.EditIndex = e.NewEditIndex;
            Bind();
        }

        protected void PicClassList_RowUpdating(object sender, System.Web.UI.WebControls.GridViewUpdateEventArgs e)
        {
            // When validation fails nothing is saved, but edit mode is still left and the rows
            // rebound below, which discards what was typed.
            if (IsValid)
            {
                int i = e.RowIndex;
                // OrderId comes from the first control in cell 1, the edit box of a bound column,
                // while name and file name come from template boxes found by ID; changing the
                // column order breaks the cell index.
                string orderId=((System.Web.UI.WebControls.TextBox)PicClassList.Rows[i].Cells[1].Controls[0]).Text;
                string className=((System.Web.UI.WebControls.TextBox)(PicClassList.Rows[i].FindControl("ClassName"))).Text;
                string fileName=((System.Web.UI.WebControls.TextBox)(PicClassList.Rows[i].FindControl("FileName"))).Text;
                //更新单项内容
                PelleTro.ERP.Data.DbFactory dbFactory=new PelleTro.ERP.Data.DbFactory();
                PelleTro.ERP.Data.IDb db=dbFactory.DriverDb();
				db.Open();
                string[,] cell={
								{"ClassName",className,"NVarChar","32"},
								{"FileName",fileName,"NVarChar","32"},
								{"OrderId",orderId,"int","0"}
							};
                // The first data key of the row identifies the category to update.
                string id=PicClassList.DataKeys[i].Values[0].ToString();
                string whereString=string.Format("PicClassId={0}",id);
                db.Update("PicClass",cell,whereString);
				db.Close();
                Msg.Text = "分类编辑成功！";
                Msg.Visible = true;
            }
            PicClassList.EditIndex = -1;
            Bind();
        }

        /// <summary>
        /// Used when adding: any PicClass row with the same file name fails, across all menus,
        /// since the filter has no MenuId.
        /// </summary>
        protected void CustomValidator1_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            //检查栏目目录是否已存在
            PelleTro.ERP.Data.DbFactory dbFactory=new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db=dbFactory.DriverDb();
			db.Open();
            string where=string.Format("FileName='{0}'",args.Value.Replace("'","''"));
            int FileNameCount=db.Scalar("count(FileName)","PicClass",where);
            db.Close();
            if(FileNameCount >0)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }


        #endregion

        //隐藏根目录 
        protected void PicClassList_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            System.Web.UI.WebControls.HiddenField ParentIdHiddenField=(System.Web.UI.WebControls.HiddenField)e.Row.FindControl("ParentIdHiddenField");
            string ParentIdString="";
            // Header and footer rows have no ParentIdHiddenField, so ParentIdString stays empty
            // and nothing is hidden for them.
            if(ParentIdHiddenField!=null)
            {
                ParentIdString=ParentIdHiddenField.Value;
            }
            // Root categories lose the delete checkbox and the edit button in the grid.
            if(ParentIdString=="0")
            {
                ((System.Web.UI.WebControls.CheckBox)e.Row.FindControl("chkDelete")).Visible = false;
                ((System.Web.UI.WebControls.Button)e.Row.FindControl("EditBt")).Visible = false;
            }
        }
        protected void AddClass_Click(object sender, System.EventArgs e)
        {
            if(IsValid)
            {
                //更新单项内容
                PelleTro.ERP.Data.DbFactory dbFactory=new PelleTro.ERP.Data.DbFactory();
                PelleTro.ERP.Data.IDb db=dbFactory.DriverDb();
				db.Open();
                // ParentId is the category picked in ClassList, whose values are PicClassId; the
                // new row also takes MenuId from session and the site language.
                string[,] cell={
								   {"ParentId",ClassList.SelectedValue,"int","0"},
								   {"ClassName",ClassName.Text,"NVarChar","32"},
								   {"FileName",FileName.Text,"NVarChar","32"},
								   {"MenuId",(string)Session["MenuId"],"int","0"},
								   {"SiteLanguage",PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage(),"int","0"}
							   };
                db.Insert("PicClass",cell);
				db.Close();
                Msg.Text = "分类添加成功！";
                Msg.Visible = true;
                // The inputs are cleared and Bind runs again so the new category shows in both the
                // grid and the parent list.
                ClassName.Text = "";
                FileName.Text = "";
                Bind();
            }

        }
        /// <summary>
        /// Used while editing: the edited row is excluded by its key, so keeping the same file name
        /// passes. It needs EditIndex set, since DataKeys[-1] throws.
        /// </summary>
        protected void PicClassListCustomValidator_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            //检查栏目目录是否已存在
            string id=PicClassList.DataKeys[PicClassList.EditIndex].Values[0].ToString();
            PelleTro.ERP.Data.DbFactory dbFactory=new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db=dbFactory.DriverDb();
			db.Open();
            string where=string.Format("FileName='{0}' AND PicClassId<>{1}",args.Value.Replace("'","''"),id);
            int FileNameCount=db.Scalar("count(FileName)","PicClass",where);
            db.Close();
            if(FileNameCount >0 )
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }

        //gridview中多选框
        protected void btnAll_Click(object sender, System.EventArgs e)
        {
            // Only the rows on the current grid page are affected.
            for(int i = 0;i<this.PicClassList.Rows.Count;i++)
            {
                CheckBox ck=(CheckBox)this.PicClassList.Rows[i].FindControl("chkDelete");
                ck.Checked=true;
            }
        }

        protected void btnReverse_Click(object sender, System.EventArgs e)
        {
            for(int i = 0;i<this.PicClassList.Rows.Count;i++)
            {
                CheckBox ck=(CheckBox)this.PicClassList.Rows[i].FindControl("chkDelete");
                if(ck.Checked)
                {
                    ck.Checked=false;
                }
                else
                {
                    ck.Checked=true;
                }
            }
        }

        protected void btnCancell_Click(object sender, System.EventArgs e)
        {
            for(int i = 0;i<this.PicClassList.Rows.Count;i++)
            {
                CheckBox ck=(CheckBox)this.PicClassList.Rows[i].FindControl("chkDelete");
                ck.Checked=false;
            }
        }

        protected void btnDelete_Click(object sender, System.EventArgs e)
        {
            ArrayList lstDelClass=new ArrayList();
			// Each checked row adds a PicClassId=n condition, and the whole list goes to db.Delete
			// in one call.
			for (int i=0;i<this.PicClassList.Rows.Count;i++)
			{
				CheckBox cb=(CheckBox)this.PicClassList.Rows[i].FindControl("chkDelete");
				if (cb.Checked)
				{
					int id=Convert.ToInt32(this.PicClassList.DataKeys[i].Value);
					lstDelClass.Add("PicClassId="+id);
				}
			}
            PelleTro.ERP.Data.DbFactory dbFactory=new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db=dbFactory.DriverDb();
			db.Open();
            // Any exception from the delete is caught. The connection is closed on both paths, and
            // the catch shows one fixed error message whatever the cause, with Msg switched to the
            // errorMsg style.
            try{
                db.Delete("picClass",lstDelClass);
				db.Close();
                Bind();
                Msg.Text = "分类删除成功！";
                Msg.Visible=true;
            }
            catch
            {
                db.Close();
                Msg.CssClass = "errorMsg";
                Msg.Text = "分类删除出错：此分类中存在图文，请先清空分类中图文";
                Msg.Visible=true;
            }
        }
    }
}
