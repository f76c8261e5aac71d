/*
 * Adds a friend link row for the current site language, with an optional uploaded logo. The
 * TypeList value drives both custom validators: "true" requires a logo file and "false" requires a
 * title, so Add_Click inserts only after Page.IsValid confirms the chosen type has what it needs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PelleTro.ERP.Web.admin
{
    public partial class FriendLinkAdd : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "星川CWMS后台管理";

            Msg.Visible = false;

            // Runs on every request, postbacks included, so each radio item is rendered with the
            // client handler radioFriendLink.
            for (int i = 0; i < TypeList.Items.Count; i++)
            {
                TypeList.Items[i].Attributes.Add("onclick", "radioFriendLink(this)");
            }
        }

        #region ControlsEvent
        protected void Add_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                string LogoPath = "";

                // Without a file LogoPath stays empty and the empty string is stored.
                if (Logo.HasFile)
                {
                    // Virtual path made of the upload root, the FriendLink folder and a random
                    // name derived from the uploaded name; MapPath turns it into the disk path
                    // given to SaveAs.
                    LogoPath = PelleTro.ERP.WebsiteData.FSO.GetUploadPath() + "FriendLink/" + PelleTro.ERP.WebsiteData.FSO.RandomFileName(Logo.FileName);

                    String ServerPath = Server.MapPath(LogoPath);

                    PelleTro.ERP.WebsiteData.FSO.PathExists(ServerPath);

                    Logo.SaveAs(ServerPath);
                }

                Data.DbFactory DbFactory = new Data.DbFactory();
                Data.IDb Db = DbFactory.DriverDb();
                Db.Open();

                /**
                 * 添加友情链接
                 * */
                string[,] InsertData = new string[,]
				{{"Title",FriendLinkTitle.Text,"NVarChar","32"},
                {"Type",TypeList.SelectedValue,"bit","0"},
                {"Url",Url.Text,"NVarChar","100"},
                {"friendLinkDescribe",friendLinkDescribe.Text,"NVarChar","100"},
                {"LogoPath",LogoPath,"NVarChar","100"},
                {"SiteLanguage",PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage(),"int","0"},
                {"Auditing","1","int","0"}
				};
                // Each row is column, value, SQL type, size; Type takes the radio value as a bit
                // and Auditing is inserted as 1.
                Db.Insert("FriendLink", InsertData);

                Db.Close();

                Msg.Text = "友情链接添加成功！";
                Msg.Visible = true;

                // Resets the text inputs for another entry; TypeList keeps its choice.
                Url.Text = "http://";
                FriendLinkTitle.Text = "";
                friendLinkDescribe.Text = "";
            }
        }

        /// <summary>
        /// With a file, its extension must appear in the pipe-separated list, e.g. ".png" passes
        /// and ".tif" fails; without a file, validation fails only when the type is "true".
        /// </summary>
        protected void LogoCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (Logo.HasFile)
            {
                string extension = PelleTro.ERP.WebsiteData.FSO.GetExtension(Logo.FileName);

                string extensionValid = ".jpg|.gif|.png|.bmp";

                args.IsValid = PelleTro.ERP.WebsiteData.FSO.ExtensionValid(extension,extensionValid);

                // Set whether or not the check passed; it is displayed only when IsValid is false.
                LogoCustomValidator.ErrorMessage = "Logo格式错误，合法格式：" + extensionValid;

            }
            else
            {
                if ((TypeList.SelectedValue.ToLower() == "true"))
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

        #endregion

        /// <summary>
        /// Requires a title only for type "false": false with an empty title fails, while true with
        /// an empty title passes.
        /// </summary>
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (((TypeList.SelectedValue.ToLower() == "false") & (FriendLinkTitle.Text == "")))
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
