/*
 * Edits the single content page tied to an admin menu entry. Bind takes the menu id from the query
 * string, falling back to Session["MenuId"], and loads the menu and page rows. If no page row
 * exists it creates an empty one; it then caches the menu name, file name and id in session.
 * UpDate_Click reads those session values back to write the editor content to that menu's page
 * row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;
namespace PelleTro.ERP.Web.admin
{
    public class Page : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected Label Msg;
        protected Label MenuName;
        protected FredCK.FCKeditorV2.FCKeditor EditorControl1;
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
            string menuId = Request.QueryString["menuId"];
            // The query string takes priority over the session value; when neither is present the
            // manager is logged out.
            if (menuId == null)
            {
                string sessionMenuId;
                sessionMenuId = (string)Session["MenuId"];
                if (sessionMenuId == null)
                {
                    ManagerLogin.Out();
                    return;
                }
                menuId = sessionMenuId;
            }
            int parsedMenuId;
            // The id must parse as an integer before it is formatted into the query text, and any
            // non-numeric value logs the manager out. The string is formatted, not parsedMenuId.
            if (!int.TryParse(menuId, out parsedMenuId))
            {
                ManagerLogin.Out();
                return;
            }
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            DataRow menuInfo = db.TopRow("MenuName,FileName,MenuId", "menu", String.Format("MenuId={0}", menuId), "");
            DataRow contentInfo = db.TopRow("PageContent", "singlePage", String.Format("MenuId={0}", menuId), "");

            // On the first visit to a menu's page, its row is created with the menu's name and
            // file name and empty content, so a later update has a row to change.
            if (contentInfo == null)
            {
                string[,] insertContent = {
                                      {"Title",(string)menuInfo["MenuName"],"NVarChar","32"},
                                      {"FileName",(string)menuInfo["FileName"],"NVarChar","32"},
                                      {"MenuId",menuId,"int","0"},
                                      {"PageContent","","NVarChar","0"},
                                      {"SiteLanguage",SiteInfo.SiteLanguage(),"int","0"}
                                  };

                db.Insert("SinglePage", insertContent);

            }
            else
            {
                // Existing content is read from the first column of the page row.
                EditorControl1.Value = (string)contentInfo[0];
            }
            db.Close();

            //保障数据在页面回传过程中不丢失
            Session["MenuName"] = (string)menuInfo["MenuName"];
            // These session values carry over to the UpDate_Click postback. MenuId is read from
            // the menu row as a string.
            Session["FileName"] = (string)menuInfo["FileName"];
            Session["MenuId"] = (string)menuInfo["MenuId"];
            MenuName.Text = (string)menuInfo["MenuName"];



        }

        protected void UpDate_Click(object sender, EventArgs e)
        {
            string menuId = (string)Session["MenuId"];
            string fileName = (string)Session["FileName"];
            string menuName = (string)Session["MenuName"];

            if (menuId == null)
            {
                ManagerLogin.Out();
            }



            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();


            string[,] updateContent = {
                                          {"Title",menuName,"NVarChar","32"},
                                          {"FileName",fileName,"NVarChar","32"},
                                          {"PageContent",EditorControl1.Value,"NText","0"}
                                      };
            // The update applies only to rows with this MenuId and ParentId 0.
            db.Update("singlePage", updateContent, string.Format("MenuId={0} AND ParentId =0", menuId));

            db.Close();

            Msg.Text = "内容添加成功！";
            Msg.Visible = true;
            // Bind does not run on postback, so after saving the page shows the success message
            // over an emptied editor.
            EditorControl1.Value = "";

        }
    }
}
