/*
 * Sets the target of the hlMore link on the first load, using the FileName and MyAttributer values
 * assigned by the host page. It builds either a rewritten short URL or a query-string URL to a
 * page chosen by type. HyperLink keeps NavigateUrl in view state, so the link is not rebuilt on
 * postbacks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelleTro.ERP.Data;
using PelleTro.ERP.WebsiteData;

namespace PelleTro.ERP.Web.Controls
{
    /// <summary>
    /// 更多模块
    /// </summary>
    public partial class More : System.Web.UI.UserControl
    {
        protected string _filename;
        protected string _myattributer;
        protected string url;
        /// <summary>
        /// 菜单属性
        /// </summary>
        public string MyAttributer
        {
            get { return _myattributer; }
            set { _myattributer = value; }
        }
        /// <summary>
        /// 菜单中的文件名
        /// </summary>
        public string FileName
        {
            get { return _filename; }
            set { _filename = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
               
                string linkType=string.Empty;

                if (Website.IsURLRewriter())
                {
                    // For example, with FileName news, MyAttributer 2, language 1 and a postfix of
                    // .html, the link is ../news2-1.html.
                    url = string.Format("../{2}{0}-{1}" + Function.GetPostfixName(), _myattributer, Website.GetLanguage(), _filename);
                }
                else
                {
                    // The values 1 to 4 select SinglePage, News, Picture or Product; any other
                    // value leaves linkType empty.
                    switch (_myattributer)
                    {
                        case "1":
                            linkType="SinglePage";
                            break;
                        case "2":
                            linkType = "News";
                            break;
                        case "3":
                            linkType = "Picture";
                            break;
                        case "4":
                            linkType ="Product";
                            break;
                    }
                    // For example, with MyAttributer 3, FileName gallery and language 1, the link
                    // is ../Picture.aspx?FileName=gallery&Language=1.
                    url = "../" + linkType + ".aspx?FileName=" + _filename + "&Language=" + Website.GetLanguage();
                }
                hlMore.NavigateUrl = url;
            }
        }
    }
}
