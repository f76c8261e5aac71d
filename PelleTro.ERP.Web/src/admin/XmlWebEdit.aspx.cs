/*
 * Edits one item of WebPic/xml/bcastr.xml, whose `bcaster` root holds elements keyed by an `id`
 * attribute. On first load `EditBox` copies the `item_url`, `link` and `title` of the matching
 * element into the form, keeping the current picture path in a hidden field. Save reloads the file
 * and can replace the picture through `Upload`, deleting the old image once a new one is accepted.
 * It then sets the three attributes on every element with that id and writes the file back.
 * `Upload` accepts only jpg or gif and stores the file under ../images/pic with a name built from
 * a timestamp and a random number.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Xml;

namespace PelleTro.ERP.Web.admin
{
    public class XmlWebEdit : System.Web.UI.Page
    {
        protected Label Msg;
        protected TextBox tb_title;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected FileUpload FilePic;
        protected HiddenField HiddenField1;
        protected TextBox tb_url;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected Button bt_save;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "示例CWMS后台管理";

            if (!IsPostBack)
            {
                EditBox();
            }
        }

        private void EditBox()
        {
            string id = "";
            // Without an `ID` parameter, `id` stays "", so only an element whose `id` attribute is
            // empty matches.
            if (Request.Params["ID"] != null)
            {
                id = Request.Params["ID"];
            }
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops the load from fetching external resources such as DTDs.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Server.MapPath("WebPic/xml/bcastr.xml"));
            XmlNode objRootNode = xmlDoc.SelectSingleNode("bcaster");
            XmlNodeList objNodeList = objRootNode.ChildNodes;
            foreach (XmlNode objNode in objNodeList)
            {
                XmlElement xe = objNode as XmlElement;
                // Non-element children such as comments fail the `as` cast and are skipped. Each
                // child element is expected to carry `id`, `link`, `title` and `item_url`.
                if (xe != null && xe.Attributes["id"].Value == id)
                {
                    HiddenField1.Value = xe.Attributes["item_url"].Value;
                    tb_url.Text = xe.Attributes["link"].Value;
                    tb_title.Text = xe.Attributes["title"].Value;
                }
            }
        }
        protected void bt_save_Click(object sender, EventArgs e)
        {
            string id = "";
            if (Request.Params["ID"] != null)
            {
                id = Request.Params["ID"];
            }
            // Apostrophes are stripped and the title is trimmed before it is stored.
            String title = tb_title.Text.Replace("'", "").Trim();
            String picUrl = "";
            if (FilePic.HasFile)
            {
                picUrl = Upload();
                // Only the file name of the stored path is kept, so the old image is looked for
                // under ../images/pic.
                String oldFile = "../images/pic/" + Path.GetFileName(HiddenField1.Value);
                // The old file is deleted only when the upload was accepted, shown by a non-empty
                // `picUrl`, and the file exists.
                if (picUrl != "" && File.Exists(Server.MapPath(oldFile)))
                {
                    File.Delete(Server.MapPath(oldFile));
                }
            }
            // With no upload, or a rejected one, the existing picture path is kept.
            if (picUrl == "")
            {
                picUrl = HiddenField1.Value.Trim();
            }
            String url = tb_url.Text.Replace("'", "").Trim();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Server.MapPath("WebPic/xml/bcastr.xml"));
            XmlNode objRootNode = xmlDoc.SelectSingleNode("bcaster");
            XmlNodeList objNodeList = objRootNode.ChildNodes;
            foreach (XmlNode objNode in objNodeList)
            {
                XmlElement xe = objNode as XmlElement;
                if (xe != null && xe.Attributes["id"].Value == id)
                {
                    xe.SetAttribute("item_url", picUrl);
                    xe.SetAttribute("link", url);
                    xe.SetAttribute("title", title);
                }
            }
            // The file is written back even when no element matched the id.
            xmlDoc.Save(Server.MapPath("WebPic/xml/bcastr.xml"));
            Msg.Text = "更新成功！";
        }

        private string Upload()
        {
            string filename = FilePic.FileName;
            // Takes the text after the last dot. A name with no dot yields the whole name, because
            // `LastIndexOf` returns -1 and adding 1 gives 0.
            string fileExtension = filename.Substring(filename.LastIndexOf(".") + 1);
            Random rand = new Random();
            // `Next(99)` gives 0 to 98, so `Number` runs from 10 to 108. A draw of 47 yields 57,
            // and the name becomes fourteen timestamp digits followed by 57.jpg.
            int Number = 10 + rand.Next(99);
            string NewFilename = DateTime.Now.ToString("yyyyMMddHHmmss") + Number.ToString() + "." + fileExtension;
            // The path recorded in the XML is images/pic/…, while the file itself is saved to
            // ../images/pic/ relative to this page.
            string picUrl = "images/pic/" + NewFilename;

            // The comparison ignores case, so JPG passes, while jpeg or png return "" and nothing
            // is saved.
            if (fileExtension.ToLower() == "jpg" || fileExtension.ToLower() == "gif")
            {
                FilePic.SaveAs(Server.MapPath("../images/pic/" + NewFilename));
                return picUrl;
            }
            return "";
        }
    }
}
