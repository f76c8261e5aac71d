/*
 * Edits one vote record. On first load, Bind loads it by the VoteId query value and shows its
 * pipe-separated option labels and values one per line. Edit_Click turns the text boxes back into
 * pipe lists, makes the value list the same length as the label list, and updates the row whose id
 * Bind put into ShowVoteId.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;
using CBMD5;

namespace PelleTro.ERP.Web.admin
{
    public class VoteEdit :System.Web.UI.Page
    {
        protected Label Msg;
        protected Label ShowVoteId;
        protected TextBox VoteTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RadioButtonList TypeList;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RadioButtonList LockedList;
        protected TextBox LabelStr;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox ValueStr;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected Button Edit;

        //设置页标题
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "示例CWMS后台管理";
            // Msg is hidden on every load, and Bind or Edit_Click shows it again on the request
            // that needs it.
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
        }

        protected void Bind()
        {
            string voteid = Request.QueryString["VoteId"];
            int voteIdNumber;
            // A missing or non-numeric VoteId shows a link back to the vote list and disables
            // Edit, so no update can be posted without an id.
            if (voteid == null || !int.TryParse(voteid, out voteIdNumber))
            {
                ShowVoteId.Text = "→ <a href=\"VoteList.aspx\">请选择需编辑的投票</a>";
                Msg.Text = "→ <a href=\"VoteList.aspx\">请选择需编辑的投票</a>";
                Msg.CssClass = "errorMsg";
                Msg.Visible = true;
                Edit.Enabled = false;
            }
            else
            {
                DbFactory myFactory = new DbFactory();
                IDb myIDb = myFactory.DriverDb();
                myIDb.Open();
                

                DataRow datarow = myIDb.TopRow("Title,VoteId,Type,Locked,LabelStr,ValueStr", "vote", string.Format("voteId={0}",voteIdNumber), "");
                myIDb.Close();

                // ShowVoteId keeps the id across postbacks through view state, and Edit_Click uses
                // it as the update key.
                ShowVoteId.Text= (string)datarow["VoteId"];
                VoteTitle.Text = (string)datarow["Title"];                
                // Stored Type and Locked values are lowercased before selection, so the radio item
                // values must match in lower case.
                TypeList.SelectedValue=((string)datarow["Type"]).ToLower();
                LockedList.SelectedValue = ((string)datarow["Locked"]).ToLower();
                // Stored "A|B" appears as two lines, A and B.
                LabelStr.Text = ((string)datarow["LabelStr"]).Replace("|", "\r\n");
                ValueStr.Text = ((string)datarow["ValueStr"]).Replace("|", "\r\n");
            }
        }

        //编辑
        protected void Edit_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                int voteCount = 0;
                string labelstr;
                string valuestr;

                string labelText=LabelStr.Text;
                // Line breaks at the ends are dropped and inner CRLFs become pipes, so
                // "A\r\nB\r\nC\r\n" gives "A|B|C" and a voteCount of 3.
                labelstr = labelText.Trim(new char[] { '\n', '\r' }).Replace("\r\n","|");
                string[] labels= labelstr.Split('|');
                voteCount = labels.Length;
                labelstr= string.Join("|",labels);
                 
                
                string valueText=ValueStr.Text;
                valuestr = valueText.Trim(new char[] { '\n', '\r' }).Replace("\r\n", "|");
                string[] values=valuestr.Split('|');
                // Values are cut or padded to voteCount. With 3 labels, "5\r\n7" gives "5|7" and
                // then "5|7|0", while "1|2|3|4" gives "1|2|3".
                valuestr = string.Join("|", values, 0, Math.Min(voteCount, values.Length));
                for (int i = values.Length; i < voteCount; i++)
                {
                    valuestr += "|0";
                }
             
                DbFactory myFactory = new DbFactory();
                IDb myIDb = myFactory.DriverDb();
                myIDb.Open();

                // VoteNum stores the label count, so it always agrees with the number of entries
                // in LabelStr and ValueStr.
                string[,] voteFields ={{ "Title", VoteTitle.Text, "NVarChar","32" },
                                               { "VoteNum", voteCount.ToString(), "int","0" }, 
                                               { "Type", TypeList.SelectedValue, "bit","0" },
                                               { "Locked", LockedList.SelectedValue, "bit","0" }, 
                                               { "LabelStr",labelstr, "NText","0" }, 
                                               { "ValueStr",valuestr, "NText","0" } };

                myIDb.Update("Vote",voteFields, string.Format("VoteId ={0}",ShowVoteId.Text));
                myIDb.Close();
                Msg.Text = "投票更新成功！";
                Msg.Visible=true;
            }
        }
  
    }
}
