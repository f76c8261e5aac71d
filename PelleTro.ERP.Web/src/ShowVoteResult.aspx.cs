/*
 * Shows the tallies of one vote, picked by the id query string, as a title plus a list of options
 * with counts and percentages. Page_Load binds the display on first load, but only when both
 * Validate checks pass, and otherwise redirects to message.htm. The vote row stores labels and
 * counts as pipe-separated strings that are read side by side by index. The title's bracketed
 * message depends on whether the session holds a key for this vote.
 */
using System;
using System.Data;
using System.Web;
using PelleTro.ERP.Data;
using System.Web.Configuration;
using System.Text;

namespace PelleTro.ERP.Web
{
    public partial class ShowVoteResult : BasePage
    {
        /// <summary>
        /// Convert.ToInt32 of a missing id (null) gives 0. A non-numeric id throws while the page
        /// is being created.
        /// </summary>
        private int _voteId = Convert.ToInt32(HttpContext.Current.Request.QueryString["id"]);    //问卷ID

        protected void Page_Load(object sender, EventArgs e)
        {
            Validate validate = new Validate();
            if (validate.validateC() && validate.validateD())
            {
                if (!IsPostBack) ShowPanelBind();
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }

        protected void ShowPanelBind()
        {
            DbFactory dBFactory = new DbFactory();
            IDb iDb = dBFactory.DriverDb();
            iDb.Open();
            DataRow drVote = iDb.TopRow("Title,VoteId,LabelStr,ValueStr", "vote", string.Format("voteId={0}", _voteId), ""); //投票案记录
            iDb.Close();

            ShowTitle.Text = string.Format("{0}<span class=\"voteMsg\">[{1}]</span>", (string)drVote["Title"], VoteMsg());

            // Labels are indexed by the value positions below, so LabelStr needs at least as many
            // entries as ValueStr.
            string[] labels = ((string)drVote["LabelStr"]).Split('|');    //标签选项
            string[] valStr = ((string)drVote["ValueStr"]).Split('|');      //值选项
            int[] valueList = new int[valStr.Length];
            int totalVotes = 0;
            StringBuilder VoteListBuilder = new StringBuilder();
            
            //计算总点击数计算公式
            for (int i = 0; i < valStr.Length; i++)
            {
                // For example, "3|1" yields the counts 3 and 1 and a total of 4.
                valueList[i] = Convert.ToInt32(valStr[i]);
                totalVotes += valueList[i];
            }

            for (int i = 0; i < valStr.Length; i++)
            {
                // With votes 3 and 1 the total is 4, giving 75.0 and 25.0. A zero total shows 0
                // for every option.
                float percent = totalVotes == 0 ? 0f : (float)valueList[i] * 100 / totalVotes;
                // The {3} unit text follows the count, so the example above renders "[3票;75.0%]".
                VoteListBuilder.AppendFormat("<li>{0}<span>[{1}{3};{2}%]</span></li>\n", labels[i], valueList[i].ToString() , percent.ToString("0.0"),"票");
            }

            ShowVoteList.Text = string.Format("<ul>\n{0}</ul>\n", VoteListBuilder.ToString());

        }

        protected bool VoteValidate()
        {
            // The session key is the vote id followed by "vote", so id 7 uses "7vote".
            if (Session[_voteId + "vote"] == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the VoteButton1 resource when that session key exists, and VoteButton2
        /// otherwise.
        /// </summary>
        protected string VoteMsg()
        {
            if (VoteValidate())
            {
                return this.GetGlobalResourceObject("WebResourcesGlobal", "VoteButton1").ToString();
            }
            else
            {
                return this.GetGlobalResourceObject("WebResourcesGlobal", "VoteButton2").ToString();
            }
        }
    }
}
