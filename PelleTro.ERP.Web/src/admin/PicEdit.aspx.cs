/*
 * Edits one picture-and-text record picked by the PicId query value. On the first request, Bind
 * checks that session holds a menu, fills the class dropdown from that menu's PicClass rows as
 * ordered through Function.PopulateTable, and loads the record into the form. Edit_Click runs only
 * after the validators pass; it saves any newly uploaded small or big image under the upload
 * folder and then writes every field back. The two image hyperlinks carry the current image paths
 * between requests, so an image that is not replaced keeps its stored path. If the session menu is
 * missing, either step calls ManagerLogin.Out and stops.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PelleTro.ERP;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.Web.admin
{
    public partial class PicEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";

            // Messages default to the error style, and only postbacks switch to the normal style.
            Msg.CssClass = "errorMsg";
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
            else
            {
                Msg.CssClass = "msg";
            }

        }

        protected void Bind()
        {
            string sMenuId = (string)Session["MenuId"];
            string sFileName = (string)Session["FileName"];
            string sMenuName = (string)Session["MenuName"];
            // Without a menu in session, nothing is bound and ManagerLogin.Out is called.
            if (sMenuId == null)
            {
                ManagerLogin.Out();
                return;
            }

            // When an op parameter is present, "&op=Hidden" is carried on to the back link,
            // whatever op's value is.
            string strPages = (Request.Params["op"] == null) ? "" : "&op=Hidden";
            PicLink.NavigateUrl = "Pic.aspx?menuId=" + sMenuId + strPages;
            MenuName.Text = sMenuName;

            string strPicId = Request.QueryString["PicId"];
            int intPicId;
            // A missing or non-numeric PicId (for example "abc") shows a link back to PicList and
            // disables Edit, so no update can be posted without a loaded record.
            if (strPicId == null || !int.TryParse(strPicId, out intPicId))
            {
                string strLinkPages = (Request.Params["op"] == null) ? "" : "?op=Hidden";
                ShowPicId.Text = "→ <a href=\"PicList.aspx" + strLinkPages + "\">请选择需编辑的图文</a>";
                Msg.Text = "→ <a href=\"PicList.aspx" + strLinkPages + "\">请选择需编辑的图文</a>";
                Msg.CssClass = "errorMsg";
                Msg.Visible = true;
                Edit.Enabled = false;
            }
            else
            {
                DbFactory mydbF = new DbFactory();
                IDb mydbI;
                DataRow drTable;
                mydbI = mydbF.DriverDb();

                mydbI.Open();
                DataTable dtPicClassId = mydbI.DataTable("ClassName,ParentId,PicClassId", "PicClass", string.Format("MenuId={0}", sMenuId), "OrderId ASC");
                // Clone copies only the schema, including the added ClassNameText column.
                // PopulateTable fills this empty copy from the source rows, and the copy is what
                // the dropdown shows.
                dtPicClassId.Columns.Add("ClassNameText");
                DataTable dtPicClassIdText = dtPicClassId.Clone();
                Function.PopulateTable(dtPicClassId, dtPicClassIdText, "ClassName", "PicClassId", "ParentId", 0, 0);
                PicClassIdList.DataSource = dtPicClassIdText;
                PicClassIdList.DataTextField = "ClassNameText";
                PicClassIdList.DataValueField = "PicClassId";
                PicClassIdList.DataBind();

                // The direct string casts below require every column in the returned row to hold a
                // string.
                drTable = mydbI.TopRow("Title,PicClassId,PicId,PicContent,PicShortContent,PicPathSmall,PicPathBig,AddTime,KeyWords", "Pic", string.Format("PicId={0}", intPicId), "");
                mydbI.Close();

                // The id is kept in this label because Edit_Click parses it back to choose which
                // row to update.
                ShowPicId.Text = (string)drTable["PicId"];
                PicTitle.Text = (string)drTable["Title"];
                PicShortContent.Text = (string)drTable["PicShortContent"];
                PicContent.Value = (string)drTable["PicContent"];
                AddTime.Text = (string)drTable["AddTime"];
                // This is set after the dropdown is bound, since SelectedValue must match one of
                // its items.
                PicClassIdList.SelectedValue = (string)drTable["PicClassId"];
                PicBigHyperLink.NavigateUrl = (string)drTable["PicPathBig"];
                PicSmallHyperLink.NavigateUrl = (string)drTable["PicPathSmall"];
                tb_KeyWords.Text = (string)drTable["KeyWords"];
            }
        }

        protected void Edit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {

                string sMenuId = (string)Session["MenuId"];
                string sFileName = (string)Session["FileName"];
                string sMenuName = (string)Session["MenuName"];

                if (sMenuId == null)
                {
                    ManagerLogin.Out();
                    return;
                }

                string strServerPathSmall;
                string strFileVirtualPathSmall;
                if (PicSmall.HasFile)
                {
                    // A new file is stored as upload path + menu id + "/Small/" + a random name
                    // built from the uploaded name. The hyperlink is then pointed at it so that
                    // the update below stores the new path.
                    strFileVirtualPathSmall = FSO.GetUploadPath() + sMenuId + "/Small/" + FSO.RandomFileName(PicSmall.FileName);
                    strServerPathSmall = Server.MapPath(strFileVirtualPathSmall);
                    FSO.PathExists(strServerPathSmall);
                    PicSmall.SaveAs(strServerPathSmall);
                    PicSmallHyperLink.NavigateUrl = strFileVirtualPathSmall;
                }

                string strServerPathBig;
                string strFileVirtualPathBig;
                if (PicBig.HasFile)
                {
                    strFileVirtualPathBig = FSO.GetUploadPath() + sMenuId + "/Big/" + FSO.RandomFileName(PicBig.FileName);
                    strServerPathBig = Server.MapPath(strFileVirtualPathBig);
                    FSO.PathExists(strServerPathBig);
                    PicBig.SaveAs(strServerPathBig);
                    PicBigHyperLink.NavigateUrl = strFileVirtualPathBig;
                }
                DbFactory mydbF = new DbFactory();
                IDb mydbI;

                mydbI = mydbF.DriverDb();
                mydbI.Open();
                // Each row holds the column, the value, the type name and a fourth field. The
                // image paths are read from the hyperlinks, which still hold the loaded paths
                // unless a new file was saved above.
                string[,] Param = 
                    {
                        {"PicPathSmall", PicSmallHyperLink.NavigateUrl, "NvarChar","0"},
                        {"PicPathBig", PicBigHyperLink.NavigateUrl, "NVarChar","0"},
                        {"Title", PicTitle.Text, "NVarChar","50"},
                        {"PicShortContent", PicShortContent.Text, "NVarChar","300"},
                        {"AddTime", AddTime.Text, "DateTime","0"},
                        {"PicClassId", PicClassIdList.SelectedValue, "int","0"},
                        {"PicContent", PicContent.Value, "NText","0"},
                        {"KeyWords", tb_KeyWords.Text, "NText","0"}
                    };

                // int.Parse reads the id that Bind put into ShowPicId.
                mydbI.Update("Pic", Param, string.Format("PicId ={0}", int.Parse(ShowPicId.Text)));
                mydbI.Close();

                Msg.Text = "图文更新成功！";
                Msg.Visible = true;
            }
        }


        /// <summary>
        /// AddTime must convert with Convert.ToDateTime under the current culture. Any exception,
        /// such as from "abc" or an empty box, makes the field invalid.
        /// </summary>
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            try
            {
                DateTime dtTest;
                dtTest = Convert.ToDateTime(AddTime.Text);
                args.IsValid = true;
            }
            catch
            {
                args.IsValid = false;
            }
        }

        /// <summary>
        /// The markup validates PicSmall with this, so it runs only when a new file comes (the old image
        /// is kept otherwise); the file must carry one of the listed extensions.
        /// </summary>
        protected void PicSmallCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (PicSmall.HasFile)
            {
                string strFileType = FSO.GetExtension(PicSmall.FileName);
                string strValidate = ".jpg|.gif|.png|.bmp";
                args.IsValid = FSO.ExtensionValid(strFileType, strValidate);
                PicSmallCustomValidator.ErrorMessage = "小图格式错误，合法格式：" + strValidate;
            }
            else
            {
                PicSmallCustomValidator.ErrorMessage = "小图路径选择错误！";
                args.IsValid = false;
            }
        }

        /// <summary>
        /// Same rule as the small image, for a new big image.
        /// </summary>
        protected void PicBigCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (PicBig.HasFile)
            {
                string strFileType = FSO.GetExtension(PicBig.FileName);
                string strValidate = ".jpg|.gif|.png|.bmp";
                args.IsValid = FSO.ExtensionValid(strFileType, strValidate);
                PicBigCustomValidator.ErrorMessage = "大图格式错误，合法格式：" + strValidate;
            }
            else
            {
                PicBigCustomValidator.ErrorMessage = "大图路径选择错误！";
                args.IsValid = false;
            }
        }
    }
}
