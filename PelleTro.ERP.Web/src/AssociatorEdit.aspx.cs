/*
 * Lets a logged-in member view and edit their own profile. InitializeCulture and Page_PreInit fix
 * the UI culture and choose a culture-specific master page before any controls exist. Page_Load
 * then checks the member login and sends a failed member to the home page. On the first request,
 * Bind loads the member row for the session's member id into the form. SaveButton_Click writes the
 * edited fields back to that row, keeping the stored password hash unless a new password is typed,
 * and MemberNameCustom_ServerValidate rejects a name that is already in the Member table.
 */
using System;
using System.Data;
using PelleTro.ERP.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;


namespace PelleTro.ERP.Web
{
    public partial class AssociatorEdit : BasePage
    {
        protected override void InitializeCulture()
        {
            // Set here because the culture must be fixed before this page's local and global
            // resource lookups run.
            UICulture = Website.GetUICulture();
        }

        /// <summary>
        /// The master page can only be set during PreInit. There are three fallbacks: the culture
        /// folder's AssociatorEdit.master, then that folder's Page.master, then the shared default
        /// Page.master; a missing file at one step moves on to the next.
        /// </summary>
        private void Page_PreInit(object sender, System.EventArgs e)
        {
            string masterFolder = string.Format("~/Master/{0}", Website.GetUICulture());
            string masterFilePath = string.Format("{0}/AssociatorEdit.master", masterFolder);

            if (FSO.FileValid(Server.MapPath(masterFilePath)))
            {
                MasterPageFile = masterFilePath;
            }
            else
            {
                masterFilePath = string.Format("{0}/Page.master", masterFolder);

                if (FSO.FileValid(Server.MapPath(masterFilePath)))
                {
                    MasterPageFile = masterFilePath;
                }
                else
                {
                    MasterPageFile = "~/Master/Default/Page.master";
                }
            }
        }    
     
