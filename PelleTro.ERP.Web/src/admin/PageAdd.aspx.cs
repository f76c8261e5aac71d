/*
 * Adds a single page under the current menu. Bind reads the menu id and name from the session,
 * sets the back link, and fills the parent drop-down with the menu's pages arranged as a tree by
 * Function.PopulateTable. CustomValidator1 rejects a file name that any page already uses.
 * Add_Click inserts the page once validation passes, clears the inputs and rebinds, so the new
 * page can be chosen as a parent.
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
    /// pageadd 的摘要说明
    /// </summary>
    public class PageAdd : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected HyperLink PageLink;
        protected Label Msg;
        protected Label MenuName;
        protected DropDownList ParentIdList;
        protected TextBox PageTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox FileName;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected CustomValidator CustomValidator1;
        protected FCKeditor PageContent;
        protected Button Add;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "星河CWMS后台管理";
            // The message is hidden on every request, so it shows only after a successful insert.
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
                // Any op parameter, whatever its value, adds "&op=Hidden" to the back link; no
                // parameter leaves it off. For example, menuId 5 with op gives
                // Page.aspx?menuId=5&op=Hidden.
                string op = Request.Params["op"] == null ? "" : "&op=Hidden";
                PageLink.NavigateUrl = "Page.aspx?menuId=" + menuId + op;
                MenuName.Text = menuName;
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                // Only pages of the current menu are loaded, and OrderId ASC keeps their stored
                // order.
                DataTable dt = db.DataTable("Title,ParentId,SinglePageId", "SinglePage", string.Format("MenuId={0}", menuId), "OrderId ASC");
                db.Close();
                // TitleText is added before cloning so dtTree has the column too. PopulateTable
                // fills it, and the drop-down displays it.
                dt.Columns.Add("TitleText");
                DataTable dtTree = dt.Clone();
                // The arguments name the text, id and parent-id columns. The two zeros are passed
                // as they stand.
                Function.PopulateTable(dt, dtTree, "Title", "SinglePageId", "ParentId", 0, 0);
                ParentIdList.DataSource = dtTree;
                ParentIdList.DataTextField = "TitleText";
                ParentIdList.DataValueField = "SinglePageId";
                ParentIdList.DataBind();
            }
        }
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            // The filter has only FileName, so the check covers every SinglePage row, not just
            // this menu's. Quotes are doubled.
            Int32 intCount = db.Scalar("count(" + "FileName" + ")", "SinglePage", string.Format("FileName='{0}'", args.Value.Replace("'", "''")));
            db.Close();
            if (intCount > 0)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Add_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                DbFactory dbFactory = new DbFactory();
                IDb db = dbFactory.DriverDb();
                db.Open();
                // Each row holds the column name, value, type name and size. Size 0 is given for
                // the int and NText columns.
                string[,] singlepage = new string[,]
                {
                    {"ParentId",ParentIdList.SelectedValue,"int","0"},
                    {"Title",PageTitle.Text,"NVarChar","32"},                    
                    {"FileName", FileName.Text,"NVarChar","32"},
				    {"PageContent",PageContent.Value,"NText","0"},
                    {"MenuId",(string)Session["MenuId"],"int","0"},
                    {"SiteLanguage", SiteInfo.SiteLanguage(),"int","0"}
				};
                db.Insert("SinglePage", singlepage);                
                db.Close();
                Msg.Text = "频道添加成功！";
                Msg.Visible = true;
                // The inputs are cleared so the form is ready for another page, and Bind refreshes
                // the parent list.
                PageTitle.Text = "";
                FileName.Text = "";
                PageContent.Value = "";
                Bind();
            }
        }
    }
}
