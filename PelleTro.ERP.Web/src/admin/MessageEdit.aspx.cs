/*
 * Admin page that shows one visitor message for a menu and lets a manager answer it or switch its
 * audited flag. Bind needs MenuId in session, otherwise it calls ManagerLogin.Out, and MessageId
 * in the query string. It loads the menu's MessageConfig row, which names up to 15 custom fields
 * and how many are used, and the Message row, then fills the labels and the two FCKeditor boxes.
 * Edit_Click stores the answer, its time and the IsAnswer flag, while the two link buttons set
 * IsAuditing and call Bind again so the labels show the new state. All three handlers pick the
 * message by the id Bind displayed in ShowMessageId.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;
using System.Data.SqlClient;
using PelleTro.AdminUrl.BLL;


namespace PelleTro.ERP.Web.admin
{
    public class MessageEdit : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected System.Web.UI.WebControls.HyperLink MessageLink;
        protected System.Web.UI.WebControls.Label Msg;
        protected System.Web.UI.WebControls.Label MenuName;
        protected System.Web.UI.WebControls.Label ShowMessageId;
        protected System.Web.UI.WebControls.Label IsAuditingLabe;
        protected System.Web.UI.WebControls.LinkButton AuditingLinkButton;
        protected System.Web.UI.WebControls.LinkButton NoAuditingLinkButton;
        protected System.Web.UI.WebControls.Label IsAnswerLabe;
        protected System.Web.UI.WebControls.Label MessageTitle;
        /// <summary>
        /// FieldName0..14 and Field0..14 are looked up by id in Bind, so these ids must keep this
        /// numbering.
        /// </summary>
        protected System.Web.UI.WebControls.Label FieldName0;
        protected System.Web.UI.WebControls.Label Field0;
        protected System.Web.UI.WebControls.HiddenField FieldNum;
        protected System.Web.UI.WebControls.Label FieldName1;
        protected System.Web.UI.WebControls.Label Field1;
        protected System.Web.UI.WebControls.Label FieldName2;
        protected System.Web.UI.WebControls.Label Field2;
        protected System.Web.UI.WebControls.Label FieldName3;
        protected System.Web.UI.WebControls.Label Field3;
        protected System.Web.UI.WebControls.Label FieldName4;
        protected System.Web.UI.WebControls.Label Field4;
        protected System.Web.UI.WebControls.Label FieldName5;
        protected System.Web.UI.WebControls.Label Field5;
        protected System.Web.UI.WebControls.Label FieldName6;
        protected System.Web.UI.WebControls.Label Field6;
        protected System.Web.UI.WebControls.Label FieldName7;
        protected System.Web.UI.WebControls.Label Field7;
        protected System.Web.UI.WebControls.Label FieldName8;
        protected System.Web.UI.WebControls.Label Field8;
        protected System.Web.UI.WebControls.Label FieldName9;
        protected System.Web.UI.WebControls.Label Field9;
        protected System.Web.UI.WebControls.Label FieldName10;
        protected System.Web.UI.WebControls.Label Field10;
        protected System.Web.UI.WebControls.Label FieldName11;
        protected System.Web.UI.WebControls.Label Field11;
        protected System.Web.UI.WebControls.Label FieldName12;
        protected System.Web.UI.WebControls.Label Field12;
        protected System.Web.UI.WebControls.Label FieldName13;
        protected System.Web.UI.WebControls.Label Field13;
        protected System.Web.UI.WebControls.Label FieldName14;
        protected System.Web.UI.WebControls.Label Field14;
        protected System.Web.UI.WebControls.HyperLink MemberHyperLink;
        protected System.Web.UI.WebControls.Label AddIp;
        protected System.Web.UI.WebControls.Label AddTime;
        protected FredCK.FCKeditorV2.FCKeditor MessageContent;
        protected FredCK.FCKeditorV2.FCKeditor Answer;
        protected System.Web.UI.WebControls.Button Edit;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "示例CWMS后台管理";
            // Msg starts hidden with the error style on each request; postbacks switch it to the
            // plain style so a handler's success text shows as a normal message.
            Msg.CssClass = "errorMsg";
            Msg.Visible = false;
            // Bind runs only on first load, so the answer typed into the editor is not overwritten
            // before Edit_Click reads it.
            if (!IsPostBack)
            {
                Bind();
            }
            else
            {
                Msg.CssClass = "msg";
            }
        }
        protected void Bind()
        {
            String MenuId = (String)Session["MenuId"];
            String FileName = (String)Session["FileName"];
            String SessionMenuName = (String)Session["MenuName"];
            // Without a menu in session ManagerLogin.Out is called and nothing is bound.
            if (MenuId == null)
            {
                ManagerLogin.Out(); return;
            }
            // Back link to the message list of the same menu.
            MessageLink.NavigateUrl = "Message.aspx?menuId=" + MenuId;//返回列表

            MenuName.Text = SessionMenuName;//菜单列表

            String MessageId = Request.QueryString["MessageId"];
            // Without a MessageId the page shows a link back to the list and disables Edit so
            // nothing can be saved.
            if (MessageId == null)
            {
                ShowMessageId.Text = "→ <a href=\"MessageList.aspx\">请选择需回复的反馈</a>";
                Msg.Text = "→ <a href=\"MessageList.aspx\">请选择需回复的反馈</a>";
                Msg.CssClass = "errorMsg";
                Msg.Visible = true;
                Edit.Enabled = false;
                return;
            }

            

            DbFactory Fact;
            IDb Db;
            Fact = new DbFactory();
            Db = Fact.DriverDb();
            Db.Open();

            // Both ids go through SqlParameters; TopRow returns null when nothing matches, as the
            // check on dr below relies on.
            SqlParameter[] parameter ={  
                new SqlParameter("@MenuId", MenuId)
            };
            SqlParameter[] parametermessage ={  
                new SqlParameter("@MessageId", MessageId)  
            };

            // FieldNum says how many of Field0..Field14 are in use, and each FieldN holds that
            // field's caption.
            DataRow drConfig = Db.TopRow("MessageConfigId,FieldNum,Field0,Field1,Field2,Field3,Field4,Field5,Field6,Field7,Field8,Field9,Field10,Field11,Field12,Field13,Field14", "MessageConfig"
                , "MenuId=@MenuId", parameter, "");
            DataRow dr = Db.TopRow("MemberId,IsAuditing,IsAnswer,Title,AddIp,AddTime,MessageId,MessageContent,Answer,Field0,Field1,Field2,Field3,Field4,Field5,Field6,Field7,Field8,Field9,Field10,Field11,Field12,Field13,Field14", "Message"
                , "MessageId=@MessageId", parametermessage, "");
            Db.Close();
            // A missing message gets the same back link and disabled Edit; Msg keeps the error
            // style set in Page_Load.
            if (dr == null)
            {
                Msg.Text = "→ <a href=\"MessageList.aspx\">请选择需回复的反馈</a>";
                Msg.Visible = true;
                Edit.Enabled = false;
                return;
            }

            // The cast means TopRow hands these columns back as text, and Convert.ToBoolean then
            // needs "True" or "False" in any letter case.
            if (Convert.ToBoolean((string)dr["IsAuditing"]) == true)
            {
                IsAuditingLabe.Text = "已审核";
            }
            else
            {
                IsAuditingLabe.Text = "未审核";
            }

            if (Convert.ToBoolean((string)dr["IsAnswer"]) == true)
            {
                IsAnswerLabe.Text = "已回复";
            }
            else
            {
                IsAnswerLabe.Text = "未回复";
            }

            String MemberId = (String)dr["MemberId"];
            // MemberId "0" marks a guest, shown as text with no link; any other id links to
            // MemberEdit.aspx.
            if (MemberId == "0")
            {
                MemberHyperLink.Text = "游客";
            }
            else
            {
                MemberHyperLink.Text = "会员 [ID:" + MemberId + "]";
                MemberHyperLink.NavigateUrl = "MemberEdit.aspx?MemberId=" + MemberId;
            }
            // E.g. FieldNum 3 fills FieldName0..2 and Field0..2, and labels 3..14 keep their
            // markup text.
            Int32 FieldCount = Convert.ToInt32((string)drConfig["FieldNum"]);
            FieldNum.Value = FieldCount.ToString();
            for (int j = 0; j < FieldCount; j++)
            {
                String FieldName = (string)drConfig["Field" + j.ToString()];
                String Field;
                try
                {
                    // A value that cannot be cast to string, such as a database null, is shown as
                    // "-".
                    Field = (string)dr["Field" + j.ToString()];
                }
                catch
                {
                    Field = "-";
                }

                // Labels are found by id from the container holding FieldName0 and Field0, so each
                // numbered label must sit in that same container.
                Label FieldNameLabel = (Label)FieldName0.Parent.FindControl("FieldName" + j.ToString());
                Label FieldLabel = (Label)Field0.Parent.FindControl("Field" + j.ToString());
                // A null caption leaves the pair untouched; values are HTML-encoded, captions are
                // not.
                if (FieldName != null && Field != null)
                {
                    FieldNameLabel.Text = FieldName;
                    FieldLabel.Text = HttpUtility.HtmlEncode(Field);
                }
            }


            ShowMessageId.Text = (string)dr["MessageId"];
            // The title is encoded for the label, while content and answer go into the editors as
            // HTML.
            MessageTitle.Text = HttpUtility.HtmlEncode((string)dr["Title"]);
            MessageContent.Value = (string)dr["MessageContent"];
            // AddTime is shown as stored text, and CustomValidator1_ServerValidate parses this
            // label on postback, so a post only validates when it holds a readable date.
            AddTime.Text = (string)dr["AddTime"];
            AddIp.Text = (string)dr["AddIp"];
            Answer.Value = (string)dr["Answer"];//回复内容;
        }
        protected void Edit_Click(object sender, EventArgs e)
        {
            // Stops when any page validator failed, including the AddTime check below.
            if (!IsValid)
            {
                return;
            }
            
            String MenuId = (String)Session["MenuId"];
            String FileName = (String)Session["FileName"];
            String MenuName = (String)Session["MenuName"];
            if (MenuId == null)
            {
                ManagerLogin.Out(); return;
            }
            DbFactory Fact;
            IDb Db;
            Fact = new DbFactory();
            Db = Fact.DriverDb();
            Db.Open();
            // Saves the editor HTML as the answer, stamps AnswerTime with the server's local time
            // as text and sets IsAnswer.
            string[,] EditParameter ={  
                                {"Answer",Answer.Value,"NText","0"},
                                {"AnswerTime",DateTime.Now.ToString(),"DateTime","0"},
                                {"IsAnswer",true.ToString(),"Bit","0"}
                            };

            // The message is picked by ShowMessageId's text, which Bind filled from the row's
            // MessageId.
            Db.Update("Message", EditParameter, "MessageId =" + ShowMessageId.Text);
            Db.Close();
            Msg.Text = "反馈回复成功！";
            Msg.Visible = true;
        }
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            try
            {
                // Any parse failure, empty text included, marks the page invalid.
                DateTime time = Convert.ToDateTime(AddTime.Text);
                args.IsValid = true;
            }
            catch
            {
                args.IsValid = false;
            }
        }

        /// <summary>
        /// Sets IsAuditing and re-runs Bind so the status labels show the stored values; unsaved
        /// text in the Answer editor is replaced by the stored answer.
        /// </summary>
        protected void AuditingLinkButton_Click(object sender, EventArgs e)
        {
            String MenuId = (String)Session["MenuId"];
            String FileName = (String)Session["FileName"];
            String MenuName = (String)Session["MenuName"];
            if (MenuId == null)
            {
                ManagerLogin.Out(); return;
            }
            DbFactory Fact;
            IDb Db;
            Fact = new DbFactory();
            Db = Fact.DriverDb();
            Db.Open();
            string[,] EditParameter ={  
                                {"IsAuditing",true.ToString(),"Bit","0"}
                            };

            Db.Update("Message", EditParameter, "MessageId =" + ShowMessageId.Text);

            
            Db.Close();
            Msg.Text = "审核成功！";
            Msg.Visible = true;
            // Bind reads MessageId from the query string again, which a postback to the same URL
            // still carries.
            Bind();
        }

        /// <summary>
        /// Same steps as the audit handler, clearing IsAuditing instead.
        /// </summary>
        protected void NoAuditingLinkButton_Click(object sender, EventArgs e)
        {
            String MenuId = (String)Session["MenuId"];
            String FileName = (String)Session["FileName"];
            String MenuName = (String)Session["MenuName"];
            if (MenuId == null)
            {
                ManagerLogin.Out(); return;
            }
            DbFactory Fact;
            IDb Db;
            Fact = new DbFactory();
            Db = Fact.DriverDb();
            Db.Open();
            string[,] EditParameter ={  
                                {"IsAuditing",false.ToString(),"Bit","0"}
                            };


            Db.Update("Message", EditParameter, "MessageId =" + ShowMessageId.Text);


            Db.Close();
            Msg.Text = "取消审核成功！";
            Msg.Visible = true;
            Bind();
        }


}
}
