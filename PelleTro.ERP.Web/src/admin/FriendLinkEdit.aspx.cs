/*
 * Edits one link record chosen by the FriendLinkId query value. Bind loads the row into the form
 * and keeps its id in a label. After the validators pass, Edit_Click may save a new logo file,
 * then writes every field back for the id in that label and reloads the form. Without an id in the
 * query, the form is disabled and points back to the list page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PelleTro.ERP.Web.admin
{
    /// <summary>
    /// FriendLinkEdit 的摘要说明。
    /// </summary>
    public class FriendLinkEdit : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Msg;
        protected System.Web.UI.WebControls.Label ShowFriendLinkId;
        protected System.Web.UI.WebControls.RadioButtonList TypeList;
        protected System.Web.UI.WebControls.TextBox Url;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox FriendLinkTitle;
        protected System.Web.UI.WebControls.CustomValidator CustomValidator1;
        protected System.Web.UI.WebControls.FileUpload Logo;
        protected System.Web.UI.WebControls.CustomValidator LogoCustomValidator;
        protected System.Web.UI.WebControls.HyperLink LogoPath;
        protected System.Web.UI.WebControls.TextBox friendLinkDescribe;
        protected System.Web.UI.WebControls.Button Edit;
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

        #region 自定义方法

		//绑定栏目列表
        protected void Bind()
        {
            //取得FriendLink的ID
            string FriendLinkId=Request.QueryString["FriendLinkId"];
            // No id means there is nothing to edit, so the Edit button is disabled and both labels
            // link back to the list.
            if(FriendLinkId==null)
            {
                ShowFriendLinkId.Text = "→ <a href=\"FriendLinkList.aspx\">请选择需编辑的链接</a>";
                Msg.Text = "→ <a href=\"FriendLinkList.aspx\">请选择需编辑的链接</a>";
                Msg.CssClass = "errorMsg";
                Msg.Visible = true;
                Edit.Enabled = false;
            }
            else
            {
                    PelleTro.ERP.Data.DbFactory dbFactory=new PelleTro.ERP.Data.DbFactory();
                    PelleTro.ERP.Data.IDb db=dbFactory.DriverDb();
					db.Open();
                    // int.Parse throws on a non-numeric id; the parsed number keeps the filter
                    // numeric.
                    string where=string.Format("friendLinkId={0}",int.Parse(FriendLinkId));
                    DataRow FriendLinkRow=db.TopRow("Title,FriendLinkId,Type,friendLinkDescribe,Url,LogoPath","friendLink",where,"");
					db.Close();
                    // Edit_Click reads this label back as the key of the row to update, so it
                    // carries the record id across postbacks.
                    ShowFriendLinkId.Text = (string)FriendLinkRow["FriendLinkId"];
                    FriendLinkTitle.Text = (string)FriendLinkRow["Title"];
                    // The stored type is lowercased before it is selected, so the radio items need
                    // lowercase values such as "false", the value CustomValidator1 compares
                    // against.
                    TypeList.SelectedValue = ((string)FriendLinkRow["type"]).ToLower();
                    Url.Text = (string)FriendLinkRow["Url"];
                    friendLinkDescribe.Text=(string)FriendLinkRow["friendLinkDescribe"];
                    LogoPath.NavigateUrl=(string)FriendLinkRow["LogoPath"];
                    // Each radio item gets a client-side onclick that calls radioFriendLink, added
                    // again on every bind.
                    for(int i = 0;i < TypeList.Items.Count;i++)
                    {
                        TypeList.Items[i].Attributes.Add("onclick", "radioFriendLink(this)");
                    }
                }

        }
        #endregion


        #region 事件处理方法

        //更新友情链接
        protected void Edit_Click(object sender, System.EventArgs e)
        {
            if(IsValid)
            {
                //新logo的相对和绝对路径
                string LogoPathString=LogoPath.NavigateUrl;
                // The old logo path stays unless a file was uploaded. A new file gets a random
                // name under the FriendLink folder of the upload path; it is mapped to a disk path
                // and saved before the row is written.
                if(Logo.HasFile)
                {
                    LogoPathString=PelleTro.ERP.WebsiteData.FSO.GetUploadPath()+"FriendLink/"+PelleTro.ERP.WebsiteData.FSO.RandomFileName(Logo.FileName);
                    //获取上传文件对应的相对绝对路径
                    string ServerPath=Server.MapPath(LogoPathString);
                    //检查文件路径，是否不存目录就创建
                    PelleTro.ERP.WebsiteData.FSO.PathExists(ServerPath);
                    //保存文件
                    Logo.SaveAs(ServerPath);
                }
                PelleTro.ERP.Data.DbFactory dbFactory=new PelleTro.ERP.Data.DbFactory();
                PelleTro.ERP.Data.IDb db=dbFactory.DriverDb();
				db.Open();
                // Type is written with type name bit, taking the radio list's selected value.
                string[,] cell={
								{"Title",FriendLinkTitle.Text,"NVarChar","32"},
								{"Type",this.TypeList.SelectedValue,"bit","0"},
								{"Url",Url.Text,"NVarChar","100"},
								{"friendLinkDescribe",friendLinkDescribe.Text,"NVarChar","100"},
								{"LogoPath",LogoPathString,"NVarChar","100"},
								{"SiteLanguage",PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage(),"int","0"}
							};
                // The key is the id that Bind put in ShowFriendLinkId, not the query value read
                // again.
                db.Update("FriendLink",cell,"FriendLinkId ="+ShowFriendLinkId.Text);
				db.Close();
                Msg.Text = "链接更新成功！";
                Msg.Visible=true;
                // Rebinding reloads the saved row, so the logo link shows the new path.
                Bind();
            }

        }

        //验证LOGO文件格式
        protected void LogoCustomValidator_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            // With no upload the check is skipped and IsValid keeps its default of true, so an
            // edit can keep the old logo.
            if (Logo.HasFile)
            {
                string fileExtension = PelleTro.ERP.WebsiteData.FSO.GetExtension(Logo.FileName);
                string validateExtension=".jpg|.gif|.png|.bmp";
                // ExtensionValid decides against the pipe-separated list, and the error text lists
                // the allowed formats.
                args.IsValid = PelleTro.ERP.WebsiteData.FSO.ExtensionValid(fileExtension, validateExtension);
                LogoCustomValidator.ErrorMessage = "Logo格式错误，合法格式："+validateExtension;
            }

        }
        //按链接类型验证标题是否填写
        protected void CustomValidator1_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            // A title is required only when the selected type is "false"; any other type accepts
            // an empty title.
            if(TypeList.SelectedValue.ToLower()=="false" && FriendLinkTitle.Text=="")
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }

        #endregion
    }

}
