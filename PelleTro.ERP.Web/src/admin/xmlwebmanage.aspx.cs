using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Xml;

namespace PelleTro.ERP.Web.admin
{
    public partial class XmlWebManage : System.Web.UI.Page
    {
        /// <summary>
        /// The slideshow list is built only on the first request; on postback the grid keeps its
        /// rows from view state, so the delete handler can read its DataKeys.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";

            if (!IsPostBack)
            {
                ReadXml();
            }

        }

        /// <summary>
        /// Loads every element under the bcaster root of bcastr.xml into a table of id, item_url,
        /// link and titles and binds it to the grid. Each element is expected to have all four
        /// attributes.
        /// </summary>
        private void ReadXml()
        {

            
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("id", typeof(string)));
            dt.Columns.Add(new DataColumn("item_url", typeof(string)));
            dt.Columns.Add(new DataColumn("link", typeof(string)));
            dt.Columns.Add(new DataColumn("titles", typeof(string)));

            XmlDocument doc = new XmlDocument();//创建一个XML对象
            // With no resolver, the loader does not fetch external entities or DTDs named in the
            // file.
            doc.XmlResolver = null;
            doc.Load(Server.MapPath("WebPic/xml/bcastr.xml"));//载入XML数据源
            XmlNode node = doc.SelectSingleNode("bcaster");

            // ChildNodes includes comments and text nodes as well as elements; only the elements
            // become grid rows.
            XmlNodeList nodes = node.ChildNodes;
            
            foreach (XmlNode n in nodes)
            {
                XmlElement ele = n as XmlElement;
                if (ele == null)
                {
                    continue;
                }

                DataRow dr = dt.NewRow();
                dr["id"] = ele.Attributes["id"].Value;
                dr["item_url"] = ele.Attributes["item_url"].Value;
                dr["link"] = ele.Attributes["link"].Value;
                // The XML attribute is "title", but the grid column is named "titles", so bindings
                // in the markup must use "titles".
                dr["titles"] = ele.Attributes["title"].Value;

                dt.Rows.Add(dr);
            }
            GridView1.DataSource = dt;
            GridView1.DataBind();
        }

        /// <summary>
        /// Deletes the slideshow entry whose id matches the clicked row, together with its image
        /// file, then saves the XML and rebinds the grid.
        /// </summary>
        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            
            // Data key 0 is the entry id and data key 1 is its item_url, so the grid's
            // DataKeyNames must keep that order.
            string id = GridView1.DataKeys[e.RowIndex].Values[0].ToString();
            // item_url names a picture in the upload folder images/pic one level above this page,
            // so only its file name is kept there. For example, "images/pic/a.jpg" becomes
            // "../images/pic/a.jpg".
            string item_url = "../images/pic/"+System.IO.Path.GetFileName(GridView1.DataKeys[e.RowIndex].Values[1].ToString());

          
            XmlDocument doc = new XmlDocument();//创建一个XML对象
            doc.XmlResolver = null;
            doc.Load(Server.MapPath("WebPic/xml/bcastr.xml"));//载入XML数据源


            XmlNode node = doc.SelectSingleNode("bcaster");

           
            XmlNodeList nodes = node.ChildNodes;

            foreach (XmlNode n in nodes)
            {
                
                XmlElement ele = n as XmlElement;
                if (ele != null && ele.Attributes["id"].Value==id)
                {
                    //del file
                    if (System.IO.File.Exists(Server.MapPath(item_url)) == true)
                    {
                        System.IO.File.Delete(Server.MapPath(item_url));
                    }
                    node.RemoveChild(n);

                }
            }
            // The whole document is written back, and the grid is rebuilt from the file so it
            // shows what was actually saved.
            doc.Save(Server.MapPath("WebPic/xml/bcastr.xml"));//保存
            ReadXml();
           
        }




    }
}
