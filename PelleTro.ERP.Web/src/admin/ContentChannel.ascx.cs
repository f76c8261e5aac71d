/*
 * On first load, fills a bulleted list with links to content-management pages for menus of the
 * current site language whose Attributer is below 901. Whether an "op" request parameter is
 * present picks left-side or other menus, and a fixed channel-list link is put first.
 */
using System;
using System.Data;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.admin
{
    public partial class ContentChannel : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Bind();
            }
        }

        public void Bind()
        {
            // Only the presence of "op" counts, not its value: present gives IsLeft=1, absent
            // gives IsLeft=0.
            var op = Request.Params["op"]==null?"0":"1";

            DbFactory objDbfactory = new DbFactory();
            IDb objDb = objDbfactory.DriverDb();
            objDb.Open();
            DataTable dt = objDb.DataTable("MenuId,MenuName,Attributer", "menu", string.Format("Attributer<901 AND SiteLanguage={0} and IsLeft={1} "
                , SiteInfo.SiteLanguage(),op)
                , "Location ASC, OrderId ASC,MenuId ASC");
            objDb.Close();
           

 			//添加一个列
            dt.Columns.Add("url");
            // The "url" column is added before the loop so that each row can hold the address
            // built from its Attributer and MenuId, and the list can bind to it as the value
            // field.
            for(int i = 0;i<dt.Rows.Count;i++)
            {
                DataRow dr = dt.Rows[i];
				//设置可编辑状态
		        dr.BeginEdit();

                dr["url"] = MenuProvider.FormatContentManagerUrl(dr["Attributer"].ToString(), dr["MenuId"].ToString());

				//执行修改
                dr.EndEdit();
            }

            ContentMenuList.DataSource = dt;
            ContentMenuList.DataTextField = "MenuName";
            ContentMenuList.DataValueField = "url";
            ContentMenuList.DataBind();
            

            // The same presence test carries hidden mode to the channel list as "?op=Hidden".
            var opParam= Request.Params["op"] == null ? "" : "?op=Hidden";
           var item= new System.Web.UI.WebControls.ListItem("频道管理", "ChannelList.aspx" +opParam);
            // Inserted after DataBind, because binding replaces the list's items and would drop an
            // entry added before it.
            ContentMenuList.Items.Insert(0, item);

        }
           
    }
}
