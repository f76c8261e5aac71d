/*
 * Admin page that adds a poll as a Vote row from a title, two radio choices and two multi-line
 * boxes: one option label per line and one starting count per line. Add_Click turns each box into
 * a |-separated string and takes the number of labels as VoteNum. It fits the counts to that
 * number by dropping extra ones or padding missing ones with 0, then inserts the row for the
 * current site language.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Data;

using System.Web.Services;
using System.Security.Permissions;
using PelleTro.AdminUrl.BLL;
using System.Data.SqlClient;

namespace PelleTro.ERP.Web.admin
{
    public class VoteAdd : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Msg;
        protected System.Web.UI.WebControls.TextBox VoteTitle;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RadioButtonList TypeList;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RadioButtonList LockedList;
        protected System.Web.UI.WebControls.TextBox LabelStr;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.TextBox ValueStr;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.Button Add;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Msg is hidden on each request and shown only after a successful insert.
            Msg.Visible = false;
            this.Page.Title = "示例CWMS后台管理";
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            if (!IsValid)
            {
                return;
            }
            int VoteNum=0;
            string LabelValueStr="";
            string VoteValueStr="";

            string text = LabelStr.Text;
            // Only CR and LF at the ends are trimmed, so spaces around lines stay; each inner CRLF
            // becomes the separator. E.g. "Yes\r\nNo\r\n" gives "Yes|No" and VoteNum 2.
            text = text.Trim(new char[2] { Convert.ToChar(10), Convert.ToChar(13) });
            text = text.Replace("\r\n", "|");
            string[] items = text.Split('|');
            VoteNum = items.Length;
            LabelValueStr = String.Join("|", items);

            text = ValueStr.Text;
            text = text.Trim(new char[2] { Convert.ToChar(10), Convert.ToChar(13) });
            text = text.Replace("\r\n", "|");
            items = text.Split('|');
            // E.g. three labels with counts "5\r\n2" give "5|2", and the loop pads it to "5|2|0";
            // with four counts only the first three are kept.
            VoteValueStr = String.Join("|", items, 0, Math.Min(VoteNum, items.Length));
            for (int i = items.Length; i < VoteNum; i++)
            {
                VoteValueStr += "|0";
            }

            DbFactory Fact = new DbFactory();
            IDb Db = Fact.DriverDb();
            Db.Open();
            // Type and Locked take the selected radio values as bits; Title carries a size of 32.
            string[,] InsertParameter ={
                                {"Title",VoteTitle.Text,"NVarChar","32"},
                                {"VoteNum",VoteNum.ToString(),"int","0"},
                                {"Type",TypeList.SelectedValue,"bit","0"},
                                {"Locked",LockedList.SelectedValue,"bit","0"},
                                {"LabelStr",LabelValueStr,"NText","0"},
                                {"ValueStr",VoteValueStr,"NText","0"},
                                {"SiteLanguage",SiteInfo.SiteLanguage(),"int","0"}
                            };
            Db.Insert("Vote", InsertParameter);
            Db.Close();
            Msg.Text = "投票添加成功！";
            Msg.Visible = true;
            // Only the title is cleared after saving; both option boxes keep their text.
            VoteTitle.Text = "";
        }

}
}
