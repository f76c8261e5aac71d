/*
 * Loads one menu row, chosen by the numeric Id in the query string, into an edit form and writes
 * the edited form back. On the first request Bind fills the member-group checkboxes and the
 * location, attributer and target radio lists, and only then can Initale select the items that
 * match the stored row, because its loops compare against the bound items. Hidden fields keep the
 * loaded name, file name and group list, and Add_Click compares against them to decide whether
 * UpdataChile must copy the changes into the content table picked by the attributer value. With no
 * usable Id the page shows only a link back to the channel list and disables the Update button.
 */
namespace PelleTro.ERP.Web.admin
{
	using System;
	using System.Data;
	using System.Collections;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using PelleTro.ERP.WebsiteData;

	public class ChannelEdit : System.Web.UI.Page
	{
		protected PelleTro.ERP.Web.admin.ContentChannel ContentChannel;
		protected System.Web.UI.WebControls.Label Msg;
		protected System.Web.UI.WebControls.Label ShowMenuId;
		protected System.Web.UI.WebControls.TextBox MenuName;
		/// <summary>
		/// Holds the menu name as last loaded or saved. Add_Click compares against it to detect a
		/// rename.
		/// </summary>
		protected System.Web.UI.WebControls.HiddenField hfoldname;
		protected System.Web.UI.WebControls.RequiredFieldValidator MenuNameValidator1;
		protected System.Web.UI.WebControls.TextBox FileName;
		/// <summary>
		/// Holds the file name as last loaded or saved, for the same change test.
		/// </summary>
		protected System.Web.UI.WebControls.HiddenField hffilename;
		protected System.Web.UI.WebControls.RequiredFieldValidator FileNameRequiredFieldValidator;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RadioButtonList LocationList;
		protected System.Web.UI.WebControls.RequiredFieldValidator LocationValidator;
		protected System.Web.UI.WebControls.RadioButtonList AttributerList;
		protected System.Web.UI.WebControls.RequiredFieldValidator AttributerValidator;
		protected System.Web.UI.WebControls.TextBox Href;
        protected System.Web.UI.WebControls.CheckBoxList chkListGroup;
        /// <summary>
        /// Holds the stored LimitGruop string so Add_Click can tell whether the group selection
        /// changed.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField hfLimitGroup;
		protected System.Web.UI.WebControls.RadioButtonList Show;
        protected System.Web.UI.WebControls.RadioButtonList MiddelShow;
        protected System.Web.UI.WebControls.RadioButtonList RBL_IsMapShow;
        protected System.Web.UI.WebControls.RadioButtonList RBL_Isleft;
		protected System.Web.UI.WebControls.RadioButtonList TargetList;
		protected System.Web.UI.WebControls.Button Update;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";
            // Lists are bound only on the first request; rebinding on a postback would replace the
            // user's selections before the click handler reads them.
            if (!IsPostBack)
            {
                Bind();
            }

            // Convert.ToInt32 turns a missing Id (null) into 0, so an absent parameter takes the 0
            // branch; a non-numeric Id throws FormatException instead.
            int menuid = System.Convert.ToInt32(Request.QueryString["Id"]);
            if (menuid == 0)
            {
                // Any value of op, when present, is passed on as the fixed "?op=Hidden", so the
                // link back keeps that mode.
                string myop = (Request.Params["op"] == null) ? "" : "?op=Hidden";
                this.ShowMenuId.Text = "→ <a href=\"ChannelList.aspx" + myop + "\">请选择需编辑的频道</a>";
                this.Msg.Text = "→ <a href=\"ChannelList.aspx" + myop + "\">请选择需编辑的频道</a>";
                this.Msg.CssClass = "errorMsg";
                this.Msg.Visible = true;
                Update.Enabled = false;
            }
            else
            {
                // The row is loaded only on the first request so the posted edits are not
                // overwritten before Add_Click runs.
                if (!IsPostBack)
                {
                    this.ShowMenuId.Text = menuid.ToString();
                    this.Initale();
                }
                // 加javascript函数，用来控制页面show 详细页 或 超链接
                for (int i = 0; i < this.AttributerList.Items.Count; i++)
                {

                    // This runs on every request, postbacks included, so each rendered attributer
                    // radio button carries the client handler.
                    AttributerList.Items[i].Attributes.Add("onclick", "radioAttributer(this)");
                }
            }
        }

