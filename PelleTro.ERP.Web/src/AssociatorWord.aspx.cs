/*
 * Lists the signed-in member's messages in a repeater that is paged by an AspNetPager. Page_Load
 * runs the Validate checks and the member sign-in check. It then sets up the pager's error texts,
 * button text and page size, and calls Bind on postbacks. Bind also runs when the pager raises
 * PageChanged, after PageChanging has stored the new index. Bind counts the member's rows and
 * fetches one page of them. ItemDataBound hides the field rows a message does not use, and hides
 * the answer row when there is no answer.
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
	public partial class AssociatorWord : BasePage
	{
        protected override void InitializeCulture()
        {
            //根据系统语言，设置UICulture
            this.UICulture = Website.GetUICulture();
        }

        /// <summary>
        /// The master page is chosen in the same order as on the other pages, starting with
        /// AssociatorWord.master in the culture folder.
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            string masterFolder = string.Format("~/Master/{0}", Website.GetUICulture());
            string MasterPageFilePath = string.Format("{0}/AssociatorWord.master", masterFolder);
            if (FSO.FileValid(Server.MapPath(MasterPageFilePath)))
            {
                MasterPageFile = MasterPageFilePath;
            }
            else
            {
                MasterPageFilePath = string.Format("{0}/Page.master", masterFolder);
                if (FSO.FileValid(Server.MapPath(MasterPageFilePath)))
                {
                    MasterPageFile = MasterPageFilePath;
                }
                else
                {
                    MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Validate validate = new Validate();
            if (validate.validateC() && validate.validateD())
            {
                // A visitor who is not signed in is signed out and redirected to the home page.
                // The redirect ends the request before the pager is set up.
                if (!MemberLogin.Validate())
                {
                    MemberLogin.Out();
                    string url;
                    if (Website.IsURLRewriter())
                    {
                        string applicationPath = System.Web.VirtualPathUtility.ToAbsolute("~/");
                        url = string.Format(applicationPath + "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
                    }
                    else
                    {
                        url = string.Format("~/Index.aspx?Language={0}", Website.GetLanguage());
                    }
                    HttpContext.Current.Response.Redirect(url);
                }
                this.MaintainScrollPositionOnPostBack = true;
                // This preset is overwritten in Bind by the real count from memberMessageList.
                this.MessageListPager.RecordCount = 583640;
                //分页异常提示
                this.MessageListPager.PageIndexOutOfRangeErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "PageIndexOutOfRangeErrorMessage").ToString();
                this.MessageListPager.InvalidPageIndexErrorMessage = GetGlobalResourceObject("WebResourcesGlobal", "InvalidPageIndexErrorMessage").ToString();
                this.MessageListPager.SubmitButtonText = GetGlobalResourceObject("WebResourcesGlobal", "PagerSubmitButtonText").ToString();

                //分页每页显示记录数
                try
                {
                    // If MessageRowNum cannot be read or converted, the exception is swallowed and
                    // the pager keeps the page size it already had.
                    this.MessageListPager.PageSize = Convert.ToInt32(Website.GetMenuConfigHtmlValue("MessageRowNum"));
                }
                catch
                {
                }
                //只要页面回发就绑定数据
                if (IsPostBack)
                {
                    // Page_Load runs before postback events. On a page change, this call binds
                    // with the old CurrentPageIndex, and PageChanged then binds again with the new
                    // one.
                    Bind();
                }
                //动态设置当前页的标题
                this.Page.Title = string.Format("{0} - {1}", GetLocalResourceObject("MemberMessagePage.Title").ToString(), Website.GetHtmlValue("WebsiteTitle"));
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }
		#region Bind
		protected void Bind()
		{
            string url;
            if (Website.IsURLRewriter())
            {
                string applicationPath = System.Web.VirtualPathUtility.ToAbsolute("~/");
                url = string.Format(applicationPath + "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
            }
            else
            {
                url = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
            }
            this.SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", url, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName").ToString(), " " + GetLocalResourceObject("MemberMessagePage.Title").ToString());

			DbFactory dBFactory=new DbFactory();
			IDb dB=dBFactory.DriverDb();
			dB.Open();
			// The same filter feeds both the count and the page query, so the pager's page total
			// matches the rows that can be fetched.
			string sqlWhere=string.Format("MemberId={0} ",(string)Session["MemberId"]);
			this.MessageListPager.RecordCount=dB.Scalar("count(MessageId)","memberMessageList",sqlWhere);
			// The arguments are the columns, the table, the filter, the order, the page index and
			// page size as strings, and the key column MessageId.
			DataTable dataTable=dB.DataTablePageSplit("*","memberMessageList",sqlWhere,"MessageId DESC",MessageListPager.CurrentPageIndex.ToString(),MessageListPager.PageSize.ToString(),"MessageId");
			// When the current page has no rows, the pager is hidden.
			if(dataTable.Rows.Count==0)
			{
				this.MessageListPager.Visible=false;
			}
			MessageListRepeater.DataSource=dataTable;
			MessageListRepeater.DataBind();
			dB.Close();
		}
		#endregion

		#region MessageListPageChanging
		protected void MessageListPager_PageChanged(object src, EventArgs e)
		{
			Bind();
		}

		protected void MessageListPager_PageChanging(Object src, Wuqi.Webdiyer.PageChangingEventArgs e)
		{
			// This handler only records the new index. The rebinding happens in PageChanged, which
			// the pager raises after it.
			MessageListPager.CurrentPageIndex = e.NewPageIndex;
		}
		#endregion


		#region MessageListRepeater
		/// <summary>
		/// Empty handler. All per-item work is done in ItemDataBound.
		/// </summary>
		protected void MessageListRepeater_ItemCreated(Object sender, RepeaterItemEventArgs e)
		{
		}

		protected void MessageListRepeater_ItemDataBound(Object sender, RepeaterItemEventArgs e)
		{
			// FieldNumHiddenField gives how many of the 15 field rows, rows 1 to 15 of
			// MessageTable, this message uses.
			Table messageTable=(Table)e.Item.FindControl("MessageTable");
			int FieldNum=Convert.ToInt32(((HiddenField)messageTable.FindControl("FieldNumHiddenField")).Value);
			string Answer=((Literal)messageTable.FindControl("Answer")).Text;
			// Row 17 of the table is hidden when the Answer literal is empty.
			if(Answer==null||Answer=="")
			{
				messageTable.Rows[17].Visible=false;
			}

			// Rows FieldNum+1 through 15 are hidden. For example, FieldNum 3 hides rows 4 to 15
			// and leaves rows 1 to 3 visible. A FieldNum of 15 or more hides no field row.
			for(int i=FieldNum;i<15;i++)
			{
				messageTable.Rows[i+1].Visible=false;
			}
		}
		#endregion
	}
}
