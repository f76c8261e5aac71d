/*
 * Admin page that appends an item with image path, link and title to the bcaster list in
 * WebPic/xml/bcastr.xml. An uploaded jpg or gif is first saved under images/pic with a timestamp
 * name. The new item's id is one more than the last item's.
 */
using System.Xml;
using System;
using System.Web.UI.WebControls;

namespace PelleTro.ERP.Web.admin
{
    public class XmlWeb : System.Web.UI.Page
    {
        protected Label Msg;
        protected TextBox tb_title;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected FileUpload FilePic;
        protected TextBox tb_url;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected Button bt_save;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "示例CWMS后台管理";
        }

        protected void bt_save_Click(object sender, EventArgs e)
        {
            // Apostrophes are stripped from the title and link before they are stored.
            string title = tb_title.Text.Replace("'", "").Trim();
            string imageFile = "";
            if (FilePic.HasFile) imageFile = Upload();
            string url = tb_url.Text.Replace("'", "").Trim();
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external resources the file refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Server.MapPath("WebPic/xml/bcastr.xml"));
            XmlNode node = xmlDoc.SelectSingleNode("bcaster");
            XmlNode last = node.SelectSingleNode("*[last()]");
            // Numbering continues from the last child: if its id is 7, the new item gets 8; an
            // empty list starts at 1.
            int newId = last == null ? 1 : Convert.ToInt32(last.Attributes["id"].Value) + 1;
            XmlElement item = xmlDoc.CreateElement("item");
            item.SetAttribute("id", newId.ToString());
            item.SetAttribute("item_url", imageFile);
            item.SetAttribute("link", url);
            item.SetAttribute("title", title);
            node.AppendChild(item);
            xmlDoc.Save(Server.MapPath("WebPic/xml/bcastr.xml"));
            tb_title.Text = "";
            tb_url.Text = "";
            Msg.Text = "添加成功！";
        }

        private string Upload()
        {
            string fileName = FilePic.FileName;
            // Takes the text after the last dot; a name without a dot yields the whole name, since
            // the index -1 plus one is 0.
            string fileExtension = fileName.Substring(fileName.LastIndexOf(".") + 1);
            System.Random random = new System.Random();
            // Next(99) returns 0 to 98, so the suffix runs from 10 to 108.
            int randomNumber = (10 + random.Next(99));
            string newFileName = System.DateTime.Now.ToString("yyyyMMddHHmmss") + randomNumber.ToString()
                                 + "." + fileExtension;
            string picUrl = "images/pic/" + newFileName;
            // The check is case-insensitive, so "a.JPG" is accepted and saved keeping "JPG". Other
            // types save nothing and return "", leaving item_url empty.
            if (fileExtension.ToLower() == "jpg" || fileExtension.ToLower() == "gif")
            {
                // The file is saved one folder up from the page, while the returned path is
                // relative and has no "../".
                FilePic.SaveAs(Server.MapPath("../images/pic/" + newFileName));
                return picUrl;
            }
            return "";
        }
    }
}
