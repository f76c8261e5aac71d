/*
 * Shows one article chosen by the FileName and Id query strings, along with a side tree of its
 * classes, a breadcrumb, a restriction by member group and previous/next buttons. Page_PreInit
 * picks the master page. Page_Load runs Bind on every request once both Validate checks pass. Bind
 * checks the inputs by regex and stores the class's LimitGruop in Session. It then loads the
 * article, builds the tree and breadcrumb, and applies the group restriction. Finally it hides
 * Previous or Next when GetPreviousId or GetNextId returns 0. These two follow the article table's
 * PreviousPage links, and the click handlers redirect along the same links.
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
using System.Resources;

namespace PelleTro.ERP.Web
{
	public partial class NewsDetail : BasePage
	{
        protected override void InitializeCulture()
        {
            //根据系统语言，设置UICulture
            this.UICulture = Website.GetUICulture();
        }

        private void Page_PreInit(object sender, EventArgs e)
        {
            // Trimming the query values here means a request without FileName or Id throws a
            // NullReferenceException before the page loads.
            string filename = Request.QueryString["FileName"].Trim();
            string language = Website.GetLanguage();
            string id = Request.QueryString["Id"].Trim();
            #region 计算母版页
            string masterFile =  string.Format("~/Master/{0}",Website.GetUICulture());
            string MasterPageFilePath = string.Format("{0}/NewsDetail.master", masterFile);
            if (FSO.FileValid(Server.MapPath(MasterPageFilePath)))
            {
                MasterPageFile = MasterPageFilePath;
            }
            else
            {
                MasterPageFilePath = string.Format("{0}/page.master", masterFile);
                if (FSO.FileValid(Server.MapPath(MasterPageFilePath)))
                {
                    MasterPageFile = MasterPageFilePath;
                }
                else
                {
                    MasterPageFile = "~/Master/Default/Page.master";
                }
            }
            #endregion
        }

		protected void Page_Load(object sender, EventArgs e)
		{
            Validate validate = new Validate();
            if (validate.validateC() && validate.validateD())
            {
                this.MaintainScrollPositionOnPostBack = true;
                // Bind runs on postbacks too, so the Previous and Next click handlers run after a
                // full bind.
                Bind();
            }
            else
            {
                Response.Redirect("message.htm");
            }
		}

        protected void Bind()
		{
			string filename=Request.QueryString["FileName"].Trim();
			string id=Request.QueryString["Id"].Trim();
			// FileName may hold up to 30 lowercase letters, digits or underscores, and Id up to 10
			// digits. Both patterns also accept an empty string. When the check fails, the
			// database section is skipped, but the previous/next lookup below still runs.
			bool validate= Strings.RegexValid(filename,"^[a-z0-9_]{0,30}$") && Strings.RegexValid(id,"^[0-9]{0,10}$");
			if(validate==true)
			{
				DbFactory dBFactory=new DbFactory();
				IDb dB=dBFactory.DriverDb();
				dB.Open();

				//限制权限用到的变量
				DataRow articleClassRow=dB.TopRow("LimitGruop","articleClass",string.Format("FileName='{0}'",filename),"");
				// Session["LimitGroup"] is reset on each bind, so a restriction from an earlier
				// article does not carry over. A class that is not found means no restriction.
				if(articleClassRow!=null)
				{
					HttpContext.Current.Session["LimitGroup"]=articleClassRow["LimitGruop"].ToString();
				}
				else
				{
					HttpContext.Current.Session["LimitGroup"]="";
				}

				//根据文件名和Id标识取出该条记录并显示该条记录
				DataRow articleRow=dB.TopRow("MenuId,ClassName,ArticleClassId,Title,ArticleContent,Author,AddTime","articleList",string.Format("FileName='{0}' AND ArticleId={1}  AND SiteLanguage={2}",filename,id,Website.GetLanguage()),"");

				if(articleRow!=null)
				{
					// The date format for AddTime comes from the ArticleDateTimeFormat menu
					// setting.
					string ArticleDateTimeFormat=Website.GetMenuConfigHtmlValue("ArticleDateTimeFormat");
                    this.Page.Title = string.Format("{2} - {0} - {1}", (string)articleRow["ClassName"], Website.GetHtmlValue("WebsiteTitle"), (string)articleRow["Title"]);
                    this.ArticleTitle.Text = "<h1>" + (string)articleRow["Title"] + "</h1>";
                    this.Author.Text = GetGlobalResourceObject("WebResourcesGlobal", "ArticleAuthorText").ToString() + (string)articleRow["Author"];
					this.AddTime.Text = GetGlobalResourceObject("WebResourcesGlobal", "ArticleAddTimeText").ToString() + Convert.ToDateTime((string)articleRow["AddTime"]).ToString(ArticleDateTimeFormat);
					this.ArticleContent.Text=(string)articleRow["ArticleContent"];

					// The article's MenuId selects the class rows, ordered by OrderId, that feed
					// both the side tree and the breadcrumb.
					DataTable menuDataTable=dB.DataTable("ClassName,FileName,ParentId,ArticleClassId","articleClass",string.Format("MenuId={0}",(string)articleRow["MenuId"]),"OrderId ASC");
					DataTable menuDataTable1=dB.DataTable("ClassName,FileName,ParentId,ArticleClassId","articleClass"				   ,string.Format("MenuId={0}",(string) articleRow["MenuId"]),"OrderId ASC");


					#region 填充二级分类菜单
					TreeNode startingNode=new TreeNode();
					// The tree is built under a dummy root, starting from ParentId 0. The first
					// top-level class gives the side title, and its children become the roots of
					// TreeView2.
					Function.PopulateTreeNode(menuDataTable,startingNode,"ClassName","ArticleClassId","ParentId",0,"FileName","2");

					SideMenuTitle.Text=startingNode.ChildNodes[0].Text;

					int childCount=startingNode.ChildNodes[0].ChildNodes.Count;
					if(childCount<1) //文章后台有可能把文章栏目设置成一级栏目，即文章栏目数为0时,栏目导航菜单不用显示
					{
						ClassList.Visible = false;
					}
					for(int j=0;j<childCount;j++)
					{
						TreeView2.Nodes.Add(startingNode.ChildNodes[0].ChildNodes[j]);
					}

					//SiteMapPath处理
					string url;
					if(Website.IsURLRewriter())
					{
						string applicationPath = System.Web.VirtualPathUtility.ToAbsolute("~/");
						url=string.Format(applicationPath + "index{0}"+ Function.GetPostfixName(),Website.GetLanguage());
					}
					else
					{
						url=string.Format("Index.aspx?Language={0}",Website.GetLanguage());
					}
					// The breadcrumb is the home link, then the class path from
					// PopulateSiteMapPath for the article's class, then "&gt;" and the content
					// label.
					SiteMapPath.Text=string.Format("<a href=\"{0}\" >{1}</a>{2}&gt;{3}",url,GetGlobalResourceObject("WebResourcesGlobal","TopPageName"),Function.PopulateSiteMapPath(menuDataTable,"ClassName","ArticleClassId","ParentId",(string)articleRow["ArticleClassId"],"FileName","2")," " + GetGlobalResourceObject("WebResourcesGlobal","SiteMapPathContentText").ToString() + " ");
					#endregion

					//设置限制权限所要用到的文本信息
					PlealseLogin.Text=GetGlobalResourceObject("WebResourcesGlobal","PlealseLoginText").ToString();
					//用户限制权限
					if(HttpContext.Current.Session["LimitGroup"].ToString()!="")
					{
						// Restricted content with no signed-in member shows the login panel, and
						// hides both the article panel and the tree.
						if(MemberLogin.Validate()==false)
						{
							NoLoginPanel.Visible=true;
							LoginPanel.Visible=false;  
							this.TreeView2.Visible=false;
						}
						else
						{
							// Membership is found by a text search for "_" plus the session
							// GroupId plus "_" inside the stored restriction list closed by "_".
							string userGroup="_"+HttpContext.Current.Session["GroupId"].ToString();
							string limitUserGroup=string.Empty ;
							if(HttpContext.Current.Session["LimitGroup"].ToString()=="")
							{limitUserGroup="";}
							else{limitUserGroup=HttpContext.Current.Session["LimitGroup"].ToString();}
							// Membership is tested by text search. With LimitGroup "_2_5", GroupId
							// "5" looks for "_5_" in "_2_5_" and passes, while GroupId "25" looks
							// for "_25_" and fails. The closing underscore stops "_2" from
							// matching "_25".
							if((limitUserGroup+"_").IndexOf(userGroup+"_")<0)
							{
								string applicationPath = System.Web.VirtualPathUtility.ToAbsolute("~/");
								string limitPage=string.Format("Limit" + Function.GetPostfixName());
								if(!Website.IsURLRewriter())
								{
									limitPage="Limit.aspx";
								}
								// Response.Redirect ends the request, so the close on the last
								// line of this block would never be reached. The connection is
								// closed here first.
								dB.Close();
								Response.Redirect(applicationPath+limitPage);
							}
						}
					}
				}
				else
				{
					// When no article matches, only the content literal is hidden. The title and
					// the other labels keep their markup values.
					ArticleContent.Visible=false;
				}
				dB.Close();
			}
			// Convert.ToInt32 runs outside the regex check, so an Id that is not numeric throws a
			// FormatException here.
			int PreviousId=GetPreviousId(Convert.ToInt32(Request.QueryString["Id"]));
			if(PreviousId==0)
			{Previous.Visible=false;}  //如果PreviousId等于0,则无法向前，设置相应的控件为不可见状态.

			int NextId=GetNextId(Convert.ToInt32(Request.QueryString["Id"]));
			if(NextId==0)
			{Next.Visible=false;}//如果NextID等于0,则无法向后，设置相应的控件为不可见状态.
		}

		protected void Previous_Click(object sender,EventArgs e)
		{
			int NowId=Convert.ToInt32(Request.QueryString["Id"]);
			int PreviousId=GetPreviousId(NowId);
			string FileName=Request.QueryString["FileName"].Trim();
			// FileName is checked again because it goes into the redirect URL. For example, with
			// FileName "news" and PreviousId 12, the rewritten form is "~/news-D1-12-" followed by
			// the language and the suffix.
			if(PreviousId!=0 && Strings.RegexValid(FileName,"^[a-z0-9_]{0,30}$"))
			{
				#region Previous
				string redirectUrl = string.Empty;
				if(Website.IsURLRewriter())
				{
					redirectUrl=string.Format("~/{1}-D1-{0}-{2}"+Function.GetPostfixName(),PreviousId,FileName,Website.GetLanguage());
				}
				else
				{
					redirectUrl=string.Format("NewsDetail.aspx?Id={0}&FileName={1}&Language={2}",PreviousId,FileName,Website.GetLanguage());
				}
				Response.Redirect(redirectUrl);
				#endregion
			}
		}

		protected void Next_Click(object sender,EventArgs e)
		{
			int NowId=Convert.ToInt32(Request.QueryString["Id"]);
			int NextId=GetNextId(NowId);
			string FileName=Request.QueryString["FileName"].Trim();
			// Same as Previous_Click, but it uses the article whose PreviousPage points to the
			// current one.
			if(NextId!=0 && Strings.RegexValid(FileName,"^[a-z0-9_]{0,30}$"))
			{
				#region Next
				string redirectUrl = string.Empty ;
				if(Website.IsURLRewriter())
				{
					redirectUrl=string.Format("~/{1}-D1-{0}-{2}"+Function.GetPostfixName(),NextId,FileName	   ,Website.GetLanguage());
				}
				else
				{
					redirectUrl=string.Format("NewsDetail.aspx?Id={0}&FileName={1}&Language={2}",NextId,FileName ,Website.GetLanguage());
				}
				Response.Redirect(redirectUrl);
				#endregion
			}
		}

		//得到上一篇文章的PreviousPage
		protected int GetPreviousId (int nowid)
		{
			DbFactory dBFactory=new DbFactory();
			IDb dB=dBFactory.DriverDb();
			dB.Open();
			// Each article row stores the Id of its predecessor in PreviousPage. Both a missing
			// row and a stored 0 return 0, which Bind treats as having no previous article.
			DataRow preRow=dB.TopRow("ArticleId,PreviousPage","article","ArticleId="+nowid,"");
			dB.Close();
			if(preRow==null)
			{return 0;}
			return Convert.ToInt32(preRow["PreviousPage"]);
		}

		//得到下一篇文章的ArticleId
		protected int GetNextId (int nowid)
		{
			DbFactory dBFactory=new DbFactory();
			IDb dB=dBFactory.DriverDb();
			dB.Open();
			// The next article is found in reverse, as the row whose PreviousPage equals the
			// current Id. For example, if row 11 has PreviousPage 10, then GetNextId(10) is 11 and
			// GetPreviousId(11) is 10.
			DataRow nextRow=dB.TopRow("ArticleId,PreviousPage","article","PreviousPage="+nowid,"");
			dB.Close();
			if(nextRow==null)
			{return 0;}
			else
			{
				return Convert.ToInt32(nextRow["ArticleId"]);
			}
		}
	}
}
