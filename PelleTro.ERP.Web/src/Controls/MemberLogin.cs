/*
 * Member login box that shows either the login form or, once logged in, a panel with the member
 * name and logout link. Validation runs through validators sharing one group: the required fields,
 * CodeCustom checking the code against Session["fontcode"], then LoginCustom, which calls
 * WebsiteData.MemberLogin.Login only if the earlier ones passed. Bind picks the panel from
 * MemberLogin.Validate. When the control sits in a panel with ID "NoLoginPanel", Bind also checks
 * the session's LimitGroup against GroupId. Page_Load calls Bind before click handlers run, so the
 * login and logout handlers call Bind again to show the new state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.Controls
{
    public class MemberLogin : System.Web.UI.UserControl
    {
        protected Panel LoginPanel;
        protected Label MemberNameLabel;
        protected TextBox MemberName;
        protected RequiredFieldValidator MemberNameRequired;
        protected Label PasswordLabel;
        protected TextBox Password;
        protected RequiredFieldValidator PasswordRequired;
        protected HtmlGenericControl CodeValide;
        protected Label CodeLabel;
        protected TextBox Code;
        protected RequiredFieldValidator CodeRequired;
        protected System.Web.UI.WebControls.Image CodeImg;
        protected CustomValidator CodeCustom;
        protected Button LoginBt;
        protected CustomValidator LoginCustom;
        protected ValidationSummary LoginErrorSummary;
        protected Button RegMembers;
        protected HyperLink LostPaw;
        protected Panel LoginBoxPanel;
        protected Label LoginBoxTitle;
        protected Label LoginName;
        protected HyperLink MemberControlLink;
        protected HyperLink AdminLink;
        protected LinkButton OutLinkButton;

        private bool _IsCode = false;
        /// <summary>
        /// 是否将验证码字符显示状态
        /// </summary>
        public bool IsCode
        {
            set { _IsCode = value; }
            get { return _IsCode; }
        }

        private bool _IsReg = false;
        /// <summary>
        /// 是否将注册按钮显示状态
        /// </summary>
        public bool IsReg
        {
            set { _IsReg = value; }
            get { return _IsReg; }
        }

        private bool _IsLostPwd = false;
        /// <summary>
        /// 是否将找回密码链接的显示状态
        /// </summary>
        public bool IsLostPwd
        {
            set { _IsLostPwd = value; }
            get { return _IsLostPwd; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Using the control's ClientID as the validation group keeps several instances on one
            // page from validating each other's fields.
            MemberNameRequired.ValidationGroup = PasswordRequired.ValidationGroup = CodeRequired.ValidationGroup = CodeCustom.ValidationGroup = LoginCustom.ValidationGroup = LoginErrorSummary.ValidationGroup = LoginBt.ValidationGroup = ClientID;
            if (_IsCode)
            {
                CodeValide.Visible = true;
            }
            else
            {
                CodeValide.Visible = false;
                // With the code field hidden, the expected code is copied in so CodeRequired and
                // CodeCustom still pass.
                Code.Text = (string)Session["fontcode"];
            }
            // These two only switch the items on; when false, visibility stays as set in markup.
            if (_IsReg)
            {
                RegMembers.Visible = true;
            }
            if (_IsLostPwd)
            {
                LostPaw.Visible = true;
            }
            // Clicking the error summary gives it the "hide" class.
            LoginErrorSummary.Attributes.Add("OnClick", "this.className=\"hide\"");
            Bind();
        }

        /// <summary>
        /// 判断是否已有用户登录
        /// </summary>
        protected void Bind()
        {
            // With URL rewriting the language goes into the path before the postfix; without it,
            // into the query string.
            if (Website.IsURLRewriter())
            {
                MemberControlLink.NavigateUrl = String.Format("~/AssociatorEdit{0}" + Function.GetPostfixName(), Website.GetLanguage());
                LostPaw.NavigateUrl = String.Format("~/LostPaw{0}" + Function.GetPostfixName(), Website.GetLanguage());
            }
            else
            {
                MemberControlLink.NavigateUrl = "~/AssociatorEdit.aspx?Language=" + Website.GetLanguage();
                LostPaw.NavigateUrl = String.Format("~/LostPaw.aspx?Language=" + Website.GetLanguage() + "&FileName=lost");
            }
            // A logged-in member gets the member panel, showing the name held in the session.
            if (WebsiteData.MemberLogin.Validate())
            {
                LoginPanel.Visible = false;
                LoginBoxPanel.Visible = true;
                LoginName.Text = ((string)Session["MemberName"]);
                // Group checks apply only when this control is inside the panel with ID
                // "NoLoginPanel".
                if (this.Parent.ID.ToString() == "NoLoginPanel")
                {
                    // A non-empty LimitGroup restricts access to the listed groups; when it is
                    // empty, the else branch reveals the content without checking GroupId.
                    if (System.Web.HttpContext.Current.Session["LimitGroup"].ToString()!= "")
                    {
                        string group = System.Web.HttpContext.Current.Session["LimitGroup"].ToString();
                        string groupcomp = "_" + System.Web.HttpContext.Current.Session["GroupId"].ToString();
                        // Both sides end in "_" so ids match whole. LimitGroup "_1_3" with GroupId
                        // 3 looks for "_3_" in "_1_3_" and finds it. GroupId 1 against "_12" looks
                        // for "_1_" in "_12_", fails and is redirected.
                        if ((group + "_").IndexOf(groupcomp + "_") < 0)
                        {
                           
                            string path = VirtualPathUtility.ToAbsolute("~/");
                            string url = String.Format("Limit" + Function.GetPostfixName());
                            if (!Website.IsURLRewriter())
                            {
                                url = "Limit.aspx";
                            }
                            Response.Redirect(path + url);
                        }
                        else
                        {
                            //隐藏无权限访问的所有菜单提示
                            this.Parent.Visible = false;
                            //显示有权限访问所有菜单内容
                            this.Parent.Parent.FindControl("LoginPanel").Visible = true;
                            Menu sideMenu = null;
                            // Climbs four parents to the container holding "Side"; the menu is
                            // shown only if it is found there.
                            sideMenu = (Menu)this.Parent.Parent.Parent.Parent.FindControl("Side").FindControl("sideMenu");
                            if (sideMenu != null)
                            {
                                sideMenu.Visible = true;
                            }
                        }
                    }
                    else
                    {
                        //隐藏无权限访问的所有菜单提示
                        this.Parent.Visible = false;
                        //显示有权限访问所有菜单内容
                        this.Parent.Parent.FindControl("LoginPanel").Visible = true;
                    }

                }
            }
            else
            {
                LoginPanel.Visible = true;
                LoginBoxPanel.Visible = false;

            }
        }

        /// <summary>
        /// 判断验证码是否正确
        /// </summary>
        protected void CodeCustom_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Plain string equality, so letter case must match the stored code.
            if (args.Value == (string)Session["fontcode"])
            {
                args.IsValid = true;
            }
            else
            {
                args.IsValid = false;
            }

        }

        protected void LoginBt_Click(object sender, EventArgs e)
        {

            // Page.IsValid includes LoginCustom, so Bind runs here only after a login attempt that
            // Login accepted.
            if (Page.IsValid)
            {
                Bind();
            }

        }

        protected void OutLinkButton_Click(object sender, EventArgs e)
        {
            // Calling Bind after Out re-reads the login state and switches the panels.
            WebsiteData.MemberLogin.Out();
            Bind();
        }

        //验证用户名和密码是否匹配
        protected void LoginCustom_ServerValidate(object source, ServerValidateEventArgs args)
        {
            string _name = MemberName.Text;
            string _passWord = Password.Text;
            // The single & evaluates every validator's IsValid. If any failed, args.IsValid keeps
            // its default and the failed validator already makes the page invalid.
            bool isValid = MemberNameRequired.IsValid & PasswordRequired.IsValid & CodeRequired.IsValid & CodeCustom.IsValid;
            if (isValid)
            {
                isValid = WebsiteData.MemberLogin.Login(_name, _passWord);
                if (!isValid)
                {
                    // A failed login clears the code box, so a new code must be entered.
                    Code.Text = "";
                }
                args.IsValid = WebsiteData.MemberLogin.Login(_name, _passWord);

            }
        }

        protected void RegMembers_Click(object sender, EventArgs e)
        {
            if (Website.IsURLRewriter())
            {
                // Same rewriting choice as in Bind.
                Response.Redirect(String.Format("Register{0}" + Function.GetPostfixName(), Website.GetLanguage()));
            }
            else
            {
                Response.Redirect("Register.aspx?Language=" + Website.GetLanguage());
            }
        }

    }
}
