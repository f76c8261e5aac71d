/*
 * Stores a friend-link entry in the friendLink table. PreInit picks a master page for the current
 * UI culture, Page_Load fills the breadcrumb and title, and on postback the two server validators
 * run before Add_Click. The TypeList value decides which field is mandatory: "true" needs an
 * uploaded logo, "false" needs a title. Add_Click saves any logo under a random name and inserts
 * the row with Auditing set to 0.
 */
using System;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web
{
    public partial class ApplatFriendLink : BasePage
    {
        /// <summary>
        /// This runs before controls are built, so the UICulture set here decides which resources
        /// the GetGlobalResourceObject lookups below read.
        /// </summary>
        protected override void InitializeCulture()
        {
            UICulture = Website.GetUICulture();
        }
        /// <summary>
        /// MasterPageFile has to be set no later than PreInit. It tries
        /// ~/Master/{culture}/ApplatFriendLink.master, then Page.master in that folder, then
        /// ~/Master/Default/Page.master; for culture en-US the first path checked is
        /// ~/Master/en-US/ApplatFriendLink.master.
        /// </summary>
        private void Page_PreInit(object sender, EventArgs e)
        {
            string lang = Website.GetLanguage();
            string langpath = String.Format("~/Master/{0}", Website.GetUICulture());
            string langMasterPage = String.Format("{0}/ApplatFriendLink.master", langpath);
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
            // The page is built only when both checks on the Validate instance pass; otherwise the
            // request is redirected to message.htm.
            if (validate.validateC() && validate.validateD())
            {
                string indexpath;
                string baseurl;
                // With URL rewriting, the home link is the app root, then "index", the language
                // and GetPostfixName(); for example, root "/" and language 2 give "/index2" plus
                // the postfix. Otherwise it uses the Index.aspx query form.
                if (Website.IsURLRewriter())
                {
                    baseurl = System.Web.VirtualPathUtility.ToAbsolute("~/");
                    indexpath = String.Format(baseurl + "index{0}" + Function.GetPostfixName(), Website.GetLanguage());
                }
                else
                {
                    indexpath = String.Format("Index.aspx?Language={0}", Website.GetLanguage());
                }
                SiteMapPath.Text = String.Format("<a href=\"{0}\" >{1}</a>{2}", indexpath, this.GetGlobalResourceObject("WebResourcesGlobal", "TopPageName"), " > " + this.GetGlobalResourceObject("WebResourcesGlobal", "AplateLinkName"));
                PageMainContentTitle.Text = this.GetGlobalResourceObject("WebResourcesGlobal", "AplateLinkName").ToString();
                Msg.Visible = false;
                string lang = Website.GetLanguage();
                // ListItem attributes are not kept in view state, so the client-side radio(this)
                // handler is attached on every request, postbacks included.
                for (int i = 0; i < TypeList.Items.Count; i++)
                {
                    TypeList.Items[i].Attributes.Add("onclick", "radio(this)");
                }
                this.Page.Title = Website.GetHtmlValue("WebsiteTitle");
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }
        protected void Add_Click(object sender, EventArgs e)
        {
            // IsValid covers both custom validators below, so a "true" type without a logo, a logo
            // with a bad extension or a "false" type without a title stops here.
            if (IsValid)
            {
                string lang = Website.GetLanguage();
                string FriendLinkLogo = "";

                if (Logo.HasFile)
                {
                    // The stored path is the upload root + "FriendLink/" + a random name built
                    // from the uploaded name. That path is mapped to disk for saving and kept in
                    // relative form for LogoPath, which stays "" when no file is sent.
                    FriendLinkLogo = String.Format("{0}FriendLink/{1}", FSO.GetUploadPath(), FSO.RandomFileName(Logo.FileName));
                    string FileFullName = Server.MapPath(FriendLinkLogo);
                    FSO.PathExists(FileFullName);
                    Logo.SaveAs(FileFullName);
                }
                DbFactory dbfactory = new DbFactory();
                IDb db = dbfactory.DriverDb();
                db.Open();
                string[,] para ={
				                 { "Title",FriendLinkTitle.Text,"NVarChar","32"},
				                 { "Type",TypeList.SelectedValue,"bit","0"},
				                 { "Url",Url.Text,"NVarChar","100"},
                                 { "friendLinkDescribe",this.friendLinkDescribe.Text,"NVarChar","100"},
				                 { "LogoPath",FriendLinkLogo,"NVarChar","100"},
				                 { "SiteLanguage",lang,"int","0"},
                                 { "Auditing","0","int","0"}
			};
                db.Insert("friendLink", para);
                db.Close();
                Msg.Visible = true;
                Url.Text = "http://";
                FriendLinkTitle.Text = "";
                friendLinkDescribe.Text = "";
            }
        }
        /// <summary>
        /// The error text is assigned in each branch that can fail, so it matches the rule being
        /// checked. With a file, the extension must be .jpg, .gif, .png or .bmp. Without a file,
        /// the check fails only when TypeList is "true".
        /// </summary>
        protected void LogoCustomValidator_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            if (Logo.HasFile)
            {
                string extension = FSO.GetExtension(Logo.FileName);
                string validExtension = ".jpg|.gif|.png|.bmp";
                args.IsValid = FSO.ExtensionValid(extension, validExtension);
                LogoCustomValidator.ErrorMessage = "Logo格式错误，合法格式：" + validExtension;
            }
            else
            {
                if (TypeList.SelectedValue.ToLower() == "true")
                {
                    LogoCustomValidator.ErrorMessage = "Logo路径选择错误！";
                    args.IsValid = false;
                }
                else
                {
                    args.IsValid = true;
                }
            }
        }
        /// <summary>
        /// A title is required only for the "false" type; "true" or no selection passes.
        /// </summary>
        protected void CustomValidator1_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            if (TypeList.SelectedValue.ToLower() == "false" & FriendLinkTitle.Text == "")
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }
    }
}
