/*
 * Adds a delivery method for the section held in session. Bind shows the section name. Add_Click
 * checks that both the interface and payer lists have a real choice, then inserts a delivery row
 * built from the form, the session MenuId and the site language. The remaining buttons move to
 * other pages with Server.Transfer.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;
namespace PelleTro.ERP.Web.admin
{
    /// <summary>
    /// DeliveryAdd 的摘要说明。
    /// </summary>
    public class DeliveryAdd : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Msg;
        protected System.Web.UI.WebControls.Label MenuName;
        protected System.Web.UI.WebControls.Button DeliveryAddBt;
        protected System.Web.UI.WebControls.Button DeliveryListBt;
        protected System.Web.UI.WebControls.Button PaymentAddBt;
        protected System.Web.UI.WebControls.Button PaymentListBt;
        protected System.Web.UI.WebControls.TextBox DeliveryName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.DropDownList ddlInterface;
        protected System.Web.UI.WebControls.TextBox DeliveryMoney;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.DropDownList ddlManner;
        protected System.Web.UI.WebControls.RadioButtonList IsShow;
        protected FredCK.FCKeditorV2.FCKeditor DeliveryContent;
        protected System.Web.UI.WebControls.Button Add;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.Page.Title = "网奇CWMS后台管理";
            Msg.Visible = false;
            if(!IsPostBack)
            {
                Bind();

            }
        }

		//绑定栏目名称
		protected void Bind()
		{
			// Only MenuName is displayed; a missing session entry casts to null and leaves the
			// label empty.
			string MenuId=(string)Session["MenuId"];
			string FileName=(string)Session["FileName"];
			string MenuNameString=(string)Session["MenuName"];
			MenuName.Text=MenuNameString;
		
		}

        protected void Add_Click(object sender, System.EventArgs e)
        {
            // Nothing is written or cleared unless every validator on the page passed.
            if(IsValid)
            {
                //选择运送方和付款方接口为不可选
                if(ddlInterface.SelectedIndex==0||ddlManner.SelectedIndex==0)
                {
                    // Index 0 in either list counts as no choice, so the insert is refused until
                    // both lists have a later item selected.
                    Msg.Text = "请选择运送接口或付款方";
                    Msg.Visible=true;
                }
                else
                {
                    string IsShowString=IsShow.SelectedValue;
                    //新增delivery表
                    PelleTro.ERP.Data.DbFactory dbFactory=new PelleTro.ERP.Data.DbFactory();
                    PelleTro.ERP.Data.IDb db=dbFactory.DriverDb();
					db.Open();
                    // MenuId is read from session at save time, so the row is tied to whichever
                    // section the session holds now; each row gives a column, its value, a type
                    // name and a size.
                    string[,] cell={
								   {"DeliveryName",DeliveryName.Text,"NVarChar","32"},
								   {"DeliveryMoney",DeliveryMoney.Text,"Money","0"},
								   {"DeliveryContent",DeliveryContent.Value,"NText","0"},
								   {"MenuId",(string)Session["MenuId"],"int","0"},
								   {"SiteLanguage",PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage(),"int","0"},
								   {"DeliveryIsShow",IsShowString,"int","0"},
								   {"DInterface",ddlInterface.SelectedValue,"NVarChar","32"},
								   {"Manner",ddlManner.SelectedValue,"NVarChar","32"}
							   };
                    db.Insert("delivery",cell);
					db.Close();
                    Msg.Text = "运送方式添加成功！";
                    Msg.Visible=true;
                }
                //清空输入
                DeliveryName.Text ="";
                DeliveryMoney.Text = "";
                DeliveryContent.Value="";
                ddlManner.SelectedIndex = 0;
                ddlInterface.SelectedIndex = 0;		
            }
        }

        protected void DeliveryAddBt_Click(object sender, System.EventArgs e)
        {
            // preserveForm is false, so the posted form values are not passed to the target page,
            // and the browser address stays on this page.
            Server.Transfer("DeliveryAdd.aspx", false);
        }

        protected void DeliveryListBt_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("OrderSet.aspx", false);
        }

        protected void PaymentAddBt_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("PaymentAdd.aspx", false);
        }

        protected void PaymentListBt_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("PaymentList.aspx", false);
        }
    }
}
