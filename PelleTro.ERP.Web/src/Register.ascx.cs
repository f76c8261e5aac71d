/*
 * Runs a registration page whose master page is chosen by UI culture. The first request fills the
 * agreement, sex choices, breadcrumb and member-group list and shows step panel 1. Submitting runs
 * the validators, which include a database check that the member name is free and a session check
 * of the code. It then inserts the member row, switches to step panel 2 and logs the new member
 * in.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PelleTro.ERP.WebsiteData;
using PelleTro.AdminUrl.BLL;
using System.Web.Security;
using PelleTro.ERP.Data;



namespace PelleTro.ERP.Web
{
    public partial class Register : BasePage
    {
        protected override void InitializeCulture()
        {
            this.UICulture = Website.GetUICulture();
        }

        /// <summary>
        /// Tries the culture's Register.master, then the culture's Page.master, then the default
        /// Page.master. For example, culture "en" is tried at "~/Master/en/Register.master" first.
        /// ASP.NET accepts MasterPageFile only up to PreInit, so this cannot move to Page_Load.
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            string masterFolder = string.Format("~/Master/{0}", Website.GetUICulture());
            string masterFile = string.Format("{0}/Register.master", masterFolder);
            if (FSO.FileValid(Server.MapPath(masterFile)))
            {
                this.MasterPageFile = masterFile;
            }
            else
            {
                masterFile = string.Format("{0}/Page.master", masterFolder);
                if (FSO.FileValid(Server.MapPath(masterFile)))
                {
                    this.MasterPageFile = masterFile;
                }
                else
                {
                    this.MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Validate val = new Validate();
            // Both Validate checks must pass, or the visitor is sent to message.htm and none of
            // the form is built.
            if (val.validateC() && val.validateD())
            {
                // Controls keep their items across postbacks, so adding SexList items or rebinding
                // on every request would duplicate them.
                if (!this.IsPostBack)
                {
                    Bind();
                    DDLBind();
                }
                MaintainScrollPositionOnPostBack = true;
                this.Page.Title = string.Format("{0} - {1}", this.GetLocalResourceObject("SideRegTitle.Text").ToString(),
                                                Website.GetHtmlValue("WebsiteTitle"));
            }
            else
            {
                this.Response.Redirect("message.htm");
            }

        }

        protected void Bind()
        {
            Agreement.Text = Website.GetMemberAgreementHtmlValue("AgreementContent");
            // The values "true" and "false" are stored directly into the Bit column "Sex" by
            // RegButton_Click.
            ListItem manItem = new ListItem(this.GetLocalResourceObject("SexList.Man").ToString(), "true");
            ListItem womanItem = new ListItem(this.GetLocalResourceObject("SexList.Woman").ToString(), "false");
            SexList.Items.Add(manItem);
            SexList.Items.Add(womanItem);
            SexList.SelectedIndex = 0;

            //导航
            string url;
            // With URL rewriting the link is root + "index" + language + postfix, for example
            // "/index1" plus the postfix when the language is 1; otherwise it is a query-string
            // link.
            if (Website.IsURLRewriter())
            {
                string root = VirtualPathUtility.ToAbsolute("~/");
                url = string.Format(root + "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
            }
            else
            {
                url = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
            }
            SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", url, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), " " + this.GetLocalResourceObject("SideRegTitle.Text").ToString() + " ");

            //标签页
            Step1.CssClass = "thisPanel";
            Step2.CssClass = "";
            StepPanel1.Visible = true;
            StepPanel2.Visible = false;
        }

        protected void RegButton_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                // IsValid covers every validator on the form, including the member-name and code
                // checks below, so no row is inserted while any of them fails.
                DbFactory d = new DbFactory();
                IDb db = d.DriverDb();
                db.Open();

                //操作
                string MemberGroup = "-1";
                // When DDLBind found no groups it hid ddlGroup, so the member is stored with group
                // "-1".
                if (ddlGroup.Visible)
                {
                    MemberGroup = ddlGroup.Items[ddlGroup.SelectedIndex].Value;
                }

                // Each row holds column name, value, database type and size; a size of "0" is used
                // for the Bit, dateTime and int columns.
                string[,] memberFields = new string[16, 4] { 
                    {"MemberName",MemberName.Text,"NVarChar","32"},//会员名称
                    {"Password",Function.MD5(Password.Text),"NVarChar","32"},//会员密码
                    {"FullName",FullName.Text,"NVarChar","32"},//真实姓名
                    {"Sex",SexList.SelectedValue,"Bit","0"},//性别
                    {"Email",Email.Text,"NVarChar","50"},//电子邮件
                    {"Tel",Tel.Text,"NVarChar","32"},//联系电话
                    {"Fax",Fax.Text,"NVarChar","32"},//传真号码
                    {"Address",Address.Text,"NVarChar","100"},//联系地址
                    {"QQ",QQ.Text,"NVarChar","15"},//QQ号码
                    {"Msn",Msn.Text,"NVarChar","50"},//MSN账号 
                    {"RegIp",Function.GetIP(),"NVarChar","32"},//注册IP  
                    {"RegTime",DateTime.Now.ToString(),"dateTime","0"},//注册时间  
                    {"SiteLanguage",Website.GetLanguage(),"int","0"},//站点语言    
                    {"MemberGroup",MemberGroup,"int","0"},//会员类型
                    {"Question",tbQuestion.Text,"NVarChar","100"},//密码提示问题
                    {"Answer",tbAnswer.Text,"NVarChar","100"}//密码提示答案
                };
                // The Password column receives Function.MD5 of the entered text, while the login
                // call below is given the plain text.
                db.Insert("member", memberFields);

                db.Close();

                //标签页
                Step1.CssClass = "";
                Step2.CssClass = "thisPanel";
                StepPanel1.Visible = false;
                StepPanel2.Visible = true;

                //注册登录
                MemberLogin.Login(MemberName.Text, Password.Text);

            }

        }

        protected void MemberNameCustom_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // The name is trimmed before the lookup, and single quotes are doubled so that the
            // name stays inside the quoted SQL literal.
            string memberName = args.Value.Trim();
            DbFactory d = new DbFactory();
            IDb db = d.DriverDb();
            db.Open();

            //操作
            int sumRecord = db.Scalar("count('MemberName')", "Member", string.Format("MemberName='{0}'", memberName.Replace("'", "''")));

            db.Close();

            // Any existing row with this name, even one, makes the name unavailable.
            if (sumRecord > 0)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }

        protected void CodeCustom_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // An exact, case-sensitive match with the code kept in session under "fontcode" is
            // required, so a session without that entry fails any entered code.
            if (args.Value == (string)Session["fontcode"])
            {
                args.IsValid = true;
            }
            else
            {
                args.IsValid = false;
            }
        }

        protected void ExitButton_Click(object sender, EventArgs e)
        {
            Response.Redirect(string.Format("~/Index.aspx?Language={0}", Website.GetLanguage()));
        }

        protected void DDLBind()
        {
            DbFactory d = new DbFactory();
            IDb db = d.DriverDb();
            db.Open();

            // Only groups for the current site language are offered, with GroupName shown and Id
            // used as the value.
            DataTable dt = db.DataTable("*", "MemberGroup", string.Format("SiteLanguage={0}", Website.GetLanguage()), "");
            // With no groups, the label, literal and dropdown are hidden; the empty table is still
            // bound below.
            if (dt.Rows.Count == 0)
            {
                Label9.Visible = false;
                Literal1.Visible = false;
                ddlGroup.Visible = false;
            }
            ddlGroup.DataSource = dt;
            ddlGroup.DataTextField = "GroupName";
            ddlGroup.DataValueField = "Id";
            ddlGroup.DataBind();

            db.Close();
        }
    }
}
