/*
 * Builds the URL for a "more" link and stores it in the public ShowUrl field for the markup to
 * read. On first load, Bind resolves ClassID in the table chosen by MoreType: productClass,
 * articleClass or picClass, each followed by a lookup of the owning menu's Attributer, or menu
 * directly for Default. It then formats the FileName and Attributer it found into either a
 * rewritten URL or a PageName.aspx query URL, depending on Website.IsURLRewriter.
 */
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


namespace PelleTro.ERP.Web.Controls
{
    public class MoreByID : System.Web.UI.UserControl
    {
        /// <summary>
        /// Replaced by the computed URL in Bind; on postbacks it keeps this initializer value.
        /// </summary>
        public string ShowUrl = "wxw";
        public enum state
        {
            Product,
            News,
            Picture,
            Default
        }
        /// <summary>
        /// Chooses which class table Bind looks ClassID up in; it defaults to Product, the first
        /// enum member.
        /// </summary>
        private state moreType;
        public state MoreType
        {
            set
            {
                moreType = value;
            }
            get
            {
                return moreType;
            }

        }
        /// <summary>
        /// Used as text in each lookup condition, so it has to hold a numeric id for the query to
        /// match.
        /// </summary>
        private string classID;
        public string ClassID
        {
            set
            {
                classID = value;
            }
            get
            {
                return classID;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {

            // Bind runs only on the first load; fields are not kept across requests, so a postback
            // renders the initial ShowUrl.
            if (!IsPostBack)
            {
                Bind();
            }
        }
        /// <summary>
        /// 绑定方法
        /// </summary>
        private void Bind()
        {
            string urlString = "";
            string Attributer = "";
            string FileName = "";
            DbFactory _dbFactory = new DbFactory();
            IDb _db = _dbFactory.DriverDb();
            _db.Open();
            // Switches on the enum's name; a value outside the four members leaves FileName and
            // Attributer empty.
            switch (moreType.ToString())
            {
                case "Product":
                    DataRow _productClass = _db.TopRow("MenuId,FileName", "productClass", "ProductClassId=" + classID, "");
                    // A missing class row leaves both values empty, and a missing menu row keeps
                    // FileName but leaves Attributer empty.
                    if (_productClass != null)
                    {
                        FileName = _productClass["FileName"].ToString();
                        DataRow _productmenu = _db.TopRow("Attributer", "menu", "MenuId=" + _productClass["MenuId"].ToString(), "");
                        if (_productmenu != null)
                        {
                            Attributer = _productmenu["Attributer"].ToString();
                        }
                    }
                    break;
                case "News":
                    DataRow _articleClass = _db.TopRow("MenuId,FileName", "articleClass", "ArticleClassId=" + classID, "");
                    if (_articleClass != null)
                    {
                        FileName = _articleClass["FileName"].ToString();
                        DataRow _articlemenu = _db.TopRow("Attributer", "menu", "MenuId=" + _articleClass["MenuId"].ToString(), "");
                        if (_articlemenu != null)
                        {
                            Attributer = _articlemenu["Attributer"].ToString();
                        }
                    }
                    break;
                case "Picture":
                    DataRow _picClass = _db.TopRow("MenuId,FileName", "picClass", "PicClassId=" + classID, "");
                    if (_picClass != null)
                    {
                        FileName = _picClass["FileName"].ToString();
                        DataRow _picmenu = _db.TopRow("Attributer", "menu", "MenuId=" + _picClass["MenuId"].ToString(), "");
                        if (_picmenu != null)
                        {
                            Attributer = _picmenu["Attributer"].ToString();
                        }
                    }
                    break;
                case "Default":
                    // Default treats ClassID as a MenuId and reads both values from one row.
                    DataRow _menu = _db.TopRow("FileName,Attributer", "menu", "MenuId=" + classID, "");
                    if (_menu != null)
                    {
                        FileName = _menu["FileName"].ToString();
                        Attributer = _menu["Attributer"].ToString();
                    }
                    break;
            }
            _db.Close();

            string pageName = string.Empty;
            if (Website.IsURLRewriter())
            {
                // Pattern "../{2}{0}-{1}" joins FileName, Attributer and language, e.g. "about",
                // "1", "1" with postfix ".html" give "../about1-1.html".
                urlString = string.Format("../{2}{0}-{1}"+Function.GetPostfixName(), Attributer, Website.GetLanguage(), FileName);
            }
            else
            {
                // Attributer values 1 to 4 map to page names; any other value leaves pageName
                // empty, giving "../.aspx?FileName=...".
                switch (Attributer)
                {
                    case "1":
                        pageName = "SinglePage";
                        break;
                    case "2":
                        pageName = "News";
                        break;
                    case "3":
                        pageName = "Picture";
                        break;
                    case "4":
                        pageName = "Product";
                        break;
                }
                urlString = "../" + pageName + ".aspx?FileName=" + FileName + "&Language=" + Website.GetLanguage();
            }
            ShowUrl = urlString;
        }
    }
}
