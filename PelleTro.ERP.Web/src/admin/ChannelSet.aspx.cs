/*
 * Edits per-language channel display settings kept in App_Data/ChannelSet.xml. Bind reads the
 * ChannelSet node whose Language child equals the current site language and copies each field into
 * a text box or radio list. Save_Click writes the same fields back as name/value pairs, creating
 * the node if it is absent and changing it otherwise. Both methods rebuild the same XPath from
 * SiteLanguage, so a field name in Bind and in the Data array must be spelled identically
 * (ArticleTitleLenth included) for a saved value to be read back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PelleTro.ERP.Web.admin
{
    public partial class ChannelSet : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "星川CWMS后台管理";

            // Hidden on every request so the success message appears only in the response of the
            // request that saved.
            Msg.Visible = false;

            // Fields are filled only on the first request; on a postback the controls keep what
            // the user typed, which Save_Click then reads, whereas binding here would overwrite
            // those edits with the stored values before the click handler runs.
            if (!IsPostBack)
            {
                Bind();
            }
        }

        #region Private
        protected void Bind()
        {
            //获取当前语言
            string SiteLanguageId = PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage();

            //获取XML路经
            string xmlPath = Server.MapPath("~/App_Data/ChannelSet.xml");

            Data.XmlProvider XmlProvider = new Data.XmlProvider(xmlPath);

            // Selects the ChannelSet element at any depth whose Language child equals the language
            // id, e.g. id 2 gives descendant::ChannelSet[Language='2'].
            DataRow drSet = XmlProvider.ReadNode(string.Format("descendant::ChannelSet[Language='{0}']",SiteLanguageId));

            // When no node exists yet for this language, the controls keep their markup defaults
            // and the first save creates the node.
            if (drSet != null)
            {
                ArticlePageSize.Text = (string)drSet["ArticlePageSize"];
                ArticleDateTimeFormat.Text = (string)drSet["ArticleDateTimeFormat"];
                ArticleTitleLenth.Text = (string)drSet["ArticleTitleLenth"];
                PicRowNum.Text = (string)drSet["PicRowNum"];
                PicColumnsNum.Text = (string)drSet["PicColumnsNum"];
                PicListWidth.Text = (string)drSet["PicListWidth"];
                PicListHeight.Text = (string)drSet["PicListHeight"];
                PicListTitleLength.Text = (string)drSet["PicListTitleLength"];
                PicListShortContentLength.Text = (string)drSet["PicListShortContentLength"];
                PicDetailWidth.Text = (string)drSet["PicDetailWidth"];
                PicDetailHeight.Text = (string)drSet["PicDetailHeight"];
                ProductRowNum.Text = (string)drSet["ProductRowNum"];
                ProductColumnsNum.Text = (string)drSet["ProductColumnsNum"];
                ProductListWidth.Text = (string)drSet["ProductListWidth"];
                ProductListHeight.Text = (string)drSet["ProductListHeight"];
                ProductListTitleLength.Text = (string)drSet["ProductListTitleLength"];
                ProductListShortContentLength.Text = (string)drSet["ProductListShortContentLength"];
                ProductDetailWidth.Text = (string)drSet["ProductDetailWidth"];
                ProductDetailHeight.Text = (string)drSet["ProductDetailHeight"] ;

                // Selects the item whose Value equals the stored string; if none matches, the list
                // keeps its markup selection. The second list below works the same way.
                for (int i = 0; i < RadioButtonList1.Items.Count; i++)
                {
                    if (RadioButtonList1.Items[i].Value == (string)drSet["IsShowBuyButton"])
                    {
                        RadioButtonList1.SelectedIndex = i;
                        break;
                    }
                }

                for (int i = 0; i < RadioButtonList2.Items.Count; i++)
                {
                    if (RadioButtonList2.Items[i].Value == (string)drSet["IsShowPrice"])
                    {
                        RadioButtonList2.SelectedIndex = i;
                        break;
                    }
                }

                MoneyUnit.Text = (string)drSet["MoneyUnit"];
                MessageRowNum.Text = (string)drSet["MessageRowNum"];
            }
        }
        #endregion

        #region Control Event
        protected void Save_Click(object sender, EventArgs e)
        {
            //获取当前语言
            string SiteLanguageId = PelleTro.ERP.WebsiteData.SiteInfo.SiteLanguage();

            //获取XML路经
            string xmlPath = Server.MapPath("~/App_Data/ChannelSet.xml");

            PelleTro.ERP.Data.XmlProvider XmlProvider = new PelleTro.ERP.Data.XmlProvider(xmlPath);

            // Each row is {element name, value}; Language is written too so the node can be found
            // again by the same XPath.
            string[,] Data = new string[,]
			{{"Language",SiteLanguageId},
            {"ArticlePageSize",ArticlePageSize.Text},
            {"ArticleDateTimeFormat",ArticleDateTimeFormat.Text},
            {"ArticleTitleLenth",ArticleTitleLenth.Text},
            {"PicRowNum",PicRowNum.Text},
            {"PicColumnsNum",PicColumnsNum.Text},
            {"PicListWidth",PicListWidth.Text},
            {"PicListHeight",PicListHeight.Text},
            {"PicListTitleLength",PicListTitleLength.Text},
            {"PicListShortContentLength",PicListShortContentLength.Text},
            {"PicDetailWidth",PicDetailWidth.Text},
            {"PicDetailHeight",PicDetailHeight.Text},
            {"ProductRowNum",ProductRowNum.Text},
            {"ProductColumnsNum",ProductColumnsNum.Text},
            {"ProductListWidth",ProductListWidth.Text},
            {"ProductListHeight",ProductListHeight.Text},
            {"ProductListTitleLength",ProductListTitleLength.Text},
            {"ProductListShortContentLength",ProductListShortContentLength.Text},
            {"ProductDetailWidth",ProductDetailWidth.Text},
            {"ProductDetailHeight",ProductDetailHeight.Text},
            {"IsShowBuyButton",RadioButtonList1.SelectedValue},
            {"IsShowPrice",RadioButtonList2.SelectedValue},
            {"MoneyUnit",MoneyUnit.Text},
            {"MessageRowNum",MessageRowNum.Text}
			};

            // The existence check chooses between adding a new ChannelSet element under Doc and
            // overwriting the matching one, so a second save for the same language changes the
            // existing node instead of adding another.
            bool isExist = XmlProvider.ValidateNode(string.Format("descendant::ChannelSet[Language='{0}']", SiteLanguageId));

            if (isExist == false)
            {
                XmlProvider.CreateNode("Doc", "ChannelSet", Data);
            }
            else
            {
                XmlProvider.ChangeNode(string.Format("descendant::ChannelSet[Language='{0}']", SiteLanguageId), Data);
            }

            // Shown after either branch.
            Msg.Text = "频道配置更新成功！";
            Msg.Visible = true;
        }
        #endregion
    }
}
