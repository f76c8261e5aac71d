/*
 * Runs the single poll selected by VoteId. Visitors who have not voted in this session get a
 * check-box or radio list built from the poll's labels; those who have voted see counts and
 * percentages. Labels and counts are stored as pipe-separated strings in the vote row and matched
 * by position. A session flag keyed on the vote id marks a vote: VoteValidate reads it,
 * VoteButton_Click sets it after adding one to each chosen count, and ShowButton shows results
 * without voting.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.Data;
namespace PelleTro.ERP.Web.Controls
{
    /// <summary>
    /// 投票模块
    /// </summary>
    public partial class VoteModule : System.Web.UI.UserControl
    {
        /// <summary>
        /// The id is kept as text and pasted into the queries and the session key, which for "7" is
        /// 7vote.
        /// </summary>
        protected string _voteId = "0";
    
        protected void Page_Load(object sender, EventArgs e)
        {
            // The vote list is rebuilt on every request, postbacks included, so VoteList exists
            // when the validator and the click handler look it up.
            if (!VoteValidate())
            {
                //未投过票
                VotePanelBind();
            }
            else
            {
                //已投票
                ShowPanelBind();
            }
            
        }
        /// <summary>
        ///  绑定TitlePanel
        /// </summary>
        protected void VotePanelBind()
        {
            ShowPanel.Visible = false;
            VotePanel.Visible = true;
            DbFactory df = new DbFactory();
            IDb db = df.DriverDb();
            db.Open();
            DataRow dr = db.TopRow("Title,VoteId,Type,Locked,LabelStr,ValueStr", "vote",
                        string.Format("voteId={0}",_voteId), "");
            if (dr == null)
            {
                // When no poll row exists, both buttons are hidden and the panel shows no list.
                VoteButton.Visible = false;
                ShowButton.Visible = false;
                db.Close();
            }
            else
            {
                db.Close();
                VoteTitle.Text = (string)dr["Title"];
                //投票内容类型:true-复选框 false-单选框
                LabelStr.Value = (string)dr["LabelStr"];
                ValueStr.Value = (string)dr["ValueStr"];
                // Type and Locked are stored as text; Convert.ToBoolean accepts "True" or "False"
                // in any letter case and throws on any other value.
                bool isMultiSelect =Convert.ToBoolean((string)dr["Type"]);                
                //投票是否锁定
                bool locked = Convert.ToBoolean((string)dr["Locked"]);
                //分离LabelStr
                string[] labels = LabelStr.Value.Split('|');
                // A locked poll still shows its list, but the button is disabled and shows the
                // locked text.
                if (locked)
                {
                    VoteButton.Enabled = !locked;
                    VoteButton.Text = GetLocalResourceObject("VoteButton.Locked").ToString();
                }
                if (isMultiSelect)
                {
                    //复选框
                    CheckBoxList voteList = new CheckBoxList();
                    voteList.DataSource = labels;
                    voteList.DataBind();
                    // The fixed ID lets FindControl and the posted selection find this list.
                    // Because it is added during Load, ASP.NET applies its posted values in the
                    // second postback-data pass that runs after Load.
                    voteList.ID = "VoteList";
                    voteList.CssClass = "voteList";
                    voteList.ValidationGroup = "Vote";
                    voteList.RepeatDirection = RepeatDirection.Vertical;//垂直
                    voteList.RepeatLayout = RepeatLayout.Flow;//仅输出需要的HTML元素
                    VoteListPlaceHolder.Controls.Add(voteList);
                }
                else
                {
                    //单选框
                    RadioButtonList voteList = new RadioButtonList();
                    voteList.DataSource = labels;
                    voteList.DataBind();
                    voteList.ID = "VoteList";
                    voteList.CssClass = "voteList";
                    voteList.ValidationGroup = "Vote";
                    voteList.RepeatDirection = RepeatDirection.Vertical;//垂直
                    voteList.RepeatLayout = RepeatLayout.Flow;//仅输出需要的HTML元素
                    VoteListPlaceHolder.Controls.Add(voteList);
                }
            }
        }

        /// <summary>
        /// 绑定投票结果数据
        /// </summary>
        protected void ShowPanelBind()
        {
            ShowPanel.Visible = true;
            VotePanel.Visible = false;
            DbFactory df = new DbFactory();
            IDb db = df.DriverDb();
            db.Open();
            DataRow dr = db.TopRow("Title,VoteId,LabelStr,ValueStr", "vote",
                        string.Format("voteId={0}", _voteId), "");
            db.Close();
            //数据编号
            EditId.Value = (string)dr["VoteId"];
            ShowTitle.Text = string.Format("{0}<span class=\"voteMsg\">[{1}]</span>", (string)dr["Title"],VoteMsg());
            //投票内容
            string[] LabArr = ((string)(dr["LabelStr"])).Split('|');
            string[] ValArr = ((string)(dr["ValueStr"])).Split('|');
            int[] voteCounts = new int[ValArr.Length];
            int TotalCount=0;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < ValArr.Length; i++)
            {
                // For example, ValueStr "2|1|1" gives counts 2, 1 and 1 and a total of 4.
                voteCounts[i] = Convert.ToInt32(ValArr[i]);
                TotalCount += voteCounts[i];
            }
            //绘制html表单并绑定数据
            for (int i = 0; i < ValArr.Length; i++)
            {
                // Without the zero check, 0 * 100f / 0 would give NaN; with the counts above, the
                // shares are 50.0, 25.0 and 25.0.
                float Percent = TotalCount == 0 ? 0f : voteCounts[i] * 100f / TotalCount;
                // With labels "A|B|C", the first line reads A[2 followed by the Vote.Unit
                // text;50.0%].
                sb.AppendFormat("<li>{0}<span>[{1}{3};{2}%]</span></li>\n",
                    LabArr[i], voteCounts[i].ToString(), Percent.ToString("0.0"),GetLocalResourceObject("Vote.Unit"));
            }
            ShowVoteList.Text = string.Format("<ul>\n{0}</ul>\n", sb.ToString());
        }
        /// <summary>
        /// 投票编号
        /// </summary>
        public string VoteId
        {
            get { return _voteId; }
            set
            {
                _voteId = value;
                // The id is also copied into the EditId hidden field, so the page carries it
                // between requests.
                EditId.Value = value;
            }
        }
        /// <summary>
        /// 投票按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void VoteButton_Click(object sender, EventArgs e)
        {
            // Page.IsValid needs the button's validation to have run for this postback. Checking
            // the session flag again stops a second vote from the same session.
            if (Page.IsValid && !VoteValidate())
            {
                //用户之前没有投票
                DbFactory df = new DbFactory();
                IDb db = df.DriverDb();
                db.Open();
                int editId;
                // A vote id that cannot be parsed becomes 0 for the lookup and the update.
                int.TryParse(_voteId, out editId);
                DataRow dr = db.TopRow("ValueStr", "vote", string.Format("voteId={0}", editId), "");
                if (dr != null)
                {
                    //投票前票数集合
                    string[] ValArr = ((string)dr["ValueStr"]).Split('|');
                    //读取投票数据控件 投票列表控件为VoteList
                    ListControl voteList =(ListControl)VoteListPlaceHolder.FindControl("VoteList");
                    // The loop stops at the shorter of the item list and the count list. For
                    // example, counts "2|1|1" with the second and third items checked become
                    // "2|2|2".
                    for (int i = 0; i < voteList.Items.Count && i < ValArr.Length; i++)
                    {
                        //有选择则+1
                        if (voteList.Items[i].Selected == true)
                        {
                            ValArr[i] = (Convert.ToInt32(ValArr[i]) + 1).ToString();
                        }
                    }
                    //转换为字符串类型
                    string NewValStr = string.Join("|", ValArr);
                    //更新该数据库
                    string[,] StrNameValue = new string[,] { { "ValueStr", NewValStr, "NText", "0" } };
                    db.Update("Vote", StrNameValue, string.Format("VoteId ={0}", editId));
                }
                db.Close();
                // The flag is set after the update, and also when no poll row was found, so the
                // list is not offered again in this session.
                Session[_voteId + "vote"] = "1";

            }
            //加载数据
            ShowPanelBind();
        }
        protected bool VoteValidate()
        {
            //检测当前用户是否参加过该场投票
            if (Session[_voteId + "vote"]==null)
            {
                return false;
            }
            return true;
        }
        protected string VoteMsg()
        {
            // Visitors who have voted get the Msg0 text; those viewing through ShowButton without
            // voting get Msg1.
            if (VoteValidate())
            {
                return GetLocalResourceObject("VoteButton.Msg0").ToString();
            }
            else
            {
                return GetLocalResourceObject("VoteButton.Msg1").ToString();
            }
        }
        protected void VoteListCustom_ServerValidate(object source, ServerValidateEventArgs args)
        {
            ListControl voteList = (ListControl)VoteListPlaceHolder.FindControl("VoteList");
            // SelectedIndex is -1 when nothing is chosen; for a CheckBoxList it is the first
            // checked index, so any selection passes.
            if (voteList.SelectedIndex < 0)
            {
                args.IsValid = false;
            }
            else
            {
                args.IsValid = true;
            }
        }
        protected void ShowButton_Click(object sender, EventArgs e)
        {
            ShowPanelBind();
        }
    }
}
