/*
 * Edits the message-form setup for one menu, which has up to 15 numbered slots, each with a label,
 * a required flag, a pattern and a pattern message. Bind takes the menu id from the query string
 * or from the session. If that menu has no MessageConfig row yet, it inserts one, then loads the
 * row into the numbered controls and stores the menu's name, file name and id in the session.
 * Save_Click runs only when the page is valid, including the custom check that every shown label
 * is filled in. It reads all 15 control sets, blanks those past the chosen count, updates the row
 * by its hidden id and binds again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.Web.admin
{
    public partial class Message : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //设置页面标题
            this.Page.Title = "示例CWMS后台管理";
            // Hidden on every request, so a success message shows only on the postback that set
            // it.
            Msg.Visible = false;

            if (!IsPostBack)
            {
                Bind();

                // Added only on first load; control attributes are kept in view state across
                // postbacks.
                ddlExpresstion.Attributes.Add("onchange", "javascript:IndexChange(this.options[this.selectedIndex].value)");
            }
        }
        //绑定表
        protected void Bind()
        {
            // The query string wins over the session; the session value is used only when no
            // menuId is given.
            string menuId = Request.QueryString["menuId"];//菜单ID
            if (menuId == null)
            {
                string sessionMenuId = (string)Session["MenuId"];//菜单ID
                if (sessionMenuId == null)
                {//用户已过期，请重新登录！
                    // With no menu id anywhere, the manager is logged out and nothing is bound.
                    ManagerLogin.Out();
                    return;
                }
                menuId = sessionMenuId;
            }
            // Only 1 to 30 digits pass; the id is then formatted straight into the filter strings
            // below, and anything else returns with the controls left empty.
            if (!Strings.RegexValid(menuId, "^[0-9]{1,30}$"))
            {
                return;
            }
            DbFactory objDbfactory = new DbFactory();
            IDb objDb = objDbfactory.DriverDb();
            objDb.Open();
            DataRow drMenu = objDb.TopRow("MenuName,FileName,MenuId", "menu", string.Format("MenuId={0}", menuId), "");
            // When no setup row exists for this menu, one is created from the menu's name, file
            // name, id and the current site language, so the read that follows always finds a row.
            int sum = objDb.Scalar("count(MessageConfigId)", "MessageConfig", string.Format("MenuId={0}", menuId));
            if (sum < 1)
            {
                // Each entry gives a column name, its value, a database type name and a size.
                string[,] arrFile ={
								{"MenuName",(string)drMenu["MenuName"],"NVarChar","32"},
								{"FileName",(string)drMenu["FileName"],"NVarChar","32"},
                                {"MenuId",menuId,"int","0"},
                                {"SiteLanguage",SiteInfo.SiteLanguage(),"int","0"}                    
								};
                objDb.Insert("MessageConfig", arrFile);
            }
            // Read again after any insert, so a new row's MessageConfigId and stored slot values
            // come back too.
            DataRow dr = objDb.TopRow("*", "MessageConfig", string.Format("MenuId={0}", menuId), "");
            objDb.Close();
            // The hidden field carries the row key to Save_Click, which updates by it rather than
            // by menu.
            MessageConfigId.Value = (string)dr["MessageConfigId"];
            // Row values are cast to string throughout, so numbers and bit flags are parsed from
            // their text form.
            int fieldNum = Convert.ToInt32((string)dr["FieldNum"]);
            FieldNum.SelectedValue = fieldNum.ToString();
            Secrecy.SelectedValue = (string)dr["Secrecy"];
            // Only the first fieldNum slots are filled; with FieldNum "3", Field0 to Field2 get
            // values and the other controls are left as they were.
            for (int i = 0; i < fieldNum; i++)
            {
                string _field = (string)dr["Field" + i.ToString()];
                // Controls are found by name under the parent of the slot-0 control, so every
                // numbered control must sit in that same container.
                TextBox field = (TextBox)Field0.Parent.FindControl("Field" + i.ToString());
                field.Text = _field;

                // Bit columns come back as text such as "True" or "False", which Convert.ToBoolean
                // parses.
                bool _required = Convert.ToBoolean((string)dr["Required" + i.ToString()]);
                CheckBox required = (CheckBox)Required0.Parent.FindControl("Required" + i.ToString());
                required.Checked = _required;

                string _regularExpression = (string)dr["RegularExpression" + i.ToString()];
                TextBox regularExpression = (TextBox)RegularExpression0.Parent.FindControl("RegularExpression" + i.ToString());
                regularExpression.Text = _regularExpression;

                string _regularExpressionMsg = (string)dr["RegularExpressionMsg" + i.ToString()];
                // The message boxes are looked up under RegularExpression0's parent, like the
                // pattern boxes.
                TextBox regularExpressionMsg = (TextBox)RegularExpression0.Parent.FindControl("RegularExpressionMsg" + i.ToString());
                regularExpressionMsg.Text = _regularExpressionMsg;
            }
            // Later requests read these session values: Save_Click reads MenuId, and the order
            // page reads MenuId and MenuName.
            Session["MenuName"] = (string)drMenu["MenuName"];
			Session["FileName"] = (string)drMenu["FileName"];
			Session["MenuId"] = (string)drMenu["MenuId"];
			MenuName.Text = (string)drMenu["MenuName"];
            // Lets client script show or hide slot rows when the count changes.
            FieldNum.Attributes.Add("onchange", "attributeTrShow(this)");
        }

        //修改操作
        protected void Save_Click(object sender, EventArgs e)
        {

            // IsValid includes CustomValidator1's result, so nothing is saved while a shown label
            // is blank.
            if (Page.IsValid)
            {
                string menuId = (string)Session["MenuId"];//菜单ID
                if (menuId == null)
                {//用户已过期，请重新登录！
                    ManagerLogin.Out();
                }
                // The hidden id must be digits, because it becomes the update filter.
                if (!Strings.RegexValid(MessageConfigId.Value, "^[0-9]{1,30}$"))
                {
                    return;
                }
                int fieldNum = Convert.ToInt32(FieldNum.SelectedValue);

                string[] _field = new string[15];
                bool[] _required = new bool[15];
                string[] _regularExpression = new string[15];
                string[] _regularExpressionMsg = new string[15];
                // All 15 slots are written so that slots past the count are cleared. Cutting the
                // count from 5 to 3 stores "" and false for slots 3 and 4.
                for (int i = 0; i < 15; i++)
                {

                    TextBox field = (TextBox)Field0.Parent.FindControl("Field" + i.ToString());
                    CheckBox required = (CheckBox)Required0.Parent.FindControl("Required" + i.ToString());
                    TextBox regularExpression = (TextBox)RegularExpression0.Parent.FindControl("RegularExpression" + i.ToString());
                    TextBox regularExpressionMsg = (TextBox)RegularExpression0.Parent.FindControl("RegularExpressionMsg" + i.ToString());
                    if (i < fieldNum)
                    {
                        _field[i] = field.Text;
                        _required[i] = required.Checked;
                        _regularExpression[i] = regularExpression.Text;
                        _regularExpressionMsg[i] = regularExpressionMsg.Text;
                    }
                    else
                    {
                        _field[i] = "";
                        _required[i] = false;
                        _regularExpression[i] = "";
                        _regularExpressionMsg[i] = "";
                    }
                }

                DbFactory objDbfactory = new DbFactory();
                IDb objDb = objDbfactory.DriverDb();
                objDb.Open();
                // One entry per table column; a bool's ToString gives "True" or "False" for the
                // bit columns.
                string[,] arrFile ={
								{"FieldNum",FieldNum.SelectedValue,"int","0"},
								{"Secrecy",Secrecy.SelectedValue,"int","0"},
								{"Field0",_field[0],"NVarChar","0"},
								{"Field1",_field[1],"NVarChar","0"},
								{"Field2",_field[2],"NVarChar","0"},
								{"Field3",_field[3],"NVarChar","0"},
								{"Field4",_field[4],"NVarChar","0"},
								{"Field5",_field[5],"NVarChar","0"},
								{"Field6",_field[6],"NVarChar","0"},
								{"Field7",_field[7],"NVarChar","0"},
								{"Field8",_field[8],"NVarChar","0"},
								{"Field9",_field[9],"NVarChar","0"},
								{"Field10",_field[10],"NVarChar","0"},
								{"Field11",_field[11],"NVarChar","0"},
								{"Field12",_field[12],"NVarChar","0"},
								{"Field13",_field[13],"NVarChar","0"},
								{"Field14",_field[14],"NVarChar","0"},
								{"Required0",_required[0].ToString(),"bit","0"},
								{"Required1",_required[1].ToString(),"bit","0"},
								{"Required2",_required[2].ToString(),"bit","0"},
								{"Required3",_required[3].ToString(),"bit","0"},
								{"Required4",_required[4].ToString(),"bit","0"},
								{"Required5",_required[5].ToString(),"bit","0"},
								{"Required6",_required[6].ToString(),"bit","0"},
								{"Required7",_required[7].ToString(),"bit","0"},
								{"Required8",_required[8].ToString(),"bit","0"},
								{"Required9",_required[9].ToString(),"bit","0"},
								{"Required10",_required[10].ToString(),"bit","0"},
								{"Required11",_required[11].ToString(),"bit","0"},
								{"Required12",_required[12].ToString(),"bit","0"},
								{"Required13",_required[13].ToString(),"bit","0"},
								{"Required14",_required[14].ToString(),"bit","0"},
								{"RegularExpression0",_regularExpression[0],"NVarChar","0"},
								{"RegularExpression1",_regularExpression[1],"NVarChar","0"},
								{"RegularExpression2",_regularExpression[2],"NVarChar","0"},
								{"RegularExpression3",_regularExpression[3],"NVarChar","0"},
								{"RegularExpression4",_regularExpression[4],"NVarChar","0"},
								{"RegularExpression5",_regularExpression[5],"NVarChar","0"},
								{"RegularExpression6",_regularExpression[6],"NVarChar","0"},
								{"RegularExpression7",_regularExpression[7],"NVarChar","0"},
								{"RegularExpression8",_regularExpression[8],"NVarChar","0"},
								{"RegularExpression9",_regularExpression[9],"NVarChar","0"},
								{"RegularExpression10",_regularExpression[10],"NVarChar","0"},
								{"RegularExpression11",_regularExpression[11],"NVarChar","0"},
								{"RegularExpression12",_regularExpression[12],"NVarChar","0"},
								{"RegularExpression13",_regularExpression[13],"NVarChar","0"},
								{"RegularExpression14",_regularExpression[14],"NVarChar","0"},
								{"RegularExpressionMsg0",_regularExpressionMsg[0],"NVarChar","0"},
								{"RegularExpressionMsg1",_regularExpressionMsg[1],"NVarChar","0"},
								{"RegularExpressionMsg2",_regularExpressionMsg[2],"NVarChar","0"},
								{"RegularExpressionMsg3",_regularExpressionMsg[3],"NVarChar","0"},
								{"RegularExpressionMsg4",_regularExpressionMsg[4],"NVarChar","0"},
								{"RegularExpressionMsg5",_regularExpressionMsg[5],"NVarChar","0"},
								{"RegularExpressionMsg6",_regularExpressionMsg[6],"NVarChar","0"},
								{"RegularExpressionMsg7",_regularExpressionMsg[7],"NVarChar","0"},
								{"RegularExpressionMsg8",_regularExpressionMsg[8],"NVarChar","0"},
								{"RegularExpressionMsg9",_regularExpressionMsg[9],"NVarChar","0"},
								{"RegularExpressionMsg10",_regularExpressionMsg[10],"NVarChar","0"},
								{"RegularExpressionMsg11",_regularExpressionMsg[11],"NVarChar","0"},
								{"RegularExpressionMsg12",_regularExpressionMsg[12],"NVarChar","0"},
								{"RegularExpressionMsg13",_regularExpressionMsg[13],"NVarChar","0"},
								{"RegularExpressionMsg14",_regularExpressionMsg[14],"NVarChar","0"}
								};
                objDb.Update("MessageConfig", arrFile, string.Format("MessageConfigId={0}", MessageConfigId.Value));
                objDb.Close();
                Msg.Text = "配置更新成功！";
                Msg.Visible = true;
                // Binding again shows what was stored. Msg stays visible, because Page_Load hid it
                // before this handler set it.
                Bind();
            }
        }

        /// <summary>
        /// Fails when any label within the selected count is empty after trimming, which makes
        /// Page.IsValid false in Save_Click.
        /// </summary>
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            args.IsValid = true;
            // The bound is read from the dropdown on each pass, so it follows the count just
            // posted.
            for (int i = 0; i < Convert.ToInt32(FieldNum.SelectedValue); i++)
            {
                TextBox field = (TextBox)Field0.Parent.FindControl("Field" + i.ToString());
                string _text = field.Text.Trim();
                if (_text == null || _text == "")
                {
                    args.IsValid = false;
                    // Setting i to 15 ends the scan at the first blank label, since 15 is the slot
                    // count used throughout.
                    i = 15;
                }
            }
        }
    }
}
