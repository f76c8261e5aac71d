/*
 * Shows one picture entry, chosen by the FileName and Id query values. InitializeCulture and
 * Page_PreInit set the UI culture and a master page: PicDetail.master in the culture folder first,
 * then that folder's Page.master, then the default. Page_Load runs two Validate checks, reads
 * optional image sizes and calls Bind. Bind checks the query values, stores the category's
 * LimitGruop value in Session, and fills the title, content, big image, side tree and breadcrumb
 * from picList and picClass. Last, it enforces group access when a limit is set.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Common;
using System.Data.SqlClient;

using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web
{
    public partial class PicDetail : BasePage
    {
        /// <summary>
        /// These defaults remain when the configured sizes are missing or non-numeric.
        /// </summary>
        protected int _width = 100;
        protected int _height = 100;

        protected override void InitializeCulture()
        {
            UICulture = Website.GetUICulture();  
            
        }
        protected void Page_PreInit(object sender, EventArgs e)
        {
            // FileName and Id must both be present, because Trim on a missing value throws here,
            // before Bind runs.
            string fileName = Request.QueryString["FileName"].Trim();
            string siteLanguage=Website.GetLanguage(); 
            string Id=Request.QueryString["Id"].Trim(); 
            //决定使用什么样的母版页    
            string MasterPath = String.Format("~/Master/{0}", Website.GetUICulture());
            string MasterName = string.Format("{0}/PicDetail.master", MasterPath);
            // FSO.FileValid on the mapped physical path decides which master file is used.
            if (FSO.FileValid(Server.MapPath(MasterName)))
            {
                this.MasterPageFile = MasterName;
            }
            else
            {
                MasterName = string.Format("{0}/Page.master", MasterPath);
                if (FSO.FileValid(Server.MapPath(MasterName)))
                {
                    this.MasterPageFile = MasterName;
                }
                else
               {
                this.MasterPageFile = "~/Master/Default/Page.master";
               }
            }
            
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Validate validate = new Validate();
            if (validate.validateC() && validate.validateD())
            {
                this.MaintainScrollPositionOnPostBack = true;
                try
                {
                    // Both sizes share one catch, so a bad height still keeps an already-parsed
                    // width.
                    _width = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicDetailWidth"));
                    _height = Convert.ToInt32(Website.GetMenuConfigHtmlValue("PicDetailHeight"));
                }
                catch { }
                Bind();
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }
        protected void Bind()
        {
            
            string fileName = Request.QueryString["FileName"].Trim();
            string Id=Request.QueryString["Id"].Trim(); 
            // FileName allows up to 30 lowercase letters, digits or underscores, and Id up to 10
            // digits. Both are later placed quoted or unquoted into SQL text, and these patterns
            // limit what can appear there. If either check fails, nothing is bound.
            bool isValid = Strings.RegexValid(fileName, "^[a-z0-9_]{0,30}$") && Strings.RegexValid(Id, "^[0-9]{0,10}$");
            if (isValid)
            {
                DbFactory df = new DbFactory();
                IDb myDb = df.DriverDb();
                myDb.Open();
                //是否需要收取权限访问此图片分类或图片的值
                DataRow limitRow = myDb.TopRow("LimitGruop", "picClass", String.Format("FileName='{0}'", fileName), "");
                if (limitRow != null)
                {
                    Session["LimitGroup"] = limitRow["LimitGruop"].ToString();
                }
                else
                {
                    Session["LimitGroup"] = "";
                }

                string fields = "MenuId,ClassName,PicClassId,Title,PicContent,PicPathBig,AddTime,PicShortContent";
                string condition = String.Format("FileName='{0}' AND PicId={1}  AND SiteLanguage={2}",fileName,Id, Website.GetLanguage());
                DataRow dr = myDb.TopRow(fields, "picList", condition,"");

                if(dr!=null)
                {
                    //获取时间格式
                    string dateTimeFormat = Website.GetMenuConfigHtmlValue("PicDateTimeFormat");
                    this.Page.Title = String.Format("{2} - {0} - {1}", dr["ClassName"], Website.GetHtmlValue("WebsiteTitle"),dr["Title"]);
                    PicTitle.Text = "<h1>" + dr["Title"] + "</h1>";
                    PicContent.Text = (string)dr["PicContent"];
                    // The image is shown only when the path is non-blank and the file exists on
                    // disk.
                    if (dr["PicPathBig"].ToString().Trim() != "" && System.IO.File.Exists(Server.MapPath(dr["PicPathBig"].ToString())))
                    {
                        BigImage.Visible = true;
                        BigImage.ImageUrl = (string)dr["PicPathBig"];
                        BigImage.Width = _width;
                        BigImage.Height = _height;
                    }
                    else
                    { 
                        BigImage.Visible=false;
                    }
                    //注入导航菜单的树形数据结构
                    DataTable PicClassTable = myDb.DataTable("ClassName,FileName,ParentId,PicClassId", "picClass", String.Format("MenuId={0}",dr["MenuId"]), "OrderId ASC");
                    MenuItem writeNode = new MenuItem();
                    DataTable PicClassTable1 = myDb.DataTable("ClassName,FileName,ParentId,PicClassId", "picClass", String.Format("MenuId={0}", dr["MenuId"]), "OrderId ASC");  
                    TreeNode tnode = new TreeNode();
                    // The tree is built from parent id 0 under tnode. Its first child becomes the
                    // side title, and that child's children become the first-level entries.
                    Function.PopulateTreeNode(PicClassTable, tnode, "ClassName", "PicClassId", "ParentId", 0, "FileName", "3");
                    // This needs at least one root category, or indexing ChildNodes[0] throws.
                    SideMenuTitle.Text = tnode.ChildNodes[0].Text;
                    int childCount = tnode.ChildNodes[0].ChildNodes.Count;
                    if (childCount < 1) { this.ClassList.Visible = false; }
                    for (int i = 0; i < childCount; i++)//一级栏目
                    {
                        TreeView2.Nodes.Add(tnode.ChildNodes[0].ChildNodes[i]);
                    }
       
                    //注入当前位置导航
                    string indexUrl, root;
                    if (Website.IsURLRewriter())
                    {
                        root = VirtualPathUtility.ToAbsolute("~/");
                        indexUrl = String.Format(root+ "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
                    }
                    else
                    {
                        indexUrl = String.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    }
                    // The breadcrumb is the home link, then the category path, then "&gt;" and the
                    // localized content text.
                    SiteMapPath.Text = String.Format("<a href=\"{0}\" >{1}</a>{2}&gt;{3}",
                        indexUrl, this.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"),
                        Function.PopulateSiteMapPath(PicClassTable, "ClassName", "PicClassId", "ParentId", (string)dr["PicClassId"], "FileName", "3"), 
                        " " + this.GetGlobalResourceObject("WebResourcesGlobal", "SiteMapPathContentText").ToString() + " ");
                    PlealseLogin.Text = this.GetGlobalResourceObject("WebResourcesGlobal", "PlealseLoginText").ToString();
                    
                    // A non-empty LimitGroup means the member must be logged in and belong to a
                    // listed group.
                    if (Session["LimitGroup"].ToString() != "" )//需要登陆权限
                    {
                       if(!MemberLogin.Validate()) 
                       {   
                           NoLoginPanel.Visible = true; 
                           LoginPanel.Visible = false;
                           TreeView2.Visible = false;
                       }
                       else
                       {
                           NoLoginPanel.Visible = false;
                           // Session GroupId must be set once login has passed; ToString on a
                           // missing value throws.
                           string gid="_"+Session["GroupId"].ToString();
                           string limitGroup=string.Empty;
                           if (Session["LimitGroup"].ToString() == "") { limitGroup = ""; }
                           else { limitGroup = Session["LimitGroup"].ToString(); }
                           // Both sides are wrapped in underscores so ids match whole. For a
                           // stored "_2_5", group 5 finds "_5_" in "_2_5_" and passes, while group
                           // 1 does not and is redirected.
                           if ((limitGroup + "_").IndexOf(gid + "_") < 0)//没有权限访问
                           { 
                               root = VirtualPathUtility.ToAbsolute("~/");
                               string limiturl =string.Format("Limit"+Function.GetPostfixName());
                               if (!Website.IsURLRewriter()) {limiturl = "Limit.aspx"; }
                               // The connection is closed here because Response.Redirect ends the
                               // request, and the final Close below would not run.
                               myDb.Close();
                               Response.Redirect(root + limiturl);
                           }
                       }
                    }
                }
                // This is reached when no entry matches or when access is allowed.
                myDb.Close();
            }
        }
    }
}
