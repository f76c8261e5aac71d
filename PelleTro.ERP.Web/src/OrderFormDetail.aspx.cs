/*
 * Shows one order belonging to the logged-in member and lets the member act on it. Page_PreInit
 * picks a master page by UI culture, Page_Load checks access, and on first load it calls Bind,
 * which fills the breadcrumb, the order details, the state-dependent buttons and the goods grid.
 * Bind keeps the order key in the OrderId hidden field and the order number in OrderNum. The three
 * button handlers read those values back on postback, then change or delete the order and either
 * call Bind again or redirect to the order list. Each read, update and delete of the order row
 * includes the member id held in session.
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
namespace PelleTro.ERP.Web
{
	public class OrderFormDetail : BasePage
	{
		protected PelleTro.ERP.Web.Controls.MemberControlMenu MemberControlMenu1;
		protected Panel Panel1;
		protected Label noOrder;
		protected Panel Panel2;
		protected Literal SiteMapPath;
		protected Label Message;
		protected Literal OrderInfo;
		/// <summary>
		/// Carries the order key between requests: Bind writes it and each button handler reads it
		/// back.
		/// </summary>
		protected HiddenField OrderId;
		protected Literal OrderNumLiteral;
		protected Literal OrderNum;
		protected Literal StateLiteral;
		protected Literal State;
		protected Literal AddTimeLiteral;
		protected Literal AddTime;
		protected Literal TotalPricesLiteral;
		protected Literal TotalPrices;
		protected Literal DeliveryLiteral;
		protected Literal DeliveryName;
		protected Label DeliveryMoneyLabel;
		protected Label DeliveryMoney;
		protected Literal DeliveryContent;
		protected Literal PaymentLiteral;
		protected Literal PaymentName;
		protected Literal PaymentContent;
		protected Literal ControlLiteral;
		protected Button ControlButton1;
		protected Button ControlButton2;
		protected Button ControlButton0;
		protected Literal MerchandiseInfo;
		protected GridView GoodsList;
		protected Literal ConsigneeInfo;
		protected Literal ConsigneeNameLiteral;
		protected Literal ConsigneeName;
		protected Literal ConsigneeEmailLiteral;
		protected Literal ConsigneeEmail;
		protected Literal ConsigneeTelLiteral;
		protected Literal ConsigneeTel;
		protected Literal ConsigneePostLiteral;
		protected Literal ConsigneePost;
		protected Literal ConsigneeAddressLiteral;
		protected Literal ConsigneeAddress;
		protected Literal ConsigneeRemarkLiteral;
		protected Literal ConsigneeRemark;

		protected override void InitializeCulture()
		{
			// Setting the UI culture this early makes the resource lookups in Page_Load and Bind
			// resolve in the site's language.
			this.UICulture=Website.GetUICulture();
		}
		/// <summary>
		/// The master page can only be set in PreInit. Three candidates are tried in order; for a
		/// culture value C they are ~/Master/C/OrderFormDetail.master, then ~/Master/C/Page.master,
		/// then ~/Master/Default/Page.master, and the last is used without checking that it exists.
		/// </summary>
		private void Page_PreInit(object sender, EventArgs e)
		{
			string folderName=string.Format("~/Master/{0}",Website.GetUICulture());
			string thePageMasterFile=string.Format("{0}/OrderFormDetail.master",folderName);
			if(FSO.FileValid(Server.MapPath(thePageMasterFile)))
			{
				this.MasterPageFile=thePageMasterFile;
			}
			else
			{
				thePageMasterFile=string.Format("{0}/Page.master",folderName);
				if(FSO.FileValid(Server.MapPath(thePageMasterFile)))
				{
					this.MasterPageFile=thePageMasterFile;
				}
				else
				{
					this.MasterPageFile="~/Master/Default/Page.master";
				}
			}
		}
		//定义货币单位
		protected string _moneyUnit="￥";
		/// <summary>
		/// The checks run in order. Both Validate checks must pass, or the request goes to
		/// message.htm. After that, a member whose login is not valid is logged out and sent to the
		/// home page. Response.Redirect(string) ends the response, so nothing below it runs in that
		/// case.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			Validate validate=new Validate();
			if(validate.validateC() && validate.validateD())
			{
				if(!MemberLogin.Validate())
				{
					MemberLogin.Out();
					string url;
					if(Website.IsURLRewriter())
					{
						// In rewrite mode the address is built from the application root. For
						// example, with root "/", language 2 and postfix ".html" the url is
						// /index2.html.
						string vPath=VirtualPathUtility.ToAbsolute("~/");
						url=string.Format(vPath+"index{0}"+Function.GetPostfixName(),Website.GetLanguage());
					}
					else
					{
						url=string.Format("~/Index.aspx?Language={0}",Website.GetLanguage());
					}
					HttpContext.Current.Response.Redirect(url);
				}
				if(!IsPostBack)
				{
					// This block is skipped on postbacks, so _moneyUnit keeps its default sign,
					// and that sign is what Bind uses when it is called from the button handlers.
					// A config lookup that throws also leaves the default in place.
					try
					{
						//获取货币单位配置数据
						_moneyUnit=Website.GetMenuConfigHtmlValue("MoneyUnit");
					}
					catch
					{
						//不做任何处理
					}
					Bind();
				}
				MaintainScrollPositionOnPostBack=true;
				// Message is hidden on every load. The click handlers run after Page_Load and turn
				// it back on, so it appears only on the request that performed an action.
				this.Message.Visible=false;
				this.Page.Title=string.Format("{0} - {1}",this.GetLocalResourceObject("MemberOrderDetailPage.Title").ToString(),Website.GetHtmlValue("WebsiteTitle"));
			}
			else
			{
				Response.Redirect("message.htm");
			}
		}
		/// <summary>
		/// Bind loads order details only when the id query value is 0 to 30 digits or underscores;
		/// otherwise it sets just the breadcrumb and leaves both panels as they were. With a valid
		/// id and no matching row for this language and member, Panel1 is shown and Panel2 is
		/// hidden.
		/// </summary>
		protected void Bind()
		{
			string theURL;
			if(Website.IsURLRewriter())
			{
				string vPath=VirtualPathUtility.ToAbsolute("~/");
				theURL=string.Format(vPath+"{0}/index"+Function.GetPostfixName(),Website.GetLanguage());
				// The breadcrumb reads home > order list > this page. Argument {4} is the
				// language: it is a path segment in rewrite mode and a query value otherwise.
				SiteMapPath.Text=string.Format("<a href=\"{0}\" >{1}</a>&gt;<a href=\"../{4}/AssociatorOrder" + Function.GetPostfixName() + "\" >{2}</a>&gt;{3}"
				  ,theURL,this.GetGlobalResourceObject("WebResourcesGlobal","TopPageName").ToString(),this.GetLocalResourceObject("MemberOrderPage.Title").ToString(),this.GetLocalResourceObject("MemberOrderDetailPage.Title").ToString(),Website.GetLanguage());
			}
			else
			{
				theURL=string.Format("Index.aspx?Language={0}",Website.GetLanguage());
				SiteMapPath.Text=string.Format("<a href=\"{0}\" >{1}</a>&gt;<a href=\"AssociatorOrder.aspx?Language={4}\" >{2}</a>&gt;{3}"
				   ,theURL,this.GetGlobalResourceObject("WebResourcesGlobal","TopPageName").ToString(),this.GetLocalResourceObject("MemberOrderPage.Title").ToString(),this.GetLocalResourceObject("MemberOrderDetailPage.Title").ToString(),Website.GetLanguage());
			}
			
			string id=Request.QueryString["id"].Trim();
			bool idValid=Strings.RegexValid(id,@"^[0-9_]{0,30}$");
			if(idValid)
			{
				DbFactory myFactory=new DbFactory();
				IDb myIDb=myFactory.DriverDb();
				myIDb.Open();
				// Filtering on MemberId from session limits the lookup to the member's own orders.
				// A null row means no order matched.
				DataRow dr=myIDb.TopRow("*","orderList",string.Format("SiteLanguage={0} AND OrderId={1} AND MemberId={2}",Website.GetLanguage(),id,Session["MemberId"]),"OrderId DESC");
				if(dr==null)
				{
					this.Panel1.Visible=true;
					this.Panel2.Visible=false;
					myIDb.Close();
				}
				else
				{
					this.OrderId.Value=(string)dr["OrderId"];
					this.ConsigneeName.Text=(string)dr["ConsigneeName"];
					this.ConsigneeEmail.Text=(string)dr["ConsigneeEmail"];
					this.ConsigneeTel.Text=(string)dr["ConsigneeTel"];
					this.ConsigneeAddress.Text=(string)dr["ConsigneeAddress"];
					// Line breaks at the ends of the remark are dropped and inner CRLFs become <br
					// />, so "a\r\nb\r\n" shows as "a<br />b".
					this.ConsigneeRemark.Text=((string)dr["ConsigneeRemark"]).Trim(new char[]{'\n','\r'}).Replace("\r\n","<br />");
					this.ConsigneePost.Text=(string)dr["ConsigneePost"];
					this.OrderNum.Text=(string)dr["OrderNum"];
					// Both states are looked up as resource keys. For example, BargainorState "2"
					// and PurchaserState "1" show the text of BargainorState2 followed by the text
					// of PurchaserState1 in brackets.
					this.State.Text=this.GetGlobalResourceObject("WebResourcesGlobal","BargainorState"+(string)dr["BargainorState"]).ToString()+"["+this.GetGlobalResourceObject("WebResourcesGlobal","PurchaserState"+(string)dr["PurchaserState"]).ToString()+"]";
					this.AddTime.Text=Convert.ToDateTime((string)dr["AddTime"]).ToString("yy/MM/dd hh:mm:ss");
					
					// TotalPrices is shown as stored. DeliveryMoney is parsed and fixed to two
					// decimals, so "5" becomes "￥5.00" with the default unit.
					this.TotalPrices.Text=_moneyUnit+(string)dr["TotalPrices"];
					this.DeliveryName.Text=(string)dr["DeliveryName"];
					this.DeliveryMoney.Text=_moneyUnit + Convert.ToSingle((string)dr["DeliveryMoney"]).ToString("0.00");
					this.DeliveryContent.Text=(string)dr["DeliveryContent"];
					this.PaymentName.Text=(string)dr["PaymentName"];
					this.PaymentContent.Text=(string)dr["PaymentContent"];
					
					string PurchaserState=(string)dr["PurchaserState"];
					string BargainorState=(string)dr["BargainorState"];
					// PurchaserState decides which buttons appear. At 0, ControlButton1 (which
					// sets state 1) is enabled and ControlButton0 (delete) is shown. At 1, every
					// button is hidden except ControlButton2 (which sets state 2), and that one
					// appears only when BargainorState is 2. At 2, all buttons are hidden. Any
					// other value shows ControlButton1 and ControlButton0.
					if(PurchaserState=="0")
					{
						this.ControlButton1.Enabled=true;
						this.ControlButton2.Visible=false;
						this.ControlButton0.Visible=true;
					}
					else if(PurchaserState=="1")
					{
						this.ControlButton1.Visible=false;
						this.ControlButton2.Visible=false;
						this.ControlButton0.Visible=false;
						if(BargainorState=="2")
						{
							this.ControlButton2.Visible=true;
						}
					}
					else if(PurchaserState=="2")
					{
						this.ControlButton1.Visible=false;
						this.ControlButton2.Visible=false;
						this.ControlButton0.Visible=false;
					}
					else
					{
						this.ControlButton1.Visible=true;
						this.ControlButton2.Visible=false;
						this.ControlButton0.Visible=true;
					}
					// Goods are matched by the order number just written into OrderNum, not by
					// order id, and are listed with the newest GoodsId first.
					DataTable dt=myIDb.DataTable("*","goodsList",string.Format("SiteLanguage={0} AND OrderNum='{1}'",Website.GetLanguage(),this.OrderNum.Text),"GoodsId DESC");
                    GoodsList.DataSource=dt;
                    GoodsList.DataBind();
					myIDb.Close();
				}
			}

		}
		/// <summary>
		/// This handler moves the order to PurchaserState 1 for this member and then rebinds so the
		/// buttons follow the new state. Its pattern allows digits only, unlike the one in Bind, so
		/// an id containing an underscore does nothing here.
		/// </summary>
		protected void ControlButton1_Click(object sender, System.EventArgs e)
		{
			string id=OrderId.Value.Trim();
			bool idValid=Strings.RegexValid(id,@"^[0-9]{0,30}$");
			if(idValid)
			{
				DbFactory myFactory=new DbFactory();
				IDb myIDb=myFactory.DriverDb();
				myIDb.Open();
				// Each row gives a column, its new value and type details for IDb.Update.
				string[,] orderTable={
										  {"PurchaserState","1","int","32"},										
									};
				myIDb.Update("orderTable",orderTable,string.Format("OrderId ={0} AND MemberId={1}",id,Session["MemberId"]));
				myIDb.Close();
				this.Message.Visible=true;
				this.Message.Text=this.GetLocalResourceObject("Message.Text2").ToString();
				Bind();
			}								
		}
		/// <summary>
		/// This handler moves the order to PurchaserState 2, which Bind then shows with every
		/// button hidden. It is only offered while the order is at state 1 and BargainorState is 2.
		/// </summary>
		protected void ControlButton2_Click(object sender, System.EventArgs e)
		{
			string id=OrderId.Value.Trim();
			bool idValid=Strings.RegexValid(id,@"^[0-9]{0,30}$");
			if(idValid)
			{
				DbFactory myFactory=new DbFactory();
				IDb myIDb=myFactory.DriverDb();
				myIDb.Open();
				string[,] orderTable={
										  {"PurchaserState","2","int","32"},										
									};
				myIDb.Update("orderTable",orderTable,string.Format("OrderId ={0} AND MemberId={1}",id,Session["MemberId"]));
				myIDb.Close();
				this.Message.Visible=true;
				this.Message.Text=this.GetLocalResourceObject("Message.Text1").ToString();
				Bind();
			}				
		}
		protected void ControlButton0_Click(object sender, System.EventArgs e)
		{
			string id=OrderId.Value.Trim();
			string orderNum=OrderNum.Text.Trim();
			// Both values are checked as one string, so both must be digits only and together at
			// most 30 characters. For example, id "12" with order number "345" checks "12345" and
			// passes; any letter in either value stops the delete.
			bool idValid=Strings.RegexValid(id + orderNum,@"^[0-9]{0,30}$");
			if(idValid)
			{
				DbFactory myFactory=new DbFactory();
				IDb myIDb=myFactory.DriverDb();
				myIDb.Open();
				// The order row is deleted first, limited to this member. Its goods are then
				// removed by order number.
				myIDb.Delete("orderTable",string.Format("OrderId ={0} AND MemberId={1}",id,Session["MemberId"]));
				//关联删除
				myIDb.Delete("goods",string.Format("OrderNum='{0}'",orderNum));
				myIDb.Close();
				this.Message.Visible=true;
				this.Message.Text=this.GetLocalResourceObject("Message.Text0").ToString();
				// The redirect ends this response and returns the member to the order list, in
				// rewrite or query form to match the site's mode.
				Response.Redirect(Website.IsURLRewriter()?string.Format("~/{0}/AssociatorOrder"+Function.GetPostfixName(),Website.GetLanguage()):"~/AssociatorOrder.aspx?Language="+Website.GetLanguage());
			}

		}
	}
}
