/*
 * Manages site templates: it lists the folders under ~/Template and marks the one named in
 * App_Data/DefaultTemplate.txt. Activating a template first deletes every folder under ~/Master
 * whose path lacks "Default" and copies the chosen template there. Each top-level .htm in each
 * subfolder is then converted into a .master by placing its head and body into
 * App_Data/Template.master, and the new default is recorded. Every postback first runs PostLogin.
 * PostLogin counts manager rows that match the posted name and the session password, and sets
 * Session["managerLogin"] on a match.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro;
using PelleTro.ERP.Data;

using PelleTro.ERP.WebsiteData;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace PelleTro.ERP.Web.admin
{
    public class SysTemplet : System.Web.UI.Page
    {
        protected Label Msg;
        protected GridView TemplateList;
        protected HiddenField PostMangerName;
        protected HiddenField PostPassword;
        /// <summary>
        /// Holds the active template's folder name, read on every load and updated after
        /// activation. RowDataBound compares each row against it.
        /// </summary>
        protected string _defaultTemplate;
        protected void Page_Load(object sender, EventArgs e)
        {

            this.Page.Title = "星河CWMS后台管理";
            bool login = Convert.ToBoolean(HttpContext.Current.Session["managerLogin"]);

            Msg.CssClass = "msg";


            // This file is read on every request, before any row binding, so the checkbox
            // comparison always has a value.
            _defaultTemplate = FSO.ReadFile(Server.MapPath("~/App_Data/DefaultTemplate.txt")).Trim();
            Msg.Visible = false;
            // On the first load the session manager name is copied into the hidden field, which
            // postbacks send back for PostLogin.
            if (!IsPostBack)
            {
                string managerName = (string)Session["ManagerName"];
                if (managerName != null)
                {
                    PostMangerName.Value = managerName;
                } 
                Bind();
            }
            else
            {
                
                // PostLogin runs on every postback, before the grid command handlers.
                PostLogin();
            }
        }
        protected void Bind()
        {
            string templatePath = Server.MapPath("~/Template/");
            // The SortedList returned by FolderLsit binds directly to the grid.
            SortedList templateFolderList = FSO.FolderLsit(templatePath);
            TemplateList.DataSource = templateFolderList;
            TemplateList.DataBind();
        }

        protected void TemplateList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            TemplateList.PageIndex = e.NewPageIndex;
            Bind();
        }

        protected void TemplateList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows contain the label; header and footer rows return null and are
            // skipped.
            Label textBlock = (Label)e.Row.Cells[0].FindControl("TemplateFolderLable");
            if (textBlock != null)
            {
                string templateFolder = textBlock.Text;
                CheckBox templateCheckBox = (CheckBox)e.Row.FindControl("TemplateCheckBox");
                // The checkbox is only ever set, never cleared, so only the row naming the default
                // is checked.
                if (templateFolder == _defaultTemplate.Trim())
                {
                    templateCheckBox.Checked = true;
                }
            }
        }

        protected void TemplateList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string commandName = e.CommandName;
            string commandArgument = e.CommandArgument.ToString();

            // UpdateTemplate runs the same activation as TemplateEnabled, and only the messages
            // differ. Any exception switches Msg to errorMsg; on success Msg keeps the msg class
            // set in Page_Load.
            switch (commandName)
            {
                case "TemplateEnabled":
                    try
                    {
                        TemplateEnabled(commandArgument);
                        Msg.Text = "模板启用成功！";
                    }
                    catch
                    {
                        Msg.CssClass = "errorMsg";
                        Msg.Text = "模板启用失败，请重试一次！";
                    }
                    Msg.Visible = true;
                    break;

                case "UpdateTemplate":
                    try
                    {
                        TemplateEnabled(commandArgument);
                        Msg.Text = "模板更新成功！";
                    }
                    catch
                    {
                        Msg.CssClass = "errorMsg";
                        Msg.Text = "模板更新失败，请重试一次！";
                    }
                    Msg.Visible = true;
                    break;

                case "DeleteTemplate":
                    try
                    {
                        DeleteTemplate(commandArgument);
                        Msg.Text = "模板删除成功！";
                    }
                    catch
                    {
                        Msg.CssClass = "errorMsg";
                        Msg.Text = "模板删除失败，请重试一次！";
                    }
                    Msg.Visible = true;
                    break;
            }
        }
        protected void TemplateEnabled(string commandArgument)
        {
            string newTemplatePath = Server.MapPath(String.Format("~/Template/{0}/", commandArgument));
            string masterPath = Server.MapPath("~/Master/");
            //复制文件夹前删除原有文件夹

            DirectoryInfo directoryInfo = new DirectoryInfo(masterPath);
            // A folder is kept only if its full path contains "Default", which preserves the
            // ~/Master/Default/Page.master fallback used by AllProduct's PreInit.
            DirectoryInfo[] directoryInfoArray = directoryInfo.GetDirectories();
            foreach (DirectoryInfo itemInfo in directoryInfoArray)
            {
                string folderPath = itemInfo.FullName;

                if (!folderPath.Contains("Default"))
                {
                    FSO.Del(folderPath);
                }
            }

            // FSO.Copy copies the chosen template folder into ~/Master.
            FSO.Copy(newTemplatePath, masterPath);



            /*根据源htm自动生成对应表模板*/
            directoryInfo = new DirectoryInfo(masterPath);

            // Listing the folders again after the copy makes the conversion cover the new folders
            // as well as Default. Only .htm files directly inside each subfolder are converted;
            // deeper folders are not searched.
            DirectoryInfo[] collectionFolder = directoryInfo.GetDirectories();
            foreach (DirectoryInfo itemInfo in collectionFolder)
            {

                FileInfo[] htmFileInfo = itemInfo.GetFiles("*.htm", SearchOption.TopDirectoryOnly);
                foreach (FileInfo item in htmFileInfo)
                {
                    
                   
                    
                        string oldFullName = item.FullName;
                        string fileContentString = FSO.ReadFile(oldFullName); //源htm
                        string masterContentString = ParseTemplate(fileContentString);  //把源htm转换为master
                        FSO.WriteFile(oldFullName, masterContentString);  //写入到相应的master文件中
                        // The converted text is written into the .htm first, and then the file is
                        // renamed by swapping the extension, so Page.htm becomes Page.master. If a
                        // .master of that name already exists, MoveTo throws, and the caller's
                        // catch reports the failure.
                        item.MoveTo(oldFullName.Replace(item.Extension, ".master"));
                    
                       
                 
                }

            }
            // The default is recorded last, so a failure earlier in activation leaves
            // DefaultTemplate.txt naming the previous template.
            FSO.WriteFile(Server.MapPath("~/App_Data/DefaultTemplate.txt"), commandArgument);
            _defaultTemplate = commandArgument;
            Bind();
        }

        /// <summary>
        /// 转换模板格式
        /// </summary>
        /// <param name="inputTemplateStr"></param>
        /// <returns></returns>
        protected string ParseTemplate(String inputTemplateStr)
        {
            StringBuilder stringBuilder = new StringBuilder(inputTemplateStr);

            string html = stringBuilder.ToString();
            // Title and meta tags are removed, both paired and self-closing meta, before head and
            // body are extracted. These patterns are case-sensitive, so <TITLE> is left in place.
            html = Regex.Replace(html, "<title[\\S\\s]*?>[\\S\\s]*?</title>", "");
            html = Regex.Replace(html, "<meta[\\S\\s]*?>[\\S\\s]*?</meta>", "");
            html = Regex.Replace(html, "<meta[\\S\\s]*?>", "");

            string headContent = "";
            string bodyContent = "";
            //获取Head内容
            Regex headRegex = new Regex("<head[\\S\\s]*?>([\\S\\s]*?)</head>");
            // Lazy groups capture the first head and the first body, and only CR and LF are
            // trimmed at their ends, so "\r\n<div>x</div>\r\n" becomes "<div>x</div>". With no
            // match the content stays empty, and the placeholder is replaced by nothing.
            Match headMatch = headRegex.Match(html);
            if (headMatch.Success)
            {
                Group headGroup = headMatch.Groups[1];
                headContent = headGroup.Value.Trim('\n', '\r');
            }

            //获取Body内容
            Regex bodyRegex = new Regex("<body[\\S\\s]*?>([\\S\\s]*?)</body>");
            Match bodyMatch = bodyRegex.Match(html);
            if (bodyMatch.Success)
            {
                Group bodyGroup = bodyMatch.Groups[1];
                bodyContent = bodyGroup.Value.Trim('\n', '\r');
            }

            // Template.master is read again for each converted file. Its $HeadContent$ and
            // $BodyContent$ placeholders receive the extracted text.
            string masterContentString = FSO.ReadFile(Server.MapPath("~/App_Data/Template.master"));  //读取出配置好的MasterTemplate文件
            //载入源码中htm内容到MasterString中
            masterContentString = masterContentString.Replace("$HeadContent$", headContent);
            masterContentString = masterContentString.Replace("$BodyContent$", bodyContent);



            return masterContentString;
        }
        /// <summary>
        /// 删除模板
        /// </summary>
        /// <param name="commandArgument"></param>
        protected void DeleteTemplate(string commandArgument)
        {
            // Only the folder under ~/Template is deleted; the master folders already copied into
            // ~/Master remain.
            string deleteTemplatePath = Server.MapPath(String.Format("~/Template/{0}/", commandArgument));
            FSO.Del(deleteTemplatePath);
            Bind();
        }

        /// <summary>
        /// Quotes in the name and password are doubled before they enter the query text, and a
        /// missing value counts as an empty string. A count above zero sets managerLogin to true;
        /// zero leaves the session value as it was.
        /// </summary>
        protected void PostLogin()
        {

            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            string user = (PostMangerName.Value ?? "").Replace("'", "''");
            string pwd = ((string)Session["password"] ?? "").Replace("'", "''");
            int queryResultCount = db.Scalar("count('ManagerName')", "manager", string.Format("ManagerName='{0}' AND Password='{1}'", user, pwd));
            db.Close();
            if (queryResultCount > 0)
            {
                Session["managerLogin"] = true;
            }

        }
    }
}
