/*
 * Admin page that sets how many named product attributes, up to 15, a menu uses. `Bind` takes the
 * menu id from the query string or, failing that, from session. It inserts a `ProductClass` row
 * and a `ProductConfig` row for the menu when none exist, then loads the config into the dropdown
 * and text boxes. It also writes the menu's name, file name and id back to session, which
 * `Save_Click` later relies on. `Save_Click` writes the count and all 15 attribute columns,
 * filling unused ones with a single space, then rebinds. The custom validator demands non-blank
 * text in each of the first AttributeNum boxes.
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

namespace PelleTro.ERP.Web.admin
{
    public class Product : System.Web.UI.Page
    {
        protected ContentChannel ContentChannel;
        protected Label Msg;
        protected Label MenuName;
        protected DropDownList AttributeNum;
        protected HiddenField ProductConfigId;
        protected CustomValidator CustomValidator1;
        protected TextBox Attribute0;
        protected TextBox Attribute1;
        protected TextBox Attribute2;
        protected TextBox Attribute3;
        protected TextBox Attribute4;
        protected TextBox Attribute5;
        protected TextBox Attribute6;
        protected TextBox Attribute7;
        protected TextBox Attribute8;
        protected TextBox Attribute9;
        protected TextBox Attribute10;
        protected TextBox Attribute11;
        protected TextBox Attribute12;
        protected TextBox Attribute13;
        protected TextBox Attribute14;
        protected Button Save;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "示例CWMS后台管理";
            Msg.Visible = false;

            if (!IsPostBack)
            {
                Bind();
            }
        }
        
        protected void Bind()
        {
            // The query string wins; session values are used only when it has no menuId.
            string menuId = Request.QueryString["menuId"];
            string fileName, menuName;
            if (menuId == null)
            {
                menuId = (string)Session["MenuId"];
                fileName = (string)Session["FileName"];
                menuName = (string)Session["MenuName"];
                if (menuId == null)
                {
                    ManagerLogin.Out();
                    return;
                }
            }

            int menuIdNumber;
            // A non-numeric id ends `Bind` with nothing loaded. Reformatting through int means
            // only digits reach the SQL strings, so "007" becomes "7".
            if (!int.TryParse(menuId, out menuIdNumber))
            {
                return;
            }
            menuId = menuIdNumber.ToString();

            DbFactory factory=new DbFactory();
            IDb db=factory.DriverDb();
            db.Open();
            // `menuRow` supplies the names for a new `ProductClass` row and the values stored in
            // session at the end.
            DataRow menuRow = db.TopRow("MenuName,FileName,MenuId", "menu", String.Format("MenuId={0}", menuId), "");

            //数据库加载链接属性
            int count = db.Scalar("count(ProductClassId)", "ProductClass", String.Format("MenuId={0}", menuId));

            
            // Each inner row gives a column name, its value, a type name and a size for
            // `IDb.Insert`.
            if (count < 1)  //如果不存在则新建产品分类
            {
                string[,] classValues = {   { "ClassName", (string)menuRow["MenuName"],"NVarChar","32"}, { "FileName", (string)menuRow["FileName"],"NVarChar","32"}, { "MenuId", menuId,"int","0"}, 
                                        { "SiteLanguage", SiteInfo.SiteLanguage(),"int","0"}
                                    };
                db.Insert("ProductClass", classValues);
            }

            // The config row is created with only MenuId set, so the `TopRow` read below always
            // finds a row for this menu.
            count = db.Scalar("count(ProductConfigId)", "ProductConfig", String.Format("MenuId={0}", menuId));
            if (count < 1)
            {
                string[,] configValues = { { "MenuId", menuId, "int", "0" } };

                db.Insert("ProductConfig", configValues);
            }

            DataRow configRow = db.TopRow("ProductConfigId,AttributeNum,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,"
                +"Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14", "ProductConfig", String.Format("MenuId={0}", menuId), "");
            // These casts assume `TopRow` returns column values as strings; the id goes into a
            // hidden field for `Save_Click` to read back.
            ProductConfigId.Value = (string)configRow["ProductConfigId"];
            int attributeNum = System.Convert.ToInt32((string)configRow["AttributeNum"]);
            AttributeNum.SelectedValue = attributeNum.ToString();

            // Only the first `attributeNum` boxes are filled: 3 fills Attribute0 to Attribute2,
            // and the rest keep their markup text.
            for (int i = 0; i < attributeNum; i++)
            {
                String attributeName = (string)configRow["Attribute" + i.ToString()];
                String attributeId = "Attribute" + i.ToString();
                // The lookup goes through `Attribute0`'s parent, so all 15 boxes must share that
                // container.
                TextBox attribute = (TextBox)Attribute0.Parent.FindControl(attributeId);
                attribute.Text = attributeName;
            }
            // `Save_Click` reads the menu only from session, so storing it here ties a save to the
            // menu just shown.
            Session["MenuName"] = (string)menuRow["MenuName"];
            Session["FileName"] = (string)menuRow["FileName"];
            Session["MenuId"] = (string)menuRow["MenuId"];
            MenuName.Text = (string)menuRow["MenuName"];
            db.Close();
            // `attributeTrShow` is a client-side function called whenever the dropdown changes.
            AttributeNum.Attributes.Add("onchange", "attributeTrShow(this)");
        }
        
        protected void Save_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                string menuId = (string)Session["MenuId"];
                string fileName = (string)Session["FileName"];
                string menuName = (string)Session["MenuName"];
                if (menuId == null)
                {
                    ManagerLogin.Out();
                }

                //初始化属性变量设置

                string[] attributeValues = new string[15];
                for (int i = 0; i < 15; i++)
                {
		            String attributeId = "Attribute" + i.ToString();
                    TextBox attribute = (TextBox)Attribute0.Parent.FindControl(attributeId);

                    // With AttributeNum 4, boxes 0 to 3 keep their text and columns 4 to 14 get a
                    // single space.
                    if (i < System.Convert.ToInt32(AttributeNum.SelectedValue))
                    {
                        attributeValues[i] = attribute.Text;
                    }
                    else
                    {
                        attributeValues[i] = " ";
                    }
                }

                int productConfigId;
                // The hidden id was filled by `Bind`; if it is not a number, nothing is written.
                if (!int.TryParse(ProductConfigId.Value, out productConfigId))
                {
                    return;
                }

                DbFactory factory = new DbFactory();
                IDb db = factory.DriverDb();
                db.Open();

                //修改数据库设置
                string[,] updateValues ={ { "AttributeNum", AttributeNum.SelectedValue,"int","0" },
                                       { "Attribute0", attributeValues[0],"NVarChar","0" }, { "Attribute1", attributeValues[1],"NVarChar","0" }, { "Attribute2", attributeValues[2],"NVarChar","0" }, { "Attribute3", attributeValues[3],"NVarChar","0" }, { "Attribute4", attributeValues[4],"NVarChar","0" },
                                       { "Attribute5", attributeValues[5],"NVarChar","0" }, { "Attribute6", attributeValues[6],"NVarChar","0" }, { "Attribute7", attributeValues[7],"NVarChar","0" }, { "Attribute8", attributeValues[8],"NVarChar","0" }, { "Attribute9", attributeValues[9],"NVarChar","0" },
                                       { "Attribute10", attributeValues[10],"NVarChar","0" }, { "Attribute11", attributeValues[11],"NVarChar","0" }, { "Attribute12", attributeValues[12],"NVarChar","0" }, { "Attribute13", attributeValues[13],"NVarChar","0" }, { "Attribute14", attributeValues[14],"NVarChar","0" }
                                   };

                //执行写数据库操作
                db.Update("ProductConfig", updateValues, String.Format("ProductConfigId={0}", productConfigId));

                db.Close();
                //提交成功提示
                Msg.Text = "配置更新成功！";
                Msg.Visible = true;
                // Rebinding reloads the stored values into the form; `Bind` leaves `Msg` visible.
                Bind();
            }
        }

        /// <summary>
        /// Fails validation if any of the first AttributeNum boxes is empty after trimming.
        /// </summary>
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            bool result = true;
            // The bound is re-read from the dropdown on every pass.
            for (int i = 0; i < System.Convert.ToInt32(AttributeNum.SelectedValue); i++)
            {
		        String attributeId = "Attribute" + i.ToString();
                TextBox attribute = (TextBox)Attribute0.Parent.FindControl(attributeId);
                // Trimming means a box holding only spaces counts as empty.
                string v = attribute.Text.Trim();
                if (v == null || v == "")
                {
                    result = false;
                    // Setting `i` to 15 ends the loop at the first empty box, provided the
                    // selected count is at most 15, the number of boxes.
                    i = 15;
                }
            }
            args.IsValid = result;
        }
    }
}
