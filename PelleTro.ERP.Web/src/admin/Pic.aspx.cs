/*
 * An admin page that adds a picture article under a menu. On the first load, Bind resolves the
 * menu id from the query string or, failing that, the session. It creates a default picture class
 * when the menu has none and fills the class dropdown. It also stores the menu's name, file name
 * and id in the session. Add_Click later reads the menu id back from the session to save both
 * uploads under a per-menu folder and insert the Pic row. The two file validators and the date
 * validator must all pass before anything is saved.
 */
using System;
using System.Data;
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
    public class Pic : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected Label Msg;
        protected Label MenuName;
        protected DropDownList PicClassIdList;
        protected TextBox PicTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected FileUpload PicSmall;
        protected CustomValidator PicSmallCustomValidator;
        protected FileUpload PicBig;
        protected CustomValidator PicBigCustomValidator;
        protected TextBox AddTime;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected CustomValidator CustomValidator1;
        protected TextBox PicShortContent;
        protected TextBox tb_KeyWords;
        protected FredCK.FCKeditorV2.FCKeditor PicContent;
        protected Button Add;

        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";
            // Hidden on every request so only this request's message is shown.
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
        }

        protected void Bind()
        {
            // 隶属栏目
            string menuId = Request.QueryString["menuId"];
            // Without a query value, the id saved in the session by an earlier Bind is used.
            if (menuId == null)
            {
                 menuId = (string)Session["MenuId"];
                 string fileName = (string)Session["FileName"];
                 string menuName = (string)Session["MenuName"];
                if (menuId == null) {
                    // With no menu id from either source, ManagerLogin.Out is called and binding
                    // stops.
                    ManagerLogin.Out();
                    return;
                }
            }
            int menuIdValue;
            // A non-numeric id ends binding quietly, leaving the dropdown empty.
            if (!int.TryParse(menuId, out menuIdValue))
            {
                return;
            }
            DbFactory myDbFactory = new DbFactory();
            IDb myIDb = myDbFactory.DriverDb();
            myIDb.Open();
            DataRow myMenuRow = myIDb.TopRow("MenuName,FileName,MenuId", "menu", "MenuId=" +menuId , "");
            // 如果栏目分类是空设置栏目为默认分类
            int myCount = myIDb.Scalar("count(PicClassId)", "PicClass", "MenuId=" + menuId);
            // A menu without picture classes gets one named after the menu and sharing its
            // FileName, so the dropdown lists at least that class.
            if (myCount < 1)
            {
                string[,] classValues ={
                                {"ClassName", (string)myMenuRow["MenuName"], "NVarChar", "32"},
                                {"FileName", (string)myMenuRow["FileName"], "NVarChar", "32"},
                                {"MenuId",menuId,"int","0"},
								{"SiteLanguage",SiteInfo.SiteLanguage(),"int","0"}
											   };
                myIDb.Insert("PicClass", classValues);
            }
            // Loaded after the possible insert so the new default class is included.
            DataTable myClassList = myIDb.DataTable("ClassName,ParentId,PicClassId", "PicClass", "MenuId=" + menuId, "OrderId ASC");
            myIDb.Close();
            // 产生类别名称的缩进效果
            myClassList.Columns.Add("ClassNameText");
            DataTable myNewClassList = myClassList.Clone();
            Function.PopulateTable(myClassList, myNewClassList, "ClassName", "PicClassId", "ParentId", 0, 0);
            PicClassIdList.DataSource = myNewClassList;
            PicClassIdList.DataTextField = "ClassNameText";
            PicClassIdList.DataValueField = "PicClassId";
            PicClassIdList.DataBind();
            string setPicClassId = Request.QueryString["PicClassId"];
            // An optional PicClassId preselects a class and must match one of the listed ids.
            if (setPicClassId != null) { PicClassIdList.SelectedValue = setPicClassId; }

            // Defaults to the server's current time in the current culture's format, which
            // CustomValidator1 later parses back.
            AddTime.Text = DateTime.Now.ToString();
            // 保存栏目信息
            Session["MenuName"] = (string)myMenuRow["MenuName"];
            Session["FileName"] = (string)myMenuRow["FileName"];
            Session["MenuId"] = (string)myMenuRow["MenuId"];
            MenuName.Text = (string)myMenuRow["MenuName"];
        }

        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            try
            {
                DateTime myTime = System.Convert.ToDateTime(AddTime.Text);
                args.IsValid = true;
            }
            catch
            {
                args.IsValid = false;
            }
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                // The menu id comes from the session, not the query string, so an expired session
                // ends in logout instead of an insert.
                string menuId = (string)Session["MenuId"];
                string fileName = (string)Session["FileName"];
                string menuName = (string)Session["MenuName"];
                if (menuId == null)
                {
                    ManagerLogin.Out();
                    return;
                }
                // 创建目录
                string SmallServerPath = "";
                string SmallPath = "";
                // Both file validators reject a missing file, so on a valid submit both branches
                // run and neither path stays empty.
                if (PicSmall.HasFile)
                {
                    // The virtual path is the upload root plus the menu id, "/Small/" and a random
                    // name derived from the uploaded file's name, so menu 5 stores under
                    // "5/Small/" below the upload root.
                    SmallPath = FSO.GetUploadPath() + menuId + "/Small/" + FSO.RandomFileName(PicSmall.FileName);
                    SmallServerPath = Server.MapPath(SmallPath);
                    // Called with the full mapped file path before SaveAs, which needs the folder
                    // to exist.
                    FSO.PathExists(SmallServerPath);
                    PicSmall.SaveAs(SmallServerPath);
                }
                string BigServerPath = "";
                string BigPath = "";
                if (PicBig.HasFile)
                {
                    BigPath = FSO.GetUploadPath() + menuId + "/Big/" + FSO.RandomFileName(PicBig.FileName);
                    BigServerPath = Server.MapPath(BigPath);
                    FSO.PathExists(BigServerPath);
                    PicBig.SaveAs(BigServerPath);
                }

                DbFactory myDbFactory = new DbFactory();
                IDb myIDb = myDbFactory.DriverDb();
                myIDb.Open();
				// The stored paths are the virtual ones, not the mapped server paths.
				string[,] listSql ={
									{"PicPathSmall", SmallPath, "NvarChar", "0"},
									{"PicPathBig",BigPath,"NVarChar","0"},
									{"PicClassId",PicClassIdList.SelectedValue, "int","0"},
									{"Title",PicTitle.Text,"NVarChar","32"},
									{"PicShortContent",PicShortContent.Text,"NVarChar","300"},
									{"PicContent",PicContent.Value,"NText", "0"},
									{"MenuId",(string)Session["MenuId"],"int", "0"},
									{"AddTime",AddTime.Text,"DateTime", "0"},
                                    {"SiteLanguage",SiteInfo.SiteLanguage(),"int","0"},
                                    {"KeyWords",tb_KeyWords.Text,"NText","0"},
								  };
                // Only the row is inserted here; the files were already saved above, before the
                // connection was opened.
                myIDb.Insert("Pic", listSql);
                myIDb.Close();
                Msg.Text = "图文添加成功！";
                Msg.Visible = true;
                // The form is reset for the next entry, but the selected class and the keywords
                // are kept.
                PicTitle.Text = "";
                PicShortContent.Text = "";
                PicContent.Value = "";
                AddTime.Text = DateTime.Now.ToString();
            }
        }

        protected void PicSmallCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (PicSmall.HasFile)
            {
                string extension = FSO.GetExtension(PicSmall.FileName);
                // The allowed extensions are separated by "|" and passed to FSO.ExtensionValid
                // together with the file's extension.
                string validExtension=".jpg|.gif|.png|.bmp";
                args.IsValid = FSO.ExtensionValid(extension, validExtension);
                // The message is set on each validation, so it matches the case that was checked.
                PicSmallCustomValidator.ErrorMessage = "小图格式错误，合法格式：" + validExtension;
            }
            else
            {
                // A missing small image always fails validation.
                PicSmallCustomValidator.ErrorMessage = "小图路径选择错误！";
                args.IsValid = false;
            }
        }

        protected void PicBigCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (PicBig.HasFile)
            {
                string extension = FSO.GetExtension(PicBig.FileName);
                string validExtension = ".jpg|.gif|.png|.bmp";
                args.IsValid = FSO.ExtensionValid(extension, validExtension);
                PicBigCustomValidator.ErrorMessage = "大图格式错误，合法格式：" + validExtension;
            }
            else
            {
                // A missing big image always fails validation.
                PicBigCustomValidator.ErrorMessage = "大图路径选择错误！";
                args.IsValid = false;
            }
        }
    }
}