        protected void Page_Load(object sender, System.EventArgs e)
        {
            PelleTro.ERP.Data.Validate Validate = new PelleTro.ERP.Data.Validate();
            // Both checks on the Validate object must return true; otherwise the rest of the page
            // is skipped and the browser goes to message.htm.
            if (Validate.validateC()&&Validate.validateD())
            {
                if (!MemberLogin.Validate())
                {
                    // Response.Redirect with one argument ends the response, so a member who fails
                    // the login check never reaches the binding below.
                    MemberLogin.Out();
                    string RedirectPageName;
                    if (Website.IsURLRewriter())
                    {
                        string applicationPath = VirtualPathUtility.ToAbsolute("~/");
                        // With URL rewriting, the home link is built from the application root,
                        // "index", the language and the configured postfix; without it, the
                        // Index.aspx query-string form is used.
                        RedirectPageName = string.Format(applicationPath+"index{0}" + Function.GetPostfixName(), Website.GetLanguage());
                    }
                    else
                    {
                        RedirectPageName = string.Format("~/Index.aspx?Language={0}", Website.GetLanguage());
                    }
                    HttpContext.Current.Response.Redirect(RedirectPageName);
                }

                if (!IsPostBack)
                {
                    // Runs only on the first request, so the two sex items are added once and
                    // typed values survive postbacks through view state.
                    Bind();
                }

                MaintainScrollPositionOnPostBack = true;

                // Hidden on every request; SaveButton_Click runs after Page_Load and shows it
                // again only for the save response.
                this.Message.Visible = false;
                this.Page.Title = string.Format("{0} - {1}", this.GetLocalResourceObject("MemberEditPage.Title").ToString(), Website.GetHtmlValue("WebsiteTitle"));
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }

        protected void Bind()
        {
            // The item values are the strings "true" and "false" so that they match the lowered
            // text of the Sex column set below.
            ListItem maleItem = new ListItem(this.GetLocalResourceObject("SexList.Man").ToString(), "true");
            ListItem femaleItem = new ListItem(this.GetLocalResourceObject("SexList.Woman").ToString(), "false");
            SexList.Items.Add(maleItem);
            SexList.Items.Add(femaleItem);
            string Url;

            if (Website.IsURLRewriter()) 
            {
                Url = string.Format("index{0}" + Function.GetPostfixName(), Website.GetLanguage());
            }
            else
            {
                Url = string.Format("Index.aspx?Language={0}", Website.GetLanguage());
            }

            SiteMapPath.Text = string.Format("<a href=\"{0}\" >{1}</a>&gt;{2}", Url, this.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName").ToString(), " " + this.GetLocalResourceObject("MemberEditPage.Title").ToString() + " ");

            DbFactory myDbFactory = new DbFactory();
            IDb myIDb = myDbFactory.DriverDb();

            myIDb.Open();
            // Reads the whole member row for the id held in session, so this page depends on a
            // member id having been stored there.
            DataRow dr = myIDb.TopRow("*", "member", string.Format("memberId={0}", (string)Session["memberId"]), "");
            myIDb.Close();

            MemberName.Text = (string)dr["MemberName"];
            // The stored password hash goes into a hidden field rather than the password box, so a
            // save without a new password writes the same hash back.
            TempPassword.Value = (string)dr["Password"];
            FullName.Text = (string)dr["FullName"];
            // A bit column reads back as a boolean whose ToString is "True" or "False"; lowering
            // it gives "true" or "false", which matches the item values.
            SexList.SelectedValue = dr["Sex"].ToString().ToLower();
            Email.Text = (string)dr["Email"];
            Tel.Text = (string)dr["Tel"];
            Fax.Text = (string)dr["Fax"];
            Address.Text = (string)dr["Address"];
            QQ.Text = (string)dr["QQ"];
            Msn.Text = (string)dr["Msn"];
            Question.Text = (string)dr["Question"];
            Answer.Text = (string)dr["Answer"];
        }

        protected void SaveButton_Click(object sender, System.EventArgs e)
        {
            if (IsValid)
            {
                string TempPw = Password.Text;
                // An empty box means keep the current password, because TempPassword still holds
                // the hash loaded by Bind.
                if (!(TempPw == "" || TempPw == null))
                {
                    TempPassword.Value = PelleTro.ERP.WebsiteData.Function.MD5(TempPw);
                }

                DbFactory myDbFactory = new DbFactory();
                IDb myIDb = myDbFactory.DriverDb();


                myIDb.Open();


                // Each row gives a column name, its new value, a type name and a size figure (0
                // for the bit column). MemberName is not listed, so this save never changes the
                // name.
                string[,] Values ={
                                     { "Password", TempPassword.Value, "NVarChar", "32" },
                                     { "FullName", FullName.Text, "NVarChar", "32" },
                                     { "Sex", SexList.SelectedValue, "Bit", "0" },
                                     { "Email", Email.Text, "NVarChar", "50" },
                                     { "Tel", Tel.Text, "NVarChar", "32" },
                                     { "Fax", Fax.Text, "NVarChar", "32" },
                                     { "Address", Address.Text, "NVarChar", "100" },
                                     { "QQ", QQ.Text, "NVarChar", "15" },
                                     { "Msn", Msn.Text, "NVarChar", "50" },
                                     { "Question", Question.Text, "NVarChar", "100" },
                                     { "Answer", Answer.Text, "NVarChar", "100" }
                                 };
                myIDb.Update("Member", Values, string.Format("MemberId ={0}", (string)Session["MemberId"]));
                myIDb.Close();

                this.Message.Visible = true;
            }
        }
        protected void MemberNameCustom_ServerValidate(object source, ServerValidateEventArgs args)
        {
            DbFactory myDbFactory = new DbFactory();
            IDb myIDb = myDbFactory.DriverDb();

            myIDb.Open();
            // Counts rows with the given name. Doubling single quotes keeps the value inside the
            // SQL string literal, e.g. O'Hara becomes O''Hara.
            int ExistValue = myIDb.Scalar("count('MemberName')", "Member", string.Format("MemberName='{0}'", args.Value.Replace("'", "''")));
            myIDb.Close();

            if (ExistValue > 0)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }
        protected void ExitButton_Click(object sender, System.EventArgs e)
        {
            Response.Redirect(string.Format("~/Index.aspx?Language={0}", Website.GetLanguage()));
        }
    }
}