        /// <summary>
        /// Binds every MemberGroup row, showing GroupName and using Id as the value. These Ids are
        /// the numbers that get joined into the LimitGruop string.
        /// </summary>
        protected void CHKBind()
        {
            PelleTro.ERP.Data.DbFactory dbf = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = dbf.DriverDb();

            db.Open();
            // Empty filter and order arguments mean all rows in the table's default order.
            System.Data.DataTable dt = db.DataTable("*", "MemberGroup", "", "");
            chkListGroup.DataSource = dt;
            chkListGroup.DataTextField = "GroupName";
            chkListGroup.DataValueField = "Id";
            chkListGroup.DataBind();
            db.Close();
        }

		protected void Bind()
		{
            CHKBind();
			MenuProvider mymenuprovider = new MenuProvider();
            
			// Values bound here are the keys that Initale later matches against the stored
			// Location, Attributer and Target columns as strings.
			this.LocationList.DataSource = mymenuprovider.Location;
			this.LocationList.DataValueField = "key";
			this.LocationList.DataTextField = "value";
			this.LocationList.DataBind();

			SortedList mysortlist = mymenuprovider.Attributer;
            
			this.AttributerList.DataSource = mysortlist;
			this.AttributerList.DataValueField = "key";
			this.AttributerList.DataTextField = "value";
			this.AttributerList.DataBind();
      
			this.TargetList.DataSource = mymenuprovider.Target;
			this.TargetList.DataValueField = "key";
			this.TargetList.DataTextField = "value";
			this.TargetList.DataBind();
		}

        /// <summary>
        /// Copies the menu row into the controls. List selections are made by comparing each item's
        /// Value with the column's ToString(); if no item matches, none is selected.
        /// </summary>
        protected void Initale()
        {
            PelleTro.ERP.Data.DbFactory dbf = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = dbf.DriverDb();

            db.Open();
            // The Id is converted to int before it is formatted into the filter, so only a number
            // reaches the condition.
            System.Data.DataRow myDataRow = db.TopRow("*", "menu", string.Format("MenuId={0}", System.Convert.ToInt32(Request.QueryString["Id"])), "");
            db.Close();
            this.MenuName.Text = myDataRow["MenuName"].ToString();
            this.hfoldname.Value = MenuName.Text;
            this.FileName.Text = myDataRow["FileName"].ToString();
            this.hffilename.Value = FileName.Text;
            for (int i = 0; i < this.LocationList.Items.Count; i++)
            {
                if (this.LocationList.Items[i].Value == myDataRow["Location"].ToString())
                {
                    this.LocationList.Items[i].Selected = true;
                };
            }

            for (int j = 0; j < AttributerList.Items.Count; j++)
            {
                if (this.AttributerList.Items[j].Value == myDataRow["Attributer"].ToString())
                {
                    this.AttributerList.Items[j].Selected = true;
                };
            }
            // The raw group string is kept unchanged, so Add_Click can compare the string it
            // rebuilds from the checkboxes.
            this.hfLimitGroup.Value = myDataRow["LimitGruop"].ToString();
            for (int i = 0; i < chkListGroup.Items.Count; i++)
            {
                // LimitGruop is stored as an underscore-prefixed list, e.g. groups 3 and 12 give
                // "_3_12". Both sides end in "_" for the test, so "_1" does not match inside "_12".
                string group = "_" + chkListGroup.Items[i].Value;
                if ((myDataRow["LimitGruop"].ToString() + "_").IndexOf(group + "_") >= 0)
                {
                    chkListGroup.Items[i].Selected = true;
                }
            }
            this.Href.Text = myDataRow["Href"].ToString();
            for (int i = 0; i < TargetList.Items.Count; i++)
            {
                if (this.TargetList.Items[i].Value == myDataRow["Target"].ToString())
                {
                    this.TargetList.Items[i].Selected = true;
                };
            }
            // Show is read through its string form, which must parse as "True" or "False". Item 0
            // stands for true and item 1 for false.
            if (System.Convert.ToBoolean(myDataRow["Show"].ToString()))
            {
                this.Show.Items[0].Selected = true;
            }
            else
            {
                this.Show.Items[1].Selected = true;
            }

            if (System.Convert.ToBoolean(myDataRow["ShowMiddle"].ToString()))
            {
                this.MiddelShow.Items[0].Selected = true;
            }
            else
            {
                this.MiddelShow.Items[1].Selected = true;
            }

            // IsMapShow and IsLeft are used directly as item positions, for example a stored 1
            // selects the second item, so the radio lists' item order must match the stored
            // numbers.
            this.RBL_IsMapShow.SelectedIndex = System.Convert.ToInt32(myDataRow["IsMapShow"].ToString());
            this.RBL_Isleft.SelectedIndex = System.Convert.ToInt32(myDataRow["IsLeft"].ToString());
        }

