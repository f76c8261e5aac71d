/*
 * Shows one single-content page chosen by the FileName query value. InitializeCulture and
 * Page_PreInit set the UI culture and pick SinglePage.master, then Page.master in the culture
 * folder, then the default. Page_Load runs two Validate checks before Bind. Bind stores the menu's
 * LimitGruop value in Session, loads the page row for the current language, fills the content,
 * title, side tree and breadcrumb from the singlePage table, and, when a limit is set, requires
 * login and a matching group.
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
using System.Web.Configuration;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web
{
    public partial class SinglePage : BasePage
    {
        protected override void InitializeCulture()
        {
            // Setting the culture here, before controls load, lets GetGlobalResourceObject in Bind
            // resolve localized text.
            UICulture =Website.GetUICulture();
        }
        protected void Page_PreInit(object sender, EventArgs e)
        {
            //决定使用什么样的母版页    
            string siteLanguage = Website.GetLanguage();             
             string MasterPath = String.Format("~/Master/{0}", Website.GetUICulture());
            // The master page must be set in PreInit, the latest stage where ASP.NET allows it.
            string MasterName = string.Format("{0}/SinglePage.master",MasterPath);
            if(FSO.FileValid(Server.MapPath(MasterName)))
            {
                this.MasterPageFile =MasterName;
            }
            else
            {
                MasterName = string.Format("{0}/Page.master",MasterPath);
                if(FSO.FileValid(Server.MapPath(MasterName)))
                {
                    this.MasterPageFile =MasterName;
                }
                else
                {
                    this.MasterPageFile ="~/Master/Default/Page.master";
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
           
            Validate validate = new Validate();
            // Both checks must pass; otherwise the visitor is sent to message.htm.
            if (validate.validateC() && validate.validateD())
            {
                this.MaintainScrollPositionOnPostBack = true;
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
            // FileName may hold up to 30 lowercase letters, digits or underscores, including none.
            // This keeps the quoted value in the SQL conditions free of quotes.
            bool isValid = Strings.RegexValid(fileName, "^[a-z0-9_]{0,30}$");
            if (isValid)
            {
                DbFactory df = new DbFactory();
                IDb myDb = df.DriverDb();
                myDb.Open();
                //是否需要收取权限访问此单页菜单的值
               DataRow limitRow= myDb.TopRow("LimitGruop","menu",String.Format("FileName='{0}'", fileName),"");
               if (limitRow != null)
               {
                   Session["LimitGroup"] = limitRow["LimitGruop"].ToString();
               }
               else
               {
                   Session["LimitGroup"] = "";
               }
               
                // Only a page in the current site language matches.
                string condition = String.Format("FileName='{0}' AND SiteLanguage={1}", fileName, Website.GetLanguage());
                DataRow singlePageRow = myDb.TopRow("MenuId,Title,PageContent,SinglePageId", "singlePage",condition, "");
               
                if (singlePageRow != null)
                {
                    // PageContent is written to a Literal, so it is emitted as stored HTML.
                    PageMainContent.Text = (string)singlePageRow["PageContent"];
                    PageMainContentTitle.Text = (string)singlePageRow["Title"];
                    this.Page.Title =String.Format("{0} - {1}", singlePageRow["Title"], Website.GetHtmlValue("WebsiteTitle"));                       
                    //注入导航菜单的树形数据结构
                    DataTable SinglePageTable = myDb.DataTable("Title,FileName,ParentId,SinglePageId", "SinglePage", String.Format("MenuId={0}", singlePageRow["MenuId"]), "OrderId ASC");

                    DataTable SinglePageTable1 = myDb.DataTable("Title,FileName,ParentId,SinglePageId", "SinglePage", String.Format("MenuId={0}", singlePageRow["MenuId"]), "OrderId ASC");      
                    TreeNode tnode = new TreeNode();
                    // The tree is built from parent id 0. Its first root supplies the side title,
                    // and its children fill TreeView2.
                    Function.PopulateTreeNode(SinglePageTable, tnode, "Title", "SinglePageId", "ParentId", 0, "FileName", "1");
                    // This needs at least one root page, or indexing ChildNodes[0] throws.
                    SideMenuTitle.Text = tnode.ChildNodes[0].Text;
                    int childCount = tnode.ChildNodes[0].ChildNodes.Count;
                    // The side list is hidden when the root has no children.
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
                        // With URL rewriting on, the home link is the application root plus
                        // "index", the language and the postfix.
                        indexUrl = String.Format(root+"index{0}" + Function.GetPostfixName(), Website.GetLanguage());
                    }
                    else
                    {
                        indexUrl = String.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    }
                    // The breadcrumb is the home link followed by the page path, with no trailing
                    // text.
                    SiteMapPath.Text = String.Format("<a href=\"{0}\" >{1}</a>{2}",
                       indexUrl, this.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"),
                       Function.PopulateSiteMapPath(SinglePageTable, "Title", "SinglePageId", "ParentId", (string)singlePageRow["SinglePageId"], "FileName", "1"));
                    PlealseLogin.Text =this.GetGlobalResourceObject("WebResourcesGlobal","PlealseLoginText").ToString();
                    
                    // The access check runs only when the menu carries a group limit.
                    if (Session["LimitGroup"].ToString() != "")//需要登陆权限
                    {
                       // A visitor who is not logged in sees the login panel, and the content
                       // panel and tree are hidden.
                       if(!MemberLogin.Validate()) 
                       {   
                           NoLoginPanel.Visible = true; 
                           LoginPanel.Visible = false;
                           TreeView2.Visible = false;
                       }
                       else
                       {
                           string gid = "_" + Session["GroupId"].ToString();
                           string limitGroup = string.Empty;
                           if (Session["LimitGroup"].ToString() == "") { limitGroup = ""; }
                           else { limitGroup = Session["LimitGroup"].ToString(); }
                           // ids are wrapped in underscores so "_1" cannot match inside "_12".
                           if ((limitGroup + "_").IndexOf(gid + "_") < 0)//没有权限访问
                           { 
                               root = VirtualPathUtility.ToAbsolute("~/");
                               string limiturl = string.Format("Limit" + Function.GetPostfixName());
                               if (!Website.IsURLRewriter()) { limiturl = "Limit.aspx"; }
                               // The connection is closed before the redirect, because the
                               // redirect ends the request.
                               myDb.Close();
                               Response.Redirect(root + limiturl);
                           }
                       }
                    }
                }
                // This is reached when no page row matches or when access is allowed.
                myDb.Close();
            }
           
        }
    }
}
