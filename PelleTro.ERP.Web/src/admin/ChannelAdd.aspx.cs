/*
 * Adds a channel row to the menu table from a form. The first load fills the location, attribute
 * and target lists from MenuProvider, and fills the member group check list for the current site
 * language. After the validators pass, Add_Click gathers the choices, inserts them together with
 * the site language, and clears the main fields. FileNameCustomValidator rejects a file name that
 * any menu row already uses.
 */
using System;
using System.Collections; 
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
 
namespace  PelleTro.ERP.Web.admin {

    public class ChannelAdd : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected Label Msg;
        protected TextBox MenuName;
        protected RequiredFieldValidator MenuNameValidator1;
        protected TextBox FileName;
        protected RequiredFieldValidator FileNameRequiredFieldValidator;
        protected RegularExpressionValidator RegularExpressionValidator1;
        /// <summary>
        /// Server-side check of the entered file name against the FileName values already in menu.
        /// </summary>
        protected CustomValidator FileNameCustomValidator;
        protected RadioButtonList LocationList;
        protected RadioButtonList AttributerList;
        protected RequiredFieldValidator AttributerValidator;
        protected TextBox Href;
        protected CheckBoxList chkListGroup;
        protected Label lbmessage;
        protected RadioButtonList Show;
        protected RadioButtonList MiddelShow;
        protected RadioButtonList RBL_IsMapShow;
        protected RadioButtonList RBL_Isleft;
        protected RadioButtonList TargetList;
        protected Button Add;
        //页面装载
        protected void Page_Load(object sender, System.EventArgs e) {
            Page.Title = "示例CWMS后台管理";
            Msg.Visible = false;
            if(!IsPostBack) {
                Bind();
                ChkListBind();
            }
            // List item attributes are not kept in view state, so the onclick handler is attached
            // again on every request, postbacks included.
            for(int i = 0; i < AttributerList.Items.Count; i++) {
                AttributerList.Items[i].Attributes.Add("onclick", "radioAttributer(this)");
            }
        }
        //按钮添加
        protected void Add_Click(object sender, System.EventArgs e) {
            if(IsValid == true) {
                string menuName = MenuName.Text;
                string fileName = FileName.Text;
                // relocation 目录就是上级ID
                string location = "0";
                // With nothing selected, location stays "0".
                for(int i = 0; i < LocationList.Items.Count; i++) {
                    if(LocationList.Items[i].Selected) {
                        location = LocationList.Items[i].Value;
                    }
                }
                string attributer = AttributerList.SelectedItem.Value;
                string href = Href.Text;
                string show = Show.SelectedItem.Value;
                string target = TargetList.SelectedItem.Value;
                string IsMapShow = RBL_IsMapShow.SelectedValue;
                string IsLeft = RBL_Isleft.SelectedValue;
                // 隐藏组，权限组多选
                string chkGroup = string.Empty;
                // With no group checked, chkGroup stays empty; checking ids 3 and 5 gives "_3_5".
                for (int i = 0; i < chkListGroup.Items.Count; i++)
                {
                    if (chkListGroup.Items[i].Selected)
                    {
                        // 值类似 "_3_4_5"
                        chkGroup += "_" + chkListGroup.Items[i].Value;
                    }
                }
                // 打开数据库链接
                DbFactory mydbfactory = new DbFactory();
                IDb mydb = mydbfactory.DriverDb();
                mydb.Open();
                // Each entry gives column name, value, type name and size. The group string goes
                // into the LimitGruop column, and SiteLanguage comes from SiteInfo.
                string[,] strParam = {
                    {"MenuName",menuName,"NVarChar","32"},
                    {"FileName",fileName,"NVarChar","32"},
                    {"Location",location,"int","0"},
                    {"Attributer",attributer,"int","0"},
                    {"Href",href,"NvarChar","150"},
                    {"Show",show,"int","0"},
                    {"Target",target,"Nvarchar","32"},
                    {"LimitGruop",chkGroup,"Nvarchar","32"},
                    {"SiteLanguage",SiteInfo.SiteLanguage(),"int","0"},
                    {"ShowMiddle",MiddelShow.SelectedItem.Value,"int","0"},
                    {"IsMapShow",IsMapShow,"int","0"},
                    {"IsLeft",IsLeft,"int","0"}
                };
                // 插入menu表
                mydb.Insert("menu", strParam);
                // 关闭数据库链接
                mydb.Close();
                // 显示添加成功
                Msg.Text = "频道添加成功！";
                Msg.Visible = true;
                // 显示空的表单
                AttributerList.SelectedIndex = -1;
                // Only these selections and text boxes are reset; the other radio lists and the
                // checked groups keep their values.
                LocationList.SelectedIndex = -1;
                MenuName.Text = "";
                Href.Text = "";
                FileName.Text = "";                                
                // Called after the insert, so the channel control binds again with the new row
                // already in the table.
                this.ContentChannel.Bind();

            }//end if isvalid == true
        }//end addbutton click
        //绑定控件
        protected void Bind() {
            // 绑定位置，属性，目标下拉列表、单选列表
            MenuProvider menu = new MenuProvider();
            // Each provider collection is bound with its key as the item value and its value as
            // the item text.
            LocationList.DataSource = menu.Location;
            LocationList.DataValueField = "key";
            LocationList.DataTextField = "value";
            LocationList.DataBind();

            SortedList sort  = menu.Attributer; 
            AttributerList.DataSource = sort;
            AttributerList.DataValueField = "key";
            AttributerList.DataTextField = "value";
            AttributerList.DataBind();

            TargetList.DataSource = menu.Target;
            TargetList.DataValueField = "key";
            TargetList.DataTextField = "value";
            TargetList.DataBind();

            // Preselects the second target option.
            TargetList.SelectedIndex = 1;

            // When an op parameter is present, the second IsLeft option is preselected; otherwise
            // the first is.
            if (Request.Params["op"] == null)
            {
                RBL_Isleft.SelectedIndex = 0;
            }
            else
            {
                RBL_Isleft.SelectedIndex = 1;
            }
        }
       //判断是否重复
        protected void FileNameCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            DbFactory mydbfactory = new DbFactory();
            IDb mydb = mydbfactory.DriverDb();
            mydb.Open();
            // Counts rows with the same FileName in any language, with single quotes doubled
            // first; a count of one or more makes the value invalid.
            int count = mydb.Scalar("count(FileName)","menu",string.Format("FileName='{0}'",args.Value.Replace("'", "''")));
            mydb.Close();
            if (count > 0)
            {
                 args.IsValid = false;
            }else
            {
                 args.IsValid = true;
            }
        }
        //处理会员时如果会员分类表为空显示请添加提示
        protected void ChkListBind()
        {
            DbFactory mydbfactory = new DbFactory();
            IDb mydb = mydbfactory.DriverDb();
            mydb.Open();
            DataTable myDataTable = mydb.DataTable("*", "MemberGroup", string.Format("SiteLanguage={0}", SiteInfo.SiteLanguage()), "");
            // An empty group table shows lbmessage but is still bound, which leaves the check list
            // empty.
            if (myDataTable.Rows.Count == 0)
            {
                lbmessage.Visible = true;
            }
            chkListGroup.DataSource = myDataTable;
            chkListGroup.DataTextField = "GroupName";
            chkListGroup.DataValueField = "Id";
            chkListGroup.DataBind();
            mydb.Close();
        }
    }
}
