/*
 * Runs a three-step password reset for a member: the visitor enters a member name, answers the
 * stored question, then sets a new password. Each step shows one of the InputName, InputAnswer and
 * OutputPsw panels and hides the other two. Between postbacks the steps share state in session.
 * The expected answer and the member id are saved when the name is accepted, and a verified flag
 * is set after the answer step. The final submit writes the password only when that flag and the
 * member id are present, then clears all three keys.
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
    public partial class LostPaw : BasePage
    {
        /// <summary>
        /// 多语言处理
        /// </summary>
        protected override void InitializeCulture()
        {
            // Culture is set here, before controls load, so the local and global resource lookups
            // on this page use the site's UI culture.
            this.UICulture = Website.GetUICulture();
        }
        /// <summary>
        /// 页面预加载事件，设置页面文件
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            // Master page is chosen from most to least specific: LostPaw.master under the culture
            // folder, then that folder's Page.master, then the Default one; for a culture of en-US
            // the first candidate is ~/Master/en-US/LostPaw.master.
            string masterFolder = "~/Master/" + Website.GetUICulture();
            //优先使用以LostPaw为模板的页面文件
            string file = masterFolder + "/LostPaw.master";
            if (FSO.FileValid(Server.MapPath(file)))
            {
                MasterPageFile = file;
            }
            else
            {
                //使用以Page为模板的页面文件
                file = masterFolder + "/Page.master";
                if (FSO.FileValid(Server.MapPath(file)))
                {
                    MasterPageFile = file;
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
            // The page works only when both Validate checks pass; otherwise the visitor is sent to
            // message.htm.
            if (myValidate.validateC() && myValidate.validateD())
            {
                //假设为第一次访问
                if (!IsPostBack)
                {
                    this.Page.Title = Website.GetHtmlValue("WebsiteTitle");


                    //页面导航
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

                    SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>{2}", url, GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), "> " + GetLocalResourceObject("CurrentPageName") + " ");


                    // A first visit always starts at the name step.
                    InputName.Visible = true;
                    InputAnswer.Visible = false;
                    OutputPsw.Visible = false;
                }



                // Hidden on every request; the button handlers run after Page_Load, so the submit
                // handler shows it again only on the request where the password was changed.
                this.lbmessage.Visible = false;

            }
            else
            {
                Response.Redirect("message.htm");
            }
        }
        protected void btnNext1_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                DbFactory fact = new DbFactory();
                IDb db = fact.DriverDb();
                db.Open();
                // Single quotes are doubled so a name such as O'Neil stays inside the SQL string
                // literal; the row supplies the question shown, plus the answer and id kept in
                // session for the next steps.
                DataRow thisRow = db.TopRow("*", "member", "MemberName='" + tbName.Text.Replace("'", "''") + "'", "");
                db.Close();
                this.lbquestion.Text = thisRow["Question"].ToString();
                HttpContext.Current.Session["LostPawAnswer"] = thisRow["Answer"].ToString();
                HttpContext.Current.Session["LostPawMemberId"] = thisRow["MemberId"].ToString();
                // Dropping the flag means a new name lookup needs a fresh answer step before the
                // submit step will write a password.
                HttpContext.Current.Session.Remove("LostPawVerified");

                InputName.Visible = false;
                InputAnswer.Visible = true;
                OutputPsw.Visible = false;
            }
        }

        protected void btnNext2_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                // The flag records that the page's validators passed on the answer step;
                // btnsubmit_Click checks it instead of relying on which panel is visible.
                HttpContext.Current.Session["LostPawVerified"] = true;
                OutputPsw.Visible = true;
                InputAnswer.Visible = false;
                InputName.Visible = false;
            }
        }


        protected void btnsubmit_Click(object sender, EventArgs e)
        {
            object verified = HttpContext.Current.Session["LostPawVerified"];
            object memberId = HttpContext.Current.Session["LostPawMemberId"];
            // The flag must be a bool that is true and a member id must be in session, so posting
            // the final form without completing the earlier steps changes nothing.
            if (IsValid && verified is bool && (bool)verified && memberId != null)
            {
                DbFactory fact = new DbFactory();
                IDb db = fact.DriverDb();
                db.Open();

                string[,] _update;
                _update = new string[1, 4] { 
                                { "Password",Function.MD5(this.tbnewpas.Text),"NVahChar","32" }
                                                };
                // The new password is stored as its MD5 value; the session id goes through
                // Convert.ToInt32, so a non-numeric value throws before the WHERE clause is built.
                db.Update("member", _update, "MemberId=" + Convert.ToInt32(memberId.ToString()) + "");

                // All three keys are removed so another reset has to start again from the name
                // step.
                HttpContext.Current.Session.Remove("LostPawVerified");
                HttpContext.Current.Session.Remove("LostPawAnswer");
                HttpContext.Current.Session.Remove("LostPawMemberId");

                this.lbmessage.Text = this.GetLocalResourceObject("Message").ToString();
                this.lbmessage.Visible = true;
                this.tbnewpas.Text = "";
                db.Close();
            }
        }

        protected void MemberName_ServerValidate(object source, ServerValidateEventArgs args)
        {
            DbFactory fact = new DbFactory();
            IDb db = fact.DriverDb();
            db.Open();
            DataRow thisRow = db.TopRow("*", "member", "MemberName='" + this.tbName.Text.Replace("'", "''") + "'", "");
            db.Close();
            // args.IsValid is false exactly when no member row has the typed name, using the same
            // quote doubling as the lookup in btnNext1_Click.
            if (thisRow == null)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }
        protected void MemberAnswer_ServerValidate(object source, ServerValidateEventArgs args)
        {
            object storedAnswer = HttpContext.Current.Session["LostPawAnswer"];
            // A missing session answer, as after the session has expired, fails the check; the
            // comparison is exact and case-sensitive, so Blue does not match blue.
            if (storedAnswer != null && this.tbanswer.Text == storedAnswer.ToString())
            {
                args.IsValid = true;
            }
            else
            {
                args.IsValid = false;
            }
        }
    }
}
