/*
 * Lets the admin choose which search categories of the current site language are shown. The
 * check-box list is filled once from searchcategory, with IsShow deciding each tick. Saving writes
 * IsShow 1 for ticked items and 0 for the rest.
 */
using System;
using System.Data;
using System.Collections;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.admin
{
    public partial class SearchCategory : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "星河CWMS后台管理";

            if (!IsPostBack)
            {
                BindData();
            }
        }

        protected void BindData()
        {
            DbFactory dbFactory = new DbFactory();
            IDb dbclient = dbFactory.DriverDb();
            dbclient.Open();
            DataTable dictList = dbclient.DataTable("*", "searchcategory", string.Format("SiteLanguage={0} ", SiteInfo.SiteLanguage()), "");

            for (int i = 0; i < dictList.Rows.Count; i++)
            {
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem();
                item.Value = dictList.Rows[i]["ID"].ToString();
                item.Text = dictList.Rows[i]["CategoryName"].ToString();
                cblCategory.Items.Add(item);

                // Items[i] is the item just added only because the list is filled on the first
                // request alone. Any IsShow other than 0 ticks it.
                if (Convert.ToInt32(dictList.Rows[i]["IsShow"]) != 0)
                {
                    cblCategory.Items[i].Selected = true;
                }
            }

            dbclient.Close();
        }

        protected void btnAdd_Click1(object sender, EventArgs e)
        {
            DbFactory dbFactory = new DbFactory();
            IDb dbclient = dbFactory.DriverDb();
            dbclient.Open();

            ArrayList listIds = new ArrayList();
            ArrayList listIdNots = new ArrayList();


            // Every item lands in exactly one of the two lists, so one save sets IsShow for every
            // listed category. Each condition also repeats the site language, so an ID is updated
            // only within the current language.
            for (int i = 0; i < cblCategory.Items.Count; i++)
            {
                if (cblCategory.Items[i].Selected)
                {
                    string condition = string.Format("ID={0} AND SiteLanguage={1}", Convert.ToInt32(cblCategory.Items[i].Value), SiteInfo.SiteLanguage());
                    listIds.Add(condition);
                }
                else
                {
                    string condition = string.Format("ID={0} AND SiteLanguage={1}", Convert.ToInt32(cblCategory.Items[i].Value), SiteInfo.SiteLanguage());
                    listIdNots.Add(condition);
                }
            }

            string[,] cellValues =
                  {
                        {"IsShow","1","int","0"}
                  };

            string[,] cellValueNots =
                  {
                        {"IsShow","0","int","0"}
                  };

            // Each call gets one condition per item. For example, ticked ID 3 and unticked ID 5
            // under language 1 give "ID=3 AND SiteLanguage=1" in the first list and "ID=5 AND
            // SiteLanguage=1" in the second.
            dbclient.Update("searchcategory", cellValues, listIds);
            dbclient.Update("searchcategory", cellValueNots, listIdNots);
            dbclient.Close();

            lbMessage.Text = "设置成功!";
            lbMessage.Visible = true;
        }
    }
}
