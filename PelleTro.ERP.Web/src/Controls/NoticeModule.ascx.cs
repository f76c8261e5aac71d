/*
 * Renders the newest notices for the current site language as an HTML list in the NoticeBox
 * literal on each page load. Bind reads up to _rowNum rows from the Notice table, newest first. It
 * then writes one list item per row, linking in the rewritten or the query-string form depending
 * on the URL rewriting setting, and showing the title cut to _Length and the add time in
 * _dateTimeFormat. The RowNum, TitleLength and DateTimeFormat properties let markup change those
 * three fields before Page_Load runs.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Common;
using System.Web.Configuration;
using System.Data.SqlClient;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.Controls
{
    public partial class NoticeModule : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {          
            // There is no IsPostBack check, so the list is rebuilt on every request.
            Bind();
        }
        protected void Bind()
        {
            DbFactory df = new DbFactory();
            IDb myDb = df.DriverDb();
            myDb.Open();
            // _rowNum is placed straight after TOP, and the AddTime DESC order makes those rows
            // the newest ones.
            DataTable noticeRowTable = myDb.DataTable("TOP "+_rowNum+" NoticeId,Title,AddTime", "Notice", "SiteLanguage=" + Website.GetLanguage(), "AddTime DESC");
            // The connection is closed before the loop, which reads only the filled DataTable.
            myDb.Close();
            StringBuilder strBuilder = new StringBuilder();
            for (int i = 0; i < noticeRowTable.Rows.Count; i++)
            {
                DataRow row = noticeRowTable.Rows[i];
                if (Website.IsURLRewriter())
                {
                    string url = VirtualPathUtility.ToAbsolute("~/");
                    // Placeholders: {0} id, {1} shortened title, {2} formatted date, {3} full
                    // title used as the tooltip, {4} language. For example, root "/", id 7 and
                    // language 2 give "/NoticeDatail7-2" followed by the postfix.
                    strBuilder.AppendFormat("<li><a href=\""+url+"NoticeDatail{0}-{4}"+Function.GetPostfixName()+"\" target=\"_blank\"  title=\"{3}\">{1}</a><span class=\"addTime\">{2}</span></li>\n", row["NoticeId"],
                       Strings.CutLenStr((string)row["Title"], _Length), Convert.ToDateTime(row["AddTime"]).ToString(_dateTimeFormat), row["Title"],Website.GetLanguage());
                }
                else
                {
                    // Same placeholders as above, but as a relative query-string link.
                    strBuilder.AppendFormat("<li><a href=\"NoticeDatail.aspx?Id={0}&Language={4}\" target=\"_blank\"  title=\"{3}\">{1}</a><span class=\"addTime\">{2}</span></li>\n", row["NoticeId"],
                        Strings.CutLenStr((string)row["Title"], _Length), Convert.ToDateTime(row["AddTime"]).ToString(_dateTimeFormat), row["Title"],Website.GetLanguage());
                }
            }
            // An empty table still produces an empty "<ul>" element.
            NoticeBox.Text = string.Format("<ul>\n{0}</ul>\n", strBuilder.ToString());
        }

        protected int _rowNum = 5;
        protected int _Length = 10;
        protected string _dateTimeFormat = "yyyy/MM/dd";
        protected string _cssClass;
        public string DateTimeFormat
        {
            get { return _dateTimeFormat; }
            set { _dateTimeFormat = value; }
        }
        public string RowNum
        {
            get { return _rowNum.ToString(); }
            // A non-numeric value is swallowed, so the previous count is kept (5 by default).
            set { try { _rowNum = Convert.ToInt32(value); } catch { } }
        }
        public string TitleLength
        {
            get { return _Length.ToString(); }
            set { try { _Length = Convert.ToInt32(value); } catch { } }
        }   
    }
}
