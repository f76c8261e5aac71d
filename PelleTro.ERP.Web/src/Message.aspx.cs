/*
 * Builds a message form whose extra fields come from a messageConfig row, and saves submissions to
 * the message table. Bind runs on every load, postbacks included. It checks the FileName query
 * value, sets the add and list links, stores the menu's LimitGruop in Session["LimitGroup"], adds
 * one text-box row per configured field, and checks the member's group for restricted menus.
 * Because the fields are recreated on each request, SubmitButton_Click, which runs after Load, can
 * find Field0… and read their posted text. Submitting requires a logged-in member and writes up to
 * 15 field values.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using PelleTro.ERP.Web;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web
{
    public partial class Message : BasePage
    {
        /// <summary>
        /// The UICulture set here, before controls load, decides which resources
        /// GetLocalResourceObject and GetGlobalResourceObject return.
        /// </summary>
        protected override void InitializeCulture()
        {
            UICulture = Website.GetUICulture();
        }
        /// <summary>
        /// The fallback order is ~/Master/{culture}/Message.master, then Page.master in that
        /// folder, then ~/Master/Default/Page.master; the value must be set no later than PreInit.
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            string lang = Website.GetLanguage();
            string langpath = String.Format("~/Master/{0}", Website.GetUICulture());
            string langMasterPage = String.Format("{0}/Message.master", langpath);
            if (FSO.FileValid(Server.MapPath(langMasterPage)))
            {
                this.MasterPageFile = langMasterPage;
            }
            else
            {
                langMasterPage = String.Format("{0}/Page.master", langpath);
                if (FSO.FileValid(Server.MapPath(langMasterPage)))
                {
                    this.MasterPageFile = langMasterPage;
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
            // The form is built only when both Validate checks pass; otherwise the request goes to
            // message.htm.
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
            string filename = Request.QueryString["FileName"].Trim();
            // FileName must be 0–30 lowercase letters, digits or underscores; anything else leaves
            // the page unbound and runs no query. The value is placed directly between quotes in
            // the SQL filters below.
            bool namevalid = Strings.RegexValid(filename, "^[a-z0-9_]{0,30}$");
            if (namevalid)
            {
                if (Website.IsURLRewriter())
                {
                    // For example, FileName "guest" with language 1 gives "guest5-1" and
                    // "guest-L4-1", each followed by GetPostfixName().
                    this.AddMessage.NavigateUrl = String.Format("{0}5-{1}" + Function.GetPostfixName(), filename, Website.GetLanguage());
                    this.MessageList.NavigateUrl = String.Format("{0}-L4-{1}" + Function.GetPostfixName(), filename, Website.GetLanguage());
                }
                else
                {
                    this.AddMessage.NavigateUrl = String.Format("~/Message.aspx?FileName={0}&Language={1}", filename, Website.GetLanguage());
                    this.MessageList.NavigateUrl = String.Format("~/MessageList.aspx?FileName={0}&Language={1}", filename, Website.GetLanguage());
                }
                DbFactory dbfactory = new DbFactory();
                IDb db = dbfactory.DriverDb();
                db.Open();
                // The menu's LimitGruop value drives the access check further down. A missing menu
                // row stores "", which means no group limit.
                DataRow menuRow = db.TopRow("LimitGruop", "menu", String.Format("FileName='{0}'", filename), "");
                if (menuRow != null)
                {
                    Session["LimitGroup"] = menuRow["LimitGruop"].ToString();
                }
                else
                {
                    Session["LimitGroup"] = "";
                }
                // This is the config row for this name and language; without it, no fields are
                // built and both login panels are hidden.
                DataRow configRow = db.TopRow("*", "messageConfig", string.Format("FileName='{0}' AND SiteLanguage={1} ", filename, Website.GetLanguage()), "");
                if (configRow != null)
                {
                    string menuname = (string)configRow["MenuName"];
                    this.Page.Title = String.Format("{0} - {1}", menuname, Website.GetHtmlValue("WebsiteTitle"));
                    this.SideMenuTitle.Text = menuname;
                    PageMainContentTitle.Text = menuname;
                    // Config columns are cast with (string), so FieldNum, MenuId, Secrecy and the
                    // per-field columns must come back as text. FieldNum and MenuId are kept in
                    // hidden fields so the click handler can read them on postback.
                    int fieldnum = Convert.ToInt32((string)configRow["FieldNum"]);
                    this.FieldNum.Value = fieldnum.ToString();
                    this.MenuId.Value = (string)configRow["MenuId"];
                    if ((string)configRow["Secrecy"] == "2")
                    {
                        MessageListLi.Visible = false;
                    }
                    // 添加动态控件
                    for (int i = 0; i < fieldnum; i++)
                    {
                        // Field i gets controls named Field{i}, Required{i} and
                        // RegularExpression{i}. These match both the messageConfig columns
                        // describing the field and the names SubmitButton_Click looks up.
                        TableRow row = new TableRow();
                        TableCell lb_cell = new TableCell();
                        TableCell tb_cell = new TableCell();
                        string tbid = "Field" + i.ToString();
                        string requiredId = "Required" + i.ToString();
                        string regexid = "RegularExpression" + i.ToString();
                        string regexmsgid = "RegularExpressionMsg" + i.ToString();
                        TextBox mytb = new TextBox();
                        mytb.MaxLength = 30;
                        mytb.ID = tbid;
                        tb_cell.Controls.Add(mytb);
                        string label = (string)configRow[tbid] + this.GetLocalResourceObject("Colon.Text");
                        // Convert.ToBoolean accepts "True" or "False" in any letter case and
                        // throws FormatException on other text. A required field also gets the
                        // RequiredLabel marker in front of its label.
                        if (Convert.ToBoolean((string)configRow[requiredId]))
                        {
                            RequiredFieldValidator required = new RequiredFieldValidator();
                            required.ID = requiredId;
                            required.Display = ValidatorDisplay.Dynamic;
                            required.ControlToValidate = tbid;
                            required.ErrorMessage = this.GetLocalResourceObject("RequiredFieldValidator.ErrorMessage").ToString();
                            tb_cell.Controls.Add(required);
                            label = String.Format("<span class=\"requiredLabel\">{0}</span>{1}", this.GetLocalResourceObject("RequiredLabel.Text"), label);
                        }
                        string regex = (string)configRow[regexid];
                        // A null or empty pattern means no format check; otherwise the pattern and
                        // its message come from RegularExpression{i} and RegularExpressionMsg{i}.
                        if (regex != null && regex != "")
                        {
                            RegularExpressionValidator regexValidator = new
                            RegularExpressionValidator();
                            regexValidator.ID = regexid;
                            regexValidator.ControlToValidate = tbid;
                            regexValidator.ErrorMessage = (string)configRow[regexmsgid];
                            regexValidator.Display = ValidatorDisplay.Dynamic;
                            regexValidator.ValidationExpression = regex;
                            tb_cell.Controls.Add(regexValidator);
                        }
                        lb_cell.Text = label;
                        row.Cells.Add(lb_cell);
                        row.Cells.Add(tb_cell);
                        // Rows are inserted after the table's first row and keep the configured
                        // order: field 0 goes to index 1, field 1 to index 2, and so on.
                        MessageTable.Rows.AddAt(i + 1, row);
                    }
                    string indexpath;
                    string baseurl;
                    if (Website.IsURLRewriter())
                    {
                        baseurl = System.Web.VirtualPathUtility.ToAbsolute("~/");
                        indexpath = string.Format(baseurl + "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
                    }
                    else
                    {
                        indexpath = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
                    }
                    SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", indexpath, this.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), " " + menuname + " ");
                    PlealseLogin.Text = this.GetGlobalResourceObject("WebResourcesGlobal", "PlealseLoginText").ToString();
                    // This check applies only when the menu names groups; a visitor who is not
                    // logged in sees NoLoginPanel instead of the form.
                    if (Session["LimitGroup"].ToString() != "")
                    {
                        if (!PelleTro.ERP.WebsiteData.MemberLogin.Validate())
                        {
                            NoLoginPanel.Visible = true;
                            LoginPanel.Visible = false;
                        }
                        else
                        {
                            string memberGroupID = "_" + Session["GroupId"].ToString();
                            string limitGroup = string.Empty;
                            if (Session["LimitGroup"].ToString() == "")
                            {
                                limitGroup = "";
                            }
                            else
                            {
                                limitGroup = Session["LimitGroup"].ToString();
                            }
                            // Groups are matched as underscore-delimited tokens. With LimitGruop
                            // "_3_5" and GroupId 5, "_3_5_" contains "_5_", so access is allowed.
                            // GroupId 35 looks for "_35_", finds nothing and is sent to the Limit
                            // page.
                            if ((limitGroup + "_").IndexOf(memberGroupID + "_") < 0)
                            {
                                baseurl = System.Web.VirtualPathUtility.ToAbsolute("~/");
                                string limitpath = string.Format("Limit" + Function.GetPostfixName());
                                if (!Website.IsURLRewriter())
                                {
                                    limitpath = "Limit.aspx";
                                }
                                // The connection is closed here because Response.Redirect ends the
                                // request, so the db.Close further down would not run.
                                db.Close();
                                Response.Redirect(baseurl + limitpath);
                            }
                        }
                    }
                }
                else
                {
                    NoLoginPanel.Visible = false;
                    LoginPanel.Visible = false;
                }
                db.Close();
            }
        }
        protected void SubmitButton_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                // FieldNum comes from the hidden field that Bind filled. The message table has
                // fifteen columns, Field0–Field14, so slots at or above FieldNum are sent as "",
                // and only the first 15 are read if FieldNum is larger.
                int fieldnum = Convert.ToInt32(FieldNum.Value);
                string[] field = new string[15];
                for (int i = 0; i < 15; i++)
                {
                    if (i < fieldnum)
                    {
                        TextBox newtb = (TextBox)MessageTable.FindControl("Field" + i.ToString());
                        field[i] = newtb.Text;
                    }
                    else
                    {
                        field[i] = "";
                    }
                }
                string memberid = "0";
                // Every submission needs a logged-in member, even on menus without a group limit.
                // Otherwise a script shows an alert and sends the browser to the login page
                // (rewritten or login.aspx form), and nothing is inserted.
                if (PelleTro.ERP.WebsiteData.MemberLogin.Validate())
                {
                    memberid = (string)Session["MemberId"];
                }
                else
                {
                    string url = Website.IsURLRewriter() ? "login-" + Website.GetLanguage() + Function.GetPostfixName() : "login.aspx?Language=" + Website.GetLanguage();
                    this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "Msg", "<script>alert('未登陆！请先登陆！');location.href='" + url + "'</script>");
                    return;
                }
                DbFactory factory = new DbFactory();
                IDb Db = factory.DriverDb();
                Db.Open();
                // Each row holds column, value, type name and size. MessageContent is trimmed of
                // leading and trailing newlines and HTML-encoded, and only then is each \r\n
                // turned into <br />, so the added tags stay unencoded; "hi\r\nyou\r\n" becomes
                // "hi<br />you". AddTime is the server's local time as text.
                string[,] para ={
				                 { "MenuId",this.MenuId.Value,"NVarChar","0"},
				                 { "Title",MessageTitle.Text,"NVarChar","0"},
				                 { "MessageContent",System.Web.HttpUtility.HtmlEncode(MessageContent.Text.Trim('\n', '\r')).Replace("\r\n","<br />"),"NVarChar","0"},
				                 { "AddTime",DateTime.Now.ToString(),"DateTime","0"},
				                 { "AddIp",Function.GetIP(),"NVarChar","0"},
				                 { "Answer","","NVarChar","0"},
				                 { "MemberId",memberid,"int","0"},
				                 
                                 { "Field0",field[0],"NVarChar","0"},
				                 { "Field1",field[1],"NVarChar","0"},
				                 { "Field2",field[2],"NVarChar","0"},
				                 { "Field3",field[3],"NVarChar","0"},
				                 { "Field4",field[4],"NVarChar","0"},
				                 { "Field5",field[5],"NVarChar","0"},
				                 { "Field6",field[6],"NVarChar","0"},
				                 { "Field7",field[7],"NVarChar","0"},
				                 { "Field8",field[8],"NVarChar","0"},
				                 { "Field9",field[9],"NVarChar","0"},
                                 { "Field10",field[10],"NVarChar","0"},
				                 { "Field11",field[11],"NVarChar","0"},
				                 { "Field12",field[12],"NVarChar","0"},
				                 { "Field13",field[13],"NVarChar","0"},
				                 { "Field14",field[14],"NVarChar","0"}
                                 
			};
                Db.Insert("message", para);
                Db.Close();
                // The success panel replaces both the form and the login prompt.
                this.MessageSendPanel.Visible = true;
                NoLoginPanel.Visible = false;
                LoginPanel.Visible = false;
            }
        }
    }
}
