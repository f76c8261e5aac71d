/*
 * Admin grid of member groups for the current site language. The group named "普通会员" acts as the
 * default: BindData stores its Id in HiddenField1 and hides its edit link and delete box. Adding a
 * group first checks for a duplicate name in the same language. Deleting removes the checked
 * groups, moves their members into the default group, and removes the deleted ids from each menu's
 * LimitGruop string. Each handler that changes data calls BindData again so the grid shows the
 * result.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.Web.admin
{
    public class MemberGroup : System.Web.UI.Page
    {
        protected Label Msg;
        protected GridView gvGroup;
        protected HiddenField HiddenField1;
        protected Button btnAll;
        protected Button btnReverse;
        protected Button btnCancell;
        protected Button btnDelete;
        protected TextBox tbName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected Button btnAdd;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "示例CWMS后台管理";
            if (!IsPostBack)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定
        /// </summary>
        protected void BindData()
        {
            //取得当前站点语言参数
            string language = PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage();
            DbFactory dbFactory = new DbFactory();
            IDb db = dbFactory.DriverDb();
            db.Open();
            // Only groups whose SiteLanguage equals the current site language are shown.
            DataTable MemberGroupTable = db.DataTable("*", "MemberGroup", string.Format("SiteLanguage={0}", PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage()), "");
            gvGroup.DataSource = MemberGroupTable;
            gvGroup.DataBind();
            db.Close();
            // Stores the Id of the first group named "普通会员". If there is none, HiddenField1 keeps
            // its previous value, and an empty value makes the Convert.ToInt32 comparison below
            // throw.
            for (int i = 0; i < MemberGroupTable.Rows.Count; i++)
            {
                if (MemberGroupTable.Rows[i]["GroupName"].ToString().Equals("普通会员"))
                {
                    HiddenField1.Value = MemberGroupTable.Rows[i]["Id"].ToString();
                    break;
                }
            }
            for (int i = 0; i < gvGroup.Rows.Count; i++)
            {
                // The default group's row loses its delete box and edit link, so it cannot be
                // renamed or deleted from the grid.
                if (Convert.ToInt32(gvGroup.DataKeys[i].Value) == Convert.ToInt32(HiddenField1.Value))
                {
                    ((CheckBox)gvGroup.Rows[i].FindControl("chkDelete")).Visible = false;
                    ((LinkButton)gvGroup.Rows[i].FindControl("EditBt")).Visible = false;
                }
            }
        }
        ///<summary>
        ///编辑
        ///</summary>
        protected void gvGroup_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Putting the row into edit mode needs a rebind so the grid renders that row's edit
            // template.
            gvGroup.EditIndex = e.NewEditIndex;
            BindData();
        }

        protected void gvGroup_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // An EditIndex of -1 leaves edit mode.
            gvGroup.EditIndex = -1;
            BindData();
        }

        protected void gvGroup_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            DbFactory dbFactory = new DbFactory();
            IDb myidb = dbFactory.DriverDb();
            myidb.Open();
            // The new name is read from the editing row's gvtbName box, and the row's data key
            // gives the group Id.
            TextBox name = (TextBox)gvGroup.Rows[e.RowIndex].FindControl("gvtbName");
            string myName = name.Text;
            int myid = Convert.ToInt32(gvGroup.DataKeys[e.RowIndex].Value);
            string[,] valueArray = {   { "GroupName",myName,"NVChar","32"}			   
							   };
            myidb.Update("MemberGroup", valueArray, "Id=" + myid + "");
            myidb.Close();
            // Edit mode is closed before the rebind so the saved name shows in read-only form.
            gvGroup.EditIndex = -1;
            BindData();
            Msg.Text = "更新成功";
            Msg.Visible = true;
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            DbFactory dbFactory = new DbFactory();
            IDb myidb = dbFactory.DriverDb();
            myidb.Open();
            // On a duplicate name, NameValidate has already put its message in Msg, so the message
            // shown below is either that one or "添加成功".
            if (NameValidate(tbName.Text))
            {
                string[,] valueArray = {
				                                        {"GroupName",tbName.Text,"NVChar","32"},
                                                        {"SiteLanguage",PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage(),"NVChar","32"}
								        };
                myidb.Insert("MemberGroup", valueArray);
                myidb.Close();
                BindData();
                Msg.Text = "添加成功";
            }
            else
            {
                myidb.Close();
            }
            // Runs on both paths. The name box is cleared whether or not the insert happened.
            Msg.Visible = true;
            tbName.Text = "";
        }

        ///<summary>
        ///验证会员组名是否存在
        ///</summary>
        protected bool NameValidate(string name)
        {
            DbFactory dbFactory = new DbFactory();
            IDb myidb = dbFactory.DriverDb();
            myidb.Open();
            // Single quotes are doubled before the name goes into the filter. A null name is
            // passed through unchanged.
            string safeName = name == null ? name : name.Replace("'", "''");
            // Counts groups with this exact name in the current language. Any count above zero
            // counts as a duplicate.
            int rowNum = myidb.Scalar("count('Id')", "MemberGroup", string.Format("GroupName='{0}' AND SiteLanguage={1}", safeName, PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage()));
            myidb.Close();
            if (rowNum > 0)
            {
                Msg.Text = "此会员组已经存在";
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The Select All, Invert and Clear buttons act on every row's box, including hidden ones.
        /// btnDelete_Click skips boxes that are not visible.
        /// </summary>
        protected void btnAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvGroup.Rows.Count; i++)
            {
                CheckBox checkbox = (CheckBox)gvGroup.Rows[i].FindControl("chkDelete");
                checkbox.Checked = true;
            }
        }

        protected void btnReverse_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvGroup.Rows.Count; i++)
            {
                CheckBox checkbox = (CheckBox)gvGroup.Rows[i].FindControl("chkDelete");
                if (checkbox.Checked)
                {
                    checkbox.Checked = false;
                }
                else
                {
                    checkbox.Checked = true;
                }
            }
        }

        protected void btnCancell_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gvGroup.Rows.Count; i++)
            {
                CheckBox checkbox = (CheckBox)gvGroup.Rows[i].FindControl("chkDelete");
                checkbox.Checked = false;
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            DbFactory dbFactory = new DbFactory();
            IDb myidb = dbFactory.DriverDb();
            myidb.Open();
            System.Collections.ArrayList memberWhere = new System.Collections.ArrayList();
            System.Collections.ArrayList groupWhere = new System.Collections.ArrayList();
            System.Collections.ArrayList mydelId = new System.Collections.ArrayList();
            for (int i = 0; i < gvGroup.Rows.Count; i++)
            {
                CheckBox checkbox = (CheckBox)gvGroup.Rows[i].FindControl("chkDelete");
                // Both conditions are needed, so the default group is never deleted even if its
                // hidden box is checked.
                if (checkbox.Checked && checkbox.Visible)
                {
                    // Three lists are built from each selected id. For id 7 they get
                    // "MemberGroup=7" for the member update, "Id=7" for the group delete, and "_7"
                    // for the menu cleanup.
                    memberWhere.Add("MemberGroup=" + Convert.ToInt32(gvGroup.DataKeys[i].Value));
                    groupWhere.Add("Id=" + Convert.ToInt32(gvGroup.DataKeys[i].Value));
                    mydelId.Add("_" + Convert.ToInt32(gvGroup.DataKeys[i].Value));
                }
            }
            // Members of the deleted groups are moved to the default group held in HiddenField1.
            string[,] UgroupArray = {
										{ "MemberGroup",HiddenField1.Value,"int","0"}
							   };
            // All three steps use the one open connection: delete the groups, reassign their
            // members, then clean up the menu restrictions.
            myidb.Delete("MemberGroup", groupWhere);
            myidb.Update("member", UgroupArray, memberWhere);
            UpMenu(mydelId, myidb);
            Msg.Text = "删除成功";
            myidb.Close();
            BindData();
            Msg.Visible = true;
        }

        /// <summary>
        /// 更新菜单
        /// </summary>
        /// <param name="mydelId"></param>
        protected void UpMenu(System.Collections.ArrayList mydelId, IDb myidb)
        {
            // Reads every menu row, whatever its language, because any of them may list a deleted
            // group.
            DataTable dt = myidb.DataTable("MenuId,LimitGruop", "menu", "", "");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string limitgroup = dt.Rows[i]["LimitGruop"].ToString();
                string limitgroup1 = string.Empty;
                // This is true only when LimitGruop is not empty. Rows with no restriction are
                // neither changed nor rewritten.
                if (limitgroup + " " != " ")
                {
                    for (int j = 0; j < mydelId.Count; j++)
                    {
                        // Whole-token removal. For "_2_7_9" and "_7", "_2_7_9_" becomes "_2_9_"
                        // and then "_2_9" once the added underscore is trimmed. Removing the only
                        // token, as with "_7", leaves an empty string.
                        if ((limitgroup + "_").IndexOf(mydelId[j].ToString() + "_") >= 0)
                        {
                            limitgroup1 = (limitgroup + "_").Replace(mydelId[j].ToString() + "_", "_");
                            limitgroup = limitgroup1.Substring(0, limitgroup1.Length - 1);
                        }
                    }
                    string[,] myindexArray = {
														 { "LimitGruop",limitgroup,"NVChar","32"}
									  };
                    // Every non-empty row is written back, even when none of the deleted ids was
                    // in it.
                    myidb.Update("menu", myindexArray, string.Format("MenuId={0}", Convert.ToInt32(dt.Rows[i]["MenuId"])));
                }
            }
        }
    }//public class MemberGroup
}//namespace
