/*
 * Shows a paged, localized list of messages for the menu entry named by the FileName query value,
 * with links to add a message and to return to the list. Page_Load stores the menu's access group
 * in session, configures the pager, and calls Bind on postbacks; the pager's PageChanging and
 * PageChanged handlers also lead to Bind. Bind loads the messageConfig row into myConfigDataRow
 * and filters messages by its secrecy setting. It then fills the repeater with the current page
 * and checks the logged-in member's group against the session group list. The repeater handlers
 * read myConfigDataRow to hide unused field rows and empty reply rows.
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

namespace PelleTro.ERP.Web
{
    /// <summary>
    /// MessageList 的摘要说明
    /// </summary>
    public partial class MessageList : BasePage
    {
        /// <summary>
        /// Set by Bind before the repeater is bound; MessageListRepeater_ItemCreated reads its
        /// FieldNum column for each item.
        /// </summary>
        protected DataRow myConfigDataRow;
         
        /// <summary>
        /// 多语言处理
        /// </summary>
        protected override void InitializeCulture()
        {
            this.UICulture = Website.GetUICulture();
        }
        /// <summary>
        /// 页面预加载事件，设置页面文件
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            string myLanguage = Website.GetLanguage();
            // Master page is chosen as on the other list pages: MessageList.master in the culture
            // folder, then that folder's Page.master, then ~/Master/Default/Page.master.
            string myDir = "~/Master/" + Website.GetUICulture();
            //优先使用以MessageList为模板的页面文件
            string myFilePath = myDir + "/MessageList.master";
            if (FSO.FileValid(Server.MapPath(myFilePath)))
            {
                MasterPageFile = myFilePath;
            }
            else
            {
                //使用以Page为模板的页面文件
                myFilePath = myDir + "/Page.master";
                if (FSO.FileValid(Server.MapPath(myFilePath)))
                {
                    MasterPageFile = myFilePath;
                }
                else
                {
                    //使用默认模式显示
                    MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }
        /// <summary>
        /// Page_Load
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Validate myValidate = new Validate();
            // Both Validate checks must pass; otherwise the visitor goes to message.htm.
            if (myValidate.validateC() && myValidate.validateD())
            {
                this.MaintainScrollPositionOnPostBack = true;//记住页面滚动条在回传刷新后的位置。

                DbFactory myDbFactory = new DbFactory();
                IDb myDb = myDbFactory.DriverDb();
                myDb.Open();
                // The menu row's LimitGruop value, found with quotes in FileName doubled, is kept
                // in session as LimitGroup; an unknown FileName stores an empty string, which Bind
                // treats as no access limit.
                DataRow LimitGruopRow = myDb.TopRow("LimitGruop", "menu", string.Format("FileName='{0}'", Request.QueryString["FileName"].Replace("'", "''")), "");
                myDb.Close();
                if (LimitGruopRow != null)
                {
                    HttpContext.Current.Session["LimitGroup"] = LimitGruopRow["LimitGruop"].ToString();
                }
                else
                {
                    HttpContext.Current.Session["LimitGroup"] = "";
                }

                // With rewriting on, the pager builds page links from this pattern, where {0} is
                // the page number and the %...% tokens come from query values; Language 1 and
                // FileName guestbook with an .html postfix give ./L4-1-3/guestbook.html for page
                // 3.
                this.MessageListPager.EnableUrlRewriting = Website.IsURLRewriter();
                this.MessageListPager.UrlRewritePattern = "./L4-%Language%-{0}/%FileName%" + Function.GetPostfixName();
                //设置页码显示的总记录数，此值由后台SQL统计出来
                this.MessageListPager.RecordCount = 583640;
                //在这里实现本地化（显示翻译后的文字）
                this.MessageListPager.PageIndexOutOfRangeErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
                this.MessageListPager.InvalidPageIndexErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
                this.MessageListPager.SubmitButtonText = GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();

                //读取网站设置
                //设置页码显示的页面大小
                try
                {
                    // If MessageRowNum is missing or not a number, the exception is swallowed and
                    // the pager keeps the PageSize it already had.
                    this.MessageListPager.PageSize = Convert.ToInt32(Website.GetMenuConfigHtmlValue("MessageRowNum"));
                }
                catch { }


                // Page_Load binds only on postbacks; on a first request the list is filled only if
                // the pager raises PageChanged.
                if (IsPostBack)
                    Bind();
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }
        /// <summary>
        /// 绑定列表
        /// </summary>
        protected void Bind()
        {

            string fileName = Request.QueryString["FileName"].Trim();
            // FileName may hold only lower-case letters, digits and underscores, up to 30
            // characters, and may also be empty. This lets it go straight into the links and the
            // messageConfig query below; any other value skips the whole binding.
            bool isValidFileName = Strings.RegexValid(fileName, "^[a-z0-9_]{0,30}$");
            if (isValidFileName)
            {
                //设置链接
                if (Website.IsURLRewriter())
                {
                    // Rewritten links for fileName guestbook, language 1 and an .html postfix
                    // become guestbook5-1.html for adding and /guestbook-L4-1.html for the list.
                    AddMessageLink.NavigateUrl = fileName + "5-" + Website.GetLanguage() + Function.GetPostfixName();
                    MessageListLink.NavigateUrl = "/" + fileName + "-L4-" + Website.GetLanguage() + Function.GetPostfixName();

                }
                else
                {
                    AddMessageLink.NavigateUrl = "~/Message.aspx?FileName=" + fileName + "&Language=" + Website.GetLanguage();
                    MessageListLink.NavigateUrl = "~/MessageList.aspx?FileName=" + fileName + "&Language=" + Website.GetLanguage();

                }



                DbFactory myDbFactory = new DbFactory();
                IDb myDb = myDbFactory.DriverDb();
                myDb.Open();

                // The config row is matched on both FileName and the current site language, so
                // each language has its own list settings.
                myConfigDataRow = myDb.TopRow("*", "messageConfig", string.Format("FileName='{0}' AND SiteLanguage={1} ",fileName,Website.GetLanguage()), "");
                if (myConfigDataRow != null)
                {
                    //设置标题
                    string classNameString = (string)myConfigDataRow["MenuName"];
                    this.Page.Title = string.Format("{0} - {1}", classNameString, Website.GetHtmlValue("WebsiteTitle"));
                    SideMenuTitle.Text = classNameString;
                    //设置主体标题
                    PageMainContentTitle.Text = classNameString;

                    //处理相关逻辑

                    string strsql;
                    string secrecyString = (string)myConfigDataRow["Secrecy"];
                    string menuIdString = (string)myConfigDataRow["MenuId"];
                    // Secrecy 2 hides the list and filters on MenuId 0. Secrecy 1 shows only rows
                    // with IsAuditing=1, and any other value shows every message of the menu.
                    if (secrecyString == "2")
                    {
                        MessageListLi.Visible = false;
                       
                        MessageListRepeater.Visible = false;

                        strsql = string.Format("MenuId= 0 ");
                    }
                    else if (secrecyString == "1")
                    {
                        strsql = string.Format("MenuId={0} AND IsAuditing=1 ", menuIdString);
                    }
                    else
                    {
                        strsql = string.Format("MenuId={0} ", menuIdString);
                    }


                    // The count uses the same filter as the page query and replaces the fixed
                    // value set in Page_Load, so the pager's page count follows the matching rows.
                    MessageListPager.RecordCount = myDb.Scalar("count(MessageId)", "message", strsql);

                    //设置查询结果的数据源，为查询添加条件
                    DataTable myDataTable = myDb.DataTablePageSplit("*", "message", strsql, "MessageId DESC", MessageListPager.CurrentPageIndex.ToString(), MessageListPager.PageSize.ToString(), "MessageId");
                    // With no rows the pager is hidden, but the repeater is still bound, which
                    // clears any earlier items.
                    if (myDataTable.Rows.Count == 0)
                    {
                        this.MessageListPager.Visible = false;
                    }
                    this.MessageListRepeater.DataSource = myDataTable;
                    this.MessageListRepeater.DataBind();

                    //设置页面导航
                    string url;
                    if (Website.IsURLRewriter())
                    {
                        string rootURL = VirtualPathUtility.ToAbsolute("~/");
                        url = string.Format(rootURL + "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
                    }
                    else
                    {
                        url = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    }

                    SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", url, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), " " + classNameString + " ");


                    //权限判断
                    PlealseLogin.Text = GetGlobalResourceObject("WebResourcesGlobal", "PlealseLoginText").ToString();


                    // An empty LimitGroup means the menu has no access limit, so the login and
                    // group checks are skipped.
                    if (HttpContext.Current.Session["LimitGroup"]
                            .ToString() != "")//如果栏目内容需要权限查看，则需要判断用户权限
                    {
                        if (MemberLogin.Validate() == false)//未登录则提示
                        {
                            NoLoginPanel.Visible = true;
                            LoginPanel.Visible = false;
                        }
                        else //如果已登录，则判断用户级别是否符合权限
                        {
                            // Group ids are matched as underscore-delimited tokens. With GroupId 5
                            // and LimitGroup _2_5, searching _2_5_ for _5_ succeeds. With
                            // LimitGroup _15, searching _15_ for _5_ fails, so group 5 is not
                            // taken as part of 15.
                            string groupID = "_" + HttpContext.Current.Session["GroupId"].ToString();
                            string groupIDs = string.Empty;
                            if (HttpContext.Current.Session["LimitGroup"].ToString() == "")
                            {
                                groupIDs = "";
                            }
                            else
                            {
                                groupIDs = HttpContext.Current.Session["LimitGroup"].ToString();
                            }
                            if ((groupIDs + "_").IndexOf(groupID + "_") < 0)
                            {
                                string rootURL = VirtualPathUtility.ToAbsolute("~/");
                                string limitUrl = string.Format("Limit" + Function.GetPostfixName() + "");
                                if (!Website.IsURLRewriter())
                                {
                                    limitUrl = "Limit.aspx";
                                }
                                // The connection is closed first because Response.Redirect ends
                                // the request, so the Close after this block would not run.
                                myDb.Close();
                                Response.Redirect(rootURL + limitUrl);
                            }
                        }
                    }
                }
                else
                {
                    //message表里没有菜单记录，页码设置不显示
                    this.MessageListPager.Visible = false;
                }
                myDb.Close();
            }
        }
        /// <summary>
        /// AspNetPager1_PageChanged
        /// </summary>
        protected void MessageListPager_PageChanged(Object src, EventArgs e)
        {
            this.Bind();
        }
        protected void MessageListPager_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // Stores the requested index so that Bind, run from PageChanged, pages with the new
            // number.
            this.MessageListPager.CurrentPageIndex = e.NewPageIndex;

        }

        protected void MessageListRepeater_ItemCreated(object sender, RepeaterItemEventArgs e)
        {
            //Repeater Item 默认15行，根据FieldNum超出15行，在这里隐藏动态生成的表格
            int fieldNum = System.Convert.ToInt32((string)myConfigDataRow["FieldNum"]);
            Table messageTable = (Table)e.Item.FindControl("MessageTable");
            // Rows after the first are field rows; those past FieldNum are hidden, so FieldNum 3
            // hides Rows[4] to Rows[15], and a FieldNum of 15 or more hides nothing.
            for (int i = fieldNum; i < 15; i++)
            {
                messageTable.Rows[i + 1].Visible = false;
            }

        }
        protected void MessageListRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            Table myTable = (Table)e.Item.FindControl("MessageTable");
            //自动隐藏回复栏目
            string answer = ((Literal)myTable.FindControl("Answer")).Text;
            // Row 17 is hidden when the item's Answer literal is empty, so messages without a
            // reply show no reply row.
            if (answer == null | answer == "")
            {
                myTable.Rows[17].Visible = false;
            }

        }
    }
}
