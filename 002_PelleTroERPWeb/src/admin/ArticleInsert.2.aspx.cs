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

namespace PelleTro.ERP.Web.admin
{
    public partial class ArticleInsert : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title ="星辰CWMS后台管理";
            Msg.Visible = false;
            if (!IsPostBack)
            {
                LTitle.Text = DateTime.Now.ToString();
                Bind();  
            }
            else
            { 
                Msg.CssClass="msg";
            }
        }
        protected void Bind()
        {
           int MenuId =Convert.ToInt32(Request.QueryString["MenuId"]);
             DataTable dt = new DataTable();
             dt = (DataTable)Session["ArticleTable"];

             DbFactory dbFactory = new DbFactory();
            IDb db=dbFactory.DriverDb();

            db.Open();
             DataRow dr = db.TopRow("MenuName,FileName,MenuId", "menu", String.Format("MenuId={0}", MenuId),"");
            DataTable dtArticleClass = new DataTable();

            dtArticleClass = db.DataTable("*", "articleClass", String.Format("MenuId={0}", MenuId), "ArticleClassId ASC");

                ArticleClassIdList.DataSource = dtArticleClass;
                ArticleClassIdList.DataTextField = "ClassName";
                ArticleClassIdList.DataValueField = "ArticleClassId";
                ArticleClassIdList.DataBind();
            db.Close();
            for (int i = 0; i < ArticleClassIdList.Items.Count; i++)
            {
                if (ArticleClassIdList.Items[i].Value ==dt.Rows[0]["ArticleClassId"].ToString())
                {
                    ArticleClassIdList.SelectedIndex = i;
                    break;
                }
            }
            LTitle.Text = dt.Rows[0]["Title"].ToString();
            Author.Text = dt.Rows[0]["Author"].ToString();
            AddTime.Text = dt.Rows[0]["AddTime"].ToString();

            MenuName.Text =(string)dr["MenuName"];
        }
        protected void Add_Click(object sender, EventArgs e)
        {
            int MenuId = Convert.ToInt32(Request.QueryString["MenuId"]);
            if (IsValid)
            {
                if (ArticleContent.Value == "")
                {
                    Msg.Text = "请填写文章内容";
                    Msg.Visible = true;
                }
                else
                {
                    DataTable dt = new DataTable();
                    dt = (DataTable)Session["ArticleTable"];
                    InsertToSession(MenuId);
                    DbFactory dbFactory =new DbFactory();
                    IDb db=dbFactory.DriverDb();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                       string[,] values;
                        if (i == 0)
                        {
                            values = new string[9, 4]{ 
                                {"ArticleClassId", dt.Rows[i]["ArticleClassId"].ToString(), "int", "0"}, 
                                {"Title", dt.Rows[i]["Title"].ToString(), "NVarChar", "32"}, 
                                {"Author", dt.Rows[i]["Author"].ToString(), "NVarChar", "32"}, 
                                {"ArticleContent", dt.Rows[i]["ArticleContent"].ToString(), "NText", "0"}, 
                                {"MenuId", (string)Session["MenuId"], "int", "0"}, 
                                {"AddTime", dt.Rows[i]["AddTime"].ToString(), "DateTime", "0"}, 
                                {"SiteLanguage", SiteInfo.SiteLanguage(), "int", "0"},
                                {"PreviousPage", (0).ToString(), "int", "0"},
                                {"KeyWords", tb_KeyWords.Text.Trim(), "NText", "0"}};
                            db.Open();
                            db.Insert("article", values);
                            db.Close();
                        }
                        else
                        {
                            int previousPage = Select(dt.Rows[i]);

                            values = new string[9, 4]{ 
                                {"ArticleClassId", dt.Rows[i]["ArticleClassId"].ToString(), "int", "0"}, 
                                {"Title", dt.Rows[i]["Title"].ToString(), "NVarChar", "32"}, 
                                {"Author", dt.Rows[i]["Author"].ToString(), "NVarChar", "32"}, 
                                {"ArticleContent", dt.Rows[i]["ArticleContent"].ToString(), "NText", "0"}, 
                                {"MenuId", (string)Session["MenuId"], "int", "0"}, 
                                {"AddTime", dt.Rows[i]["AddTime"].ToString(), "DateTime", "0"}, 
                                {"SiteLanguage",SiteInfo.SiteLanguage(), "int", "0"},
                                {"PreviousPage", previousPage.ToString(), "int", "0"},
                                {"KeyWords", tb_KeyWords.Text.Trim(), "NText", "0"}
                            };
                            db.Open();
                            db.Insert("article", values);
                            db.Close();
                        }
                    }
                    Msg.Text = "文章添加成功！";
                    Msg.Visible = true;
                Session["ArticleTable"] = null;
                string Hidden =Request.Params["op"] == null ? "" : "&op=Hidden";
                Response.Redirect("Article.aspx?MenuId="+MenuId+Hidden);
                }
            }
        }
         protected int Select(DataRow dr)
        {
            DbFactory dbFactory =new DbFactory();
            IDb db =dbFactory.DriverDb();
            db.Open();
            DataRow article =db.TopRow("ArticleId","article",string.Format("Title='{0}'AND ArticleClassId={1}",Convert.ToString(dr["Title"]).Replace("'", "''"),dr["ArticleClassId"]),"ArticleId desc");
            db.Close();
            return Convert.ToInt32(article["ArticleId"]);
        } 
        protected void Insert_Click(object sender, EventArgs e)
        {
              int MenuId =Convert.ToInt32(Request.QueryString["MenuId"]);
            if (IsValid)
            {
                if (string.IsNullOrEmpty(ArticleContent.Value))
                {
                    Msg.Text = "请填写文章内容";
                    Msg.Visible = true;
                }
                else
                {
                    InsertToSession(MenuId);
                    ArticleContent.Value = "";
                }
            }

        }
        protected void InsertToSession(int menuid)
        {
            DataTable dt = new DataTable();
            dt = (DataTable)Session["ArticleTable"];
            if (dt == null)
            {
                dt=CreatTable();
                Session["ArticleTable"] = dt;
            }
            DataRow dr = dt.NewRow();
            dr["ArticleClassId"] = ArticleClassIdList.SelectedValue.ToString();
            dr["Title"] = LTitle.Text;
            dr["Author"] = Author.Text;
            dr["ArticleContent"] = ArticleContent.Value.ToString();
            dr["MenuId"] = menuid;
            dr["AddTime"] = AddTime.Text;
            dr["SiteLanguage"]=SiteInfo.SiteLanguage();
            dr["PreviousPage"] = 0;
            dr["KeyWords"] = tb_KeyWords.Text.Trim();
            dt.Rows.Add(dr);
            Session["Table"] = dt;

        }

        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            try
            {
                DateTime dt =Convert.ToDateTime(AddTime.Text);
                args.IsValid = true;
            }
            catch
            {
                args.IsValid = false;
            }

        }
        protected DataTable CreatTable()
        {
             DataTable dt=new DataTable();
            dt.Columns.Add(new DataColumn("ArticleClassId",typeof(Int32)));
            dt.Columns.Add(new DataColumn("Title",typeof(string)));
            dt.Columns.Add(new DataColumn("Author",typeof(string)));
            dt.Columns.Add(new DataColumn("ArticleContent",typeof(string)));
            dt.Columns.Add(new DataColumn("MenuId",typeof(Int32)));
            dt.Columns.Add(new DataColumn("AddTime",typeof(DateTime)));
            dt.Columns.Add(new DataColumn("SiteLanguage",typeof(Int32)));
            dt.Columns.Add(new DataColumn("PreviousPage",typeof(Int32)));
            dt.Columns.Add(new DataColumn("KeyWords", typeof(string)));
            return dt;
        }
}
}