        /// <summary>
        /// Counts menu rows that already use the entered file name, with single quotes doubled
        /// inside the literal. Any count above 0 fails validation, including a count of 1.
        /// </summary>
        protected void FileNameCustomValidator_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            PelleTro.ERP.Data.DbFactory dbf = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = dbf.DriverDb();
            db.Open();
            int count = db.Scalar("count(FileName)", "menu", string.Format("FileName='{0}'", args.Value.Replace("'", "''")));
            db.Close();
            if (count > 0)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }

        /// <summary>
        /// Runs only when all page validators passed. It rebuilds LimitGruop, updates the menu row,
        /// propagates changes if needed, then refreshes the hidden baselines.
        /// </summary>
        protected void Add_Click(object sender, System.EventArgs e)
        {
            if (IsValid)
            {
                string myLimitGroup = string.Empty;
                // For example, with groups 3 and 12 checked the loop yields "_3_12", and with none
                // checked it yields an empty string.
                for (int i = 0; i < chkListGroup.Items.Count; i++)
                {
                    if (chkListGroup.Items[i].Selected)
                    {
                        myLimitGroup += "_" + chkListGroup.Items[i].Value;
                    }
                }
                string myMenuName = this.MenuName.Text;
                string myFileName = this.FileName.Text;
                string myLocation = this.LocationList.SelectedItem.Value;
                string myAttributer = this.AttributerList.SelectedItem.Value;
                string myHref = this.Href.Text;
                string myShow = this.Show.SelectedItem.Value;
                string myTarget = this.TargetList.SelectedItem.Value;
                string myIsMapShow = this.RBL_IsMapShow.SelectedValue;
                PelleTro.ERP.Data.DbFactory dbf = new PelleTro.ERP.Data.DbFactory();
                PelleTro.ERP.Data.IDb db = dbf.DriverDb();
                db.Open();


                // Each row gives column name, value, type name and size, and db.Update turns the
                // rows into the column assignments.
                string[,] myStructure
                    = {{"MenuName", myMenuName , "NVarChar" , "32"},
						  {"FileName", myFileName , "NVarChar" , "32"},
						  {"Location", myLocation , "int" , "0"},
						  {"Attributer", myAttributer , "int" , "0"},
						  {"Href", myHref , "NvarChar" , "150"},
						  {"Show", myShow , "int" , "0"},
						  {"Target", myTarget , "Nvarchar" , "32" },
						  {"LimitGruop",myLimitGroup,"Nvarchar","32"},
						  {"SiteLanguage", SiteInfo.SiteLanguage(), "int", "0"},
						  {"UpTime", System.DateTime.Now.ToString() , "Nvarchar" , "32"},
						  {"ShowMiddle", this.MiddelShow.SelectedItem.Value , "int" , "0" },
						  {"IsMapShow",this.RBL_IsMapShow.SelectedValue,"int",
							  "0"},
                            {"IsLeft",this.RBL_Isleft.SelectedValue,"int",
							  "0"}
						  };
                // The row key is re-read from the query string as an int on the postback, so the
                // Id must still be in the URL.
                db.Update("menu", myStructure, "MenuId=" + System.Convert.ToInt32(Request.QueryString["Id"]));

                //修改父节点的连带信息
                if (hfoldname.Value != myMenuName || hffilename.Value != myFileName || hfLimitGroup.Value != myLimitGroup)
                {
                    UpdataChile(db, myAttributer, myMenuName, myFileName, System.Convert.ToInt32(Request.QueryString["Id"]), myLimitGroup);
                }

                db.Close();
                // The baselines are refreshed so that saving again without further edits does not
                // propagate a second time.
                hfoldname.Value = myMenuName;
                hffilename.Value = myFileName;
                this.hfLimitGroup.Value = myLimitGroup;
                Msg.Text = "频道更新成功！";
                Msg.Visible = true;
                // Rebinds the ContentChannel user control so it reflects the saved channel.
                this.ContentChannel.Bind();
            }
        }

        /// <summary>
        /// Chooses the content table from the attributer value: "1" singlePage, "2" articleClass,
        /// "3" picClass, "4" productClass, "5" messageConfig. Any other value updates nothing. For
        /// cases 1 to 4 only top-level rows (ParentId=0) of this menu get the new name and file
        /// name. Cases 2 and 4 then also write the group list onto every class row of the menu.
        /// </summary>
        protected void UpdataChile(PelleTro.ERP.Data.IDb myidb, string attributer, string menuname, string filename,int id,string limitgroup)
        {
            string[,] values;
            string where = string.Empty;
            switch (attributer)
            {
                case "1":
                    values
                        = new string[,] {{"Title", menuname , "NVarChar" , "32"},
						  {"FileName", filename , "NVarChar" , "32"},
                          {"LimitGruop",limitgroup,"NVarChar","32"}
						  };
                    where = string.Format("MenuId={0} AND ParentId=0", id);
                    // On singlePage the menu name is written to Title; the class tables use
                    // ClassName instead.
                    myidb.Update("singlePage", values, where);
                    break;
                case "2":
                    values
                        = new string[,] {{"ClassName", menuname , "NVarChar" , "32"},
						  {"FileName", filename , "NVarChar" , "32"},
                          {"LimitGruop",limitgroup,"NVarChar","32"}
						  };
                    where = string.Format("MenuId={0} AND ParentId=0", id);
                    myidb.Update("articleClass", values, where);

                    string[,] articleGroupValues
                        = { { "LimitGruop", limitgroup, "NVarChar", "32" } };
                    myidb.Update("articleClass", articleGroupValues, string.Format("MenuId={0}", id));
                    break;
                case "3":
                    values
                        = new string[,] {{"ClassName", menuname , "NVarChar" , "32"},
						  {"FileName", filename , "NVarChar" , "32"},
                          {"LimitGruop",limitgroup,"NVarChar","32"}
						  };
                    where = string.Format("MenuId={0} AND ParentId=0", id);
                    myidb.Update("picClass", values, where);
                    break;
                case "4":
                    values
                        = new string[,] {{"ClassName", menuname , "NVarChar" , "32"},
						  {"FileName", filename , "NVarChar" , "32"},
                          {"LimitGruop",limitgroup,"NVarChar","32"}
						  };
                    where = string.Format("MenuId={0} AND ParentId=0", id);
                    myidb.Update("productClass", values, where);
                    string[,] productGroupValues
                        = { { "LimitGruop", limitgroup, "NVarChar", "32" } };
                    myidb.Update("productClass", productGroupValues, string.Format("MenuId={0}", id));
                    break;
                case "5":
                    values
                        = new string[,] {{"MenuName", menuname , "NVarChar" , "32"},
						  {"FileName", filename , "NVarChar" , "32"},
                          {"LimitGruop",limitgroup,"NVarChar","32"}
						  };
                    where = string.Format("MenuId={0}", id);
                    myidb.Update("messageConfig", values, where);
                    break;
            }
        }
	}
}
