/*
 * Shows login statistics for the current administrator. The manager name comes from the session,
 * or from the PelleTroWebSite cookie when the session value is null or empty. The matching manager
 * row is read once, and each column is cast to string into its label. The edit link carries the
 * row's ManagerId.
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
namespace PelleTro.ERP.Web.admin
{
    public class LoginInfo : System.Web.UI.Page
    {
        protected HyperLink AdministratorsInfo;
        protected Label ManagerName;
        protected Label LoginCount;
        protected Label AddTime;
        protected Label UpTime;
        protected Label LastLoginTime;
        protected Label LastLoginIP;
        protected Label LoginTime;
        protected Label LoginIP;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "星河CWMS后台管理";
            string managerName = (string)Session["managerName"];
            if(managerName == null || managerName == "")
            {
               HttpCookie siteCookie = HttpContext.Current.Request.Cookies["PelleTroWebSite"];
              // The cookie is read only if it exists; otherwise the name stays as the session gave
              // it.
              if (siteCookie != null)
              {
                  managerName = siteCookie["managerName"].ToString();
              }
            }
            if (managerName != null)
            {
                DbFactory factory = new DbFactory();
                IDb dbo = factory.DriverDb();
                dbo.Open();
                // Single quotes are doubled so the name stays inside the SQL literal. For example,
                // O'Neil becomes ManagerName='O''Neil'.
                DataRow dr = dbo.TopRow("ManagerId,ManagerName,PenName,AddTime,UpTime,LoginTime,LastLoginTime,LoginIP,LastLoginIP,LoginCount", "manager", string.Format("ManagerName='{0}'", managerName.Replace("'", "''")), "");
                // The connection can close right away because the row is already held in memory.
                dbo.Close();
                // Every field uses a direct (string) cast, so the row must exist and each listed
                // column must hold a string value.
                ManagerName.Text = (string)dr["ManagerName"];
                // The link passes ManagerId to AdministratorsInfo.aspx, whose ShowInfo reads it
                // from the request.
                AdministratorsInfo.NavigateUrl = "AdministratorsInfo.aspx?ManagerId=" + (string)dr["ManagerId"];
                LoginCount.Text = (string)dr["LoginCount"];
                AddTime.Text = (string)dr["AddTime"];
                UpTime.Text = (string)dr["UpTime"];
                LastLoginTime.Text = (string)dr["LastLoginTime"];
                LoginTime.Text = (string)dr["LoginTime"];
                LastLoginIP.Text = (string)dr["LastLoginIP"];
                LoginIP.Text = (string)dr["LoginIP"];
            }
        }
    }
}
