/*
 * Edits the registration agreement text for the current site language. The text is stored as a
 * Regist node in App_Data/Register.xml and read and written through XmlProvider. Bind loads the
 * node on the first request. Save creates the node under Doc when it is absent, or changes it in
 * place when it exists.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PelleTro.ERP.WebsiteData;

using PelleTro.ERP.Data;
using System.Data;

namespace PelleTro.ERP.Web.admin
{
    public partial class RegisterAgreement : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";
            Msg.Visible = false;
            if (!IsPostBack)
            {
                Bind();
            }
        }
        
        protected void Bind()
        {
            //获取系统语言
            string strLanguage = SiteInfo.SiteLanguage();

            //源文件位置
            string strRegisterSrc = Server.MapPath("~/App_Data/Register.xml");

            //数据源
            XmlProvider doc = new XmlProvider(strRegisterSrc);
            // The XPath selects a Regist node whose Language child equals the site language.
            // ReadNode gives null when there is none, so the editor is left empty.
            DataRow dr = doc.ReadNode(string.Format("descendant::Regist[Language='{0}']", strLanguage));
            if (dr != null)///防止初始状态无数据读取出现异常
            {
                AgreementContent.Value =(string)dr["AgreementContent"];
            }
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            //获取系统语言
            string strLanguage = SiteInfo.SiteLanguage();
            //源文件位置
            string strRegisterSrc = Server.MapPath("~/App_Data/Register.xml");

            XmlProvider doc = new XmlProvider(strRegisterSrc);//实例化操作对象
            // Language is written alongside the content so that a newly created node matches the
            // same XPath on later reads and saves.
            string[,] Param ={ 
                                {"Language",strLanguage},
                                {"AgreementContent",AgreementContent.Value}
                            };//定义参数数组

            ///判断节点是否存在， 是 - 更新该节点信息   否 - 创建节点 
            bool nodeExists = doc.ValidateNode(string.Format("descendant::Regist[Language='{0}']", strLanguage));
            // Checking first means a second save for the same language changes the existing node
            // instead of adding another one.
            if (!nodeExists)
            {
                doc.CreateNode("Doc", "Regist", Param);
            }
            else
            {
                doc.ChangeNode(string.Format("descendant::Regist[Language='{0}']", strLanguage), Param);
            }

            Msg.Text = "注册协议配置更新成功！";
            Msg.Visible = true;
        }

    }
}
