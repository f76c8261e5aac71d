/*
 * Lists the site's menu entries for the current site language in a grid, and lets an administrator
 * change their sort numbers, delete checked entries and check file names while editing. Bind reads
 * the menu table, filtered by language and by whether an op parameter is present. Each handler
 * that writes data calls Bind again and then ContentChannel.Bind, so the grid and the channel
 * control both show the new state. The select, invert and clear buttons only change checkbox
 * state; nothing is written until delete runs.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;
namespace PelleTro.ERP.Web.admin
{
	/// <summary>
	/// ChannelList 的摘要说明。
	/// </summary>
	public class ChannelList : System.Web.UI.Page
	{
		/// <summary>
		/// Channel control on the same page; RowUpdating and btnDelete_Click call its Bind after
		/// writing so it reloads the changed menu data.
		/// </summary>
		protected ContentChannel ContentChannel;
		protected System.Web.UI.WebControls.Label Msg;
		protected System.Web.UI.WebControls.GridView gvMenuList;
		protected System.Web.UI.WebControls.Button btnAll;
        protected System.Web.UI.WebControls.Button btnReverse;
        protected System.Web.UI.WebControls.Button btnCancell;
        protected System.Web.UI.WebControls.Button btnDelete;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.Page.Title = "网奇CWMS后台管理";
			Msg.Visible=false;
			if(!IsPostBack)
			{
				Bind();
			}
		}

		#region 基本功能
		//绑定类别列表
		protected void Bind() 
		{	
			//取得IsLeft，决定是顶部菜单还是侧边栏菜单
			string isLeftString=Request.Params["op"]==null?"0":"1";//0菜单，1侧边导航栏

			//用数据库中菜单项目绑定树状栏目列表
			PelleTro.ERP.Data.DbFactory dbFactory=new PelleTro.ERP.Data.DbFactory();
			PelleTro.ERP.Data.IDb db=dbFactory.DriverDb();
			db.Open();
			// With op present in the request, even as an empty value, IsLeft=1 rows are shown;
			// only a missing op gives IsLeft=0.
			string whereString=string.Format("SiteLanguage={0} and IsLeft={1} ",PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage(),isLeftString);
			// Rows are sorted by Location, then OrderId, then MenuId, so entries with equal sort
			// numbers keep a fixed order by id.
			DataTable MenuList =db.DataTable("*","menu",whereString,"Location ASC, OrderId ASC,MenuId ASC");
			db.Close();
			// The update and delete handlers treat the first data key of each row as its MenuId,
			// reading it by row index.
			gvMenuList.DataSource = MenuList;
			gvMenuList.DataBind();
			int count=gvMenuList.Rows.Count;
		}
		#endregion

		#region 事件处理
		protected void MenuList_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
		{
			// Setting PageIndex alone doesn't reload the rows; Bind fetches the data again so the
			// grid shows the new page.
			gvMenuList.PageIndex=e.NewPageIndex;
			Bind();
		}

		protected void MenuList_RowUpdating(object sender, System.Web.UI.WebControls.GridViewUpdateEventArgs e)
		{
			int i = e.RowIndex;	

			System.Web.UI.WebControls.TextBox tborder=(System.Web.UI.WebControls.TextBox)gvMenuList.Rows[i].FindControl("tborder");

			//新排序号
            string Order = "0";
            // Appending a space makes null and empty text both equal a single space, so a blank
            // box keeps Order at "0"; for example "5" becomes "5 ", which differs, and 5 is used.
            if (tborder.Text + " " != " ")
                Order = tborder.Text;
			
			//更新单项内容
			PelleTro.ERP.Data.DbFactory dbFactory=new PelleTro.ERP.Data.DbFactory();
			PelleTro.ERP.Data.IDb db=dbFactory.DriverDb();
			db.Open();
			string[,] cell={
									{"OrderId", Order,"Int","0" }//频道排序 
							   }; 

			string Id="";//频道Id
			// The first data key of the edited row is the MenuId used in the WHERE clause.
			Id = gvMenuList.DataKeys[i].Values[0].ToString();
			string where=string.Format("MenuId={0}",Id);
			db.Update("menu", cell, where);
			db.Close();
			Msg.Text = "排序号编辑成功！";
			Msg.Visible=true;
            // The grid is rebound first and then the channel control, so both show the new order.
            Bind();
            ContentChannel.Bind();
		}

		protected void MenuList_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
		{
            System.Web.UI.WebControls.DropDownList OpenTypeList = (System.Web.UI.WebControls.DropDownList)e.Row.FindControl("TargetList");

            // Only rows whose template holds TargetList reach this block, so header and footer
            // rows are skipped.
            if (OpenTypeList != null)
            {
                PelleTro.ERP.WebsiteData.MenuProvider menu = new PelleTro.ERP.WebsiteData.MenuProvider();

                //菜单打开方式
                OpenTypeList.DataSource = menu.Target;
                OpenTypeList.DataValueField = "key";
                OpenTypeList.DataTextField = "value";
                OpenTypeList.DataBind();

                // The stored target comes from a hidden field in the same row and is selected
                // after the list has been bound.
                OpenTypeList.SelectedValue = ((System.Web.UI.WebControls.HiddenField)e.Row.FindControl("TargetHiddenField")).Value;

                //是否编辑详细属性
                string AttributerString = ((System.Web.UI.WebControls.HiddenField)e.Row.FindControl("AttributerHiddenField")).Value;
                // Rows whose attribute value is "901" hide the checkboxes in cells 5 and 6, and
                // all other rows hide the text box in cell 8. These indexes depend on the grid's
                // column order in the markup.
                if (AttributerString == "901")
                {
                    ((System.Web.UI.WebControls.CheckBox)e.Row.Cells[5].Controls[0]).Visible = false;
                    ((System.Web.UI.WebControls.CheckBox)e.Row.Cells[6].Controls[0]).Visible = false;
                }
                else
                {
                    ((System.Web.UI.WebControls.TextBox)e.Row.Cells[8].Controls[0]).Visible = false;
                }
            }
		}

		/// <summary>
		/// Fails when another menu row already uses the file name; the edited row is excluded by
		/// its MenuId, so saving an unchanged name passes. It reads DataKeys at EditIndex, so it
		/// only works while a row is in edit mode: with EditIndex at -1 the lookup throws.
		/// </summary>
		protected void CustomValidator1_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
		{
			//取得主id
			string Id=gvMenuList.DataKeys[gvMenuList.EditIndex].Values[0].ToString();
			//检查栏目目录是否已存在
			PelleTro.ERP.Data.DbFactory dbFactory=new PelleTro.ERP.Data.DbFactory();
			PelleTro.ERP.Data.IDb db=dbFactory.DriverDb();
			db.Open();
			// Single quotes in the value are doubled so the name stays inside the quoted literal.
			string where=string.Format("FileName='{0}' AND MenuId<>{1}",args.Value.Replace("'","''"),Id);
			int FileNameCount=db.Scalar("count(FileName)","menu",where);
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

        protected void btnAll_Click(object sender, System.EventArgs e)
        {
            // Only the rows on the current grid page are in Rows, so select-all covers that page
            // alone.
            for(int i = 0;i<this.gvMenuList.Rows.Count;i++)
            {
                CheckBox ck=(CheckBox)this.gvMenuList.Rows[i].FindControl("chkDelete");
                ck.Checked=true;
            }
        }

        /// <summary>
        /// Flips each checkbox on the current page.
        /// </summary>
        protected void btnReverse_Click(object sender, System.EventArgs e)
        {
            for(int i = 0;i<this.gvMenuList.Rows.Count;i++)
            {
                CheckBox ck=(CheckBox)this.gvMenuList.Rows[i].FindControl("chkDelete");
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
            for(int i = 0;i<this.gvMenuList.Rows.Count;i++)
            {
                CheckBox ck=(CheckBox)this.gvMenuList.Rows[i].FindControl("chkDelete");
                ck.Checked=false;
            }
        }

        /// <summary>
        /// Collects the first data key of each checked row, turns each into a MenuId=n condition
        /// and passes the list to db.Delete in one call; afterwards the grid and the channel
        /// control are reloaded.
        /// </summary>
        protected void btnDelete_Click(object sender, System.EventArgs e)
        {
            ArrayList lstDelMenu=new ArrayList();
			for(int i=0;i<this.gvMenuList.Rows.Count;i++)
			{
				CheckBox cb=(CheckBox)this.gvMenuList.Rows[i].FindControl("chkDelete");
				if(cb.Checked)
				{
					// DataKeys[i].Value is the first key field, the same value RowUpdating reads
					// as MenuId.
					int id=Convert.ToInt32(this.gvMenuList.DataKeys[i].Value);
					lstDelMenu.Add(id);
				}
			}

            PelleTro.ERP.Data.DbFactory dbFactory=new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db=dbFactory.DriverDb();
			db.Open();
            ArrayList where = new ArrayList();
            for (int m = 0; m < lstDelMenu.Count; m++)
            {
                string whereString = "MenuId=" + lstDelMenu[m];
                where.Add(whereString);
            }

            db.Delete("Menu", where);
			db.Close();
            Bind();
            Msg.Text = "频道删除成功！";
            Msg.Visible = true;
            ContentChannel.Bind();
        }
		#endregion

        protected void gvMenuList_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }
    }
}
