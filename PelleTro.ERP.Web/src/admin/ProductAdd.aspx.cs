/*
 * Adds a product to the menu whose MenuId, FileName and MenuName are held in session. On the first
 * request Bind fills the product class dropdown from the menu's undeleted classes, reads the
 * menu's ProductConfig row to learn how many of the fifteen attribute fields are used and what
 * their labels are, and refreshes the session values. The attribute count is kept in the
 * AttributeNum hidden field, and AttributeValidator and Add_Click read it on later postbacks. On
 * submit, custom validators check the two picture uploads, the date and the used attributes.
 * Add_Click then saves both pictures, inserts one Product row and clears the form for the next
 * entry. Attribute controls are found by id ("AttributeN", "AttributeNameN") inside the parent of
 * Attribute0 or AttributeName0.
 */
namespace PelleTro.ERP.Web.admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using PelleTro.ERP.WebsiteData;

	public class ProductAdd : System.Web.UI.Page
	{
		protected PelleTro.ERP.Web.admin.ContentChannel ContentChannel;
		protected System.Web.UI.WebControls.HyperLink ProductLink;
		protected System.Web.UI.WebControls.Label Msg;
		protected System.Web.UI.WebControls.Label MenuName;
        protected System.Web.UI.WebControls.DropDownList ProductClassIdList;
        protected System.Web.UI.WebControls.TextBox ProductName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox ProductNumber;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.TextBox Price;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.Label AttributeName0;
		protected System.Web.UI.WebControls.TextBox Attribute0;
		/// <summary>
		/// Carries the number of used attribute fields between requests. Bind sets it, and the
		/// validator and Add_Click read it.
		/// </summary>
		protected System.Web.UI.WebControls.HiddenField AttributeNum;
		protected System.Web.UI.WebControls.CustomValidator AttributeValidator;

		protected System.Web.UI.WebControls.Label AttributeName1;
		protected System.Web.UI.WebControls.TextBox Attribute1;

		protected System.Web.UI.WebControls.Label AttributeName2;
		protected System.Web.UI.WebControls.TextBox Attribute2;

		protected System.Web.UI.WebControls.Label AttributeName3;
		protected System.Web.UI.WebControls.TextBox Attribute3;

		protected System.Web.UI.WebControls.Label AttributeName4;
		protected System.Web.UI.WebControls.TextBox Attribute4;

		protected System.Web.UI.WebControls.Label AttributeName5;
		protected System.Web.UI.WebControls.TextBox Attribute5;

		protected System.Web.UI.WebControls.Label AttributeName6;
		protected System.Web.UI.WebControls.TextBox Attribute6;

		protected System.Web.UI.WebControls.Label AttributeName7;
		protected System.Web.UI.WebControls.TextBox Attribute7;

		protected System.Web.UI.WebControls.Label AttributeName8;
		protected System.Web.UI.WebControls.TextBox Attribute8;

		protected System.Web.UI.WebControls.Label AttributeName9;
		protected System.Web.UI.WebControls.TextBox Attribute9;

		protected System.Web.UI.WebControls.Label AttributeName10;
		protected System.Web.UI.WebControls.TextBox Attribute10;

		protected System.Web.UI.WebControls.Label AttributeName11;
		protected System.Web.UI.WebControls.TextBox Attribute11;

		protected System.Web.UI.WebControls.Label AttributeName12;
		protected System.Web.UI.WebControls.TextBox Attribute12;

		protected System.Web.UI.WebControls.Label AttributeName13;
		protected System.Web.UI.WebControls.TextBox Attribute13;

		protected System.Web.UI.WebControls.Label AttributeName14;
		protected System.Web.UI.WebControls.TextBox Attribute14;

		protected System.Web.UI.WebControls.FileUpload PicSmall;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.CustomValidator PicSmallCustomValidator;
		protected System.Web.UI.WebControls.FileUpload PicBig;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.CustomValidator PicBigCustomValidator;
		protected System.Web.UI.WebControls.TextBox AddTime;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.CustomValidator CustomValidator1;
        protected System.Web.UI.WebControls.TextBox ProductShortContent;
        protected System.Web.UI.WebControls.TextBox tb_KeyWords;
        protected FredCK.FCKeditorV2.FCKeditor ProductContent;
        protected System.Web.UI.WebControls.Button Add;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            Page.Title = "示例CWMS后台管理";
            // The message is hidden on every request, so the success text shows only on the
            // postback that set it.
            Msg.Visible = false;
            if (!IsPostBack)
            {
                this.Bind();
            }
        }

        protected void Bind()
        {
            string menuId = (string)Session["MenuId"];
            string fileName = (string)Session["FileName"];
            string menuName = (string)Session["MenuName"];

            // Without a menu in session the manager is signed out, and nothing is bound or read.
            if (menuId == null)
            {
                ManagerLogin.Out();
                return;
            }

            // The back link keeps the menu and passes op on as "&op=Hidden" when op is present.
            ProductLink.NavigateUrl = "Product.aspx?menuId=" + menuId + ((Request.Params["op"] == null) ? "" : "&op=Hidden");
            this.MenuName.Text = menuName;
            PelleTro.ERP.Data.DbFactory dbf = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb db = dbf.DriverDb();
            db.Open();
            System.Data.DataRow dr = db.TopRow("MenuName,FileName,MenuId", "menu", string.Format("MenuId={0}", menuId), "");

            System.Data.DataTable dt = db.DataTable("ClassName,ParentId,ProductClassId", "ProductClass", string.Format("MenuId={0} AND DeleteClass=0", menuId), "OrderId ASC");
            // The ClassNameText column is added before Clone so the clone has it too. The dropdown
            // displays that column from the table PopulateTable fills, starting from parent 0.
            dt.Columns.Add("ClassNameText");
            System.Data.DataTable myClassNew = dt.Clone();
            Function.PopulateTable(dt, myClassNew, "ClassName", "ProductClassId", "ParentId", 0, 0);

            this.ProductClassIdList.DataSource = myClassNew;
            this.ProductClassIdList.DataTextField = "ClassNameText";
            this.ProductClassIdList.DataValueField = "ProductClassId";
            this.ProductClassIdList.DataBind();

            // A ProductClassId in the query string preselects that class. If that value is not in
            // the bound list, the SelectedValue setter throws ArgumentOutOfRangeException.
            string myproductclassId = Request.QueryString["ProductClassId"];
            if (myproductclassId != null)
            {
                this.ProductClassIdList.SelectedValue = myproductclassId;
            }

            System.Data.DataRow configRow = db.TopRow("ProductConfigId,AttributeNum,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14", "ProductConfig", string.Format("MenuId={0}", menuId), "");
            db.Close();

            int attributeNum;
            // AttributeNum is read through a string cast and parsed as int. For example, "3" makes
            // labels 0 to 2 take the configured names, while labels 3 to 14 keep their markup
            // text.
            attributeNum = System.Convert.ToInt32((string)configRow["AttributeNum"]);
            this.AttributeNum.Value = attributeNum.ToString();

            for (int i = 0; i < attributeNum; i++)
            {
                string _text = (string)configRow["Attribute" + i.ToString()];
                string _controlid = "AttributeName" + i.ToString();
                Label mylabel = (Label)this.AttributeName0.Parent.FindControl(_controlid);
                if (_text != null)
                {
                    mylabel.Text = _text;
                }
            }
            // The add time defaults to now as text. The user may edit it, and CustomValidator1
            // checks that it still parses.
            AddTime.Text = System.DateTime.Now.ToString();

            // The session values are rewritten from the menu row read above.
            Session["MenuName"] = (string)dr["MenuName"];
            Session["FileName"] = (string)dr["FileName"];
            Session["MenuId"] = (string)dr["MenuId"];
        }

        protected void CustomValidator1_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            try
            {
                // Validation passes only if the text parses as a date under the server's culture.
                // An empty or unparsable value throws, and the catch marks it invalid.
                System.DateTime _addtime = System.Convert.ToDateTime(this.AddTime.Text);
                args.IsValid = true;
            }
            catch
            {
                args.IsValid = false;
            }
        }

        protected void Add_Click(object sender, System.EventArgs e)
        {
            if (IsValid)
            {
                // The session is checked again because it may have expired between the first load
                // and the submit.
                string menuId = (string)Session["MenuId"];
                string fileName = (string)Session["FileName"];
                string menuName = (string)Session["MenuName"];

                if (menuId == null)
                {
                    ManagerLogin.Out();
                    return;
                }



                // The stored path is the upload path, the menu id, then Small or Big and a name
                // from FSO.RandomFileName, for example the upload path followed by "12/Small/" and
                // that name.
                string smallpath = string.Format("{0}{1}/Small/{2}", FSO.GetUploadPath(), menuId, FSO.RandomFileName(PicSmall.FileName));
                string bigpath = string.Format("{0}{1}/Big/{2}", FSO.GetUploadPath(), menuId, FSO.RandomFileName(PicBig.FileName));
                // Only the mapped disk paths are used for saving. The unmapped paths are what the
                // row stores.
                string ServerSmallPath = Server.MapPath(smallpath);
                string ServerBigPath = Server.MapPath(bigpath);
                // FSO.PathExists is called for each target before SaveAs, which writes into the
                // folder of that path.
                FSO.PathExists(ServerSmallPath);
                FSO.PathExists(ServerBigPath);

                PicSmall.SaveAs(ServerSmallPath);
                PicBig.SaveAs(ServerBigPath);

                // All fifteen attribute columns are always written. For example, with AttributeNum
                // 3, indices 0 to 2 take the textbox text and indices 3 to 14 get a single space.
                string[] myAttributes;
                myAttributes = new string[15];

                for (int i = 0; i < 15; i++)
                {
                    TextBox mytext = (TextBox)this.Attribute0.Parent.FindControl("Attribute" + i.ToString());
                    if (i < System.Convert.ToInt32(this.AttributeNum.Value))
                    {
                        myAttributes[i] = mytext.Text;
                    }
                    else
                    {
                        myAttributes[i] = " ";
                    }
                }


                PelleTro.ERP.Data.DbFactory dbf = new PelleTro.ERP.Data.DbFactory();
                PelleTro.ERP.Data.IDb db = dbf.DriverDb();
                db.Open();

                // Each row gives column, value, type name and size for db.Insert. MenuId comes
                // from the session, not from the dropdown.
                string[,] myStructure
                    = {{"PicPathSmall", smallpath , "NvarChar" , "0"},
						  {"PicPathBig", bigpath , "NVarChar" , "0"},
						  {"Attribute0", myAttributes[0] , "NVarChar" , "0"},
						  {"Attribute1", myAttributes[1] , "NVarChar" , "0"},
						  {"Attribute2", myAttributes[2] , "NVarChar" , "0"},
						  {"Attribute3", myAttributes[3] , "NVarChar" , "0"},
						  {"Attribute4", myAttributes[4] , "NVarChar" , "0"},
						  {"Attribute5", myAttributes[5] , "NVarChar" , "0"},
						  {"Attribute6", myAttributes[6] , "NVarChar" , "0"},
						  {"Attribute7", myAttributes[7] , "NVarChar" , "0"},
						  {"Attribute8", myAttributes[8] , "NVarChar" , "0"},
						  {"Attribute9", myAttributes[9] , "NVarChar" , "0"},
						  {"Attribute10", myAttributes[10] , "NVarChar" , "0"},
						  {"Attribute11", myAttributes[11] , "NVarChar" , "0"},
						  {"Attribute12", myAttributes[12] , "NVarChar" , "0"},
						  {"Attribute13", myAttributes[13] , "NVarChar" , "0"},
						  {"Attribute14", myAttributes[14] , "NVarChar" , "0"},
						  {"ProductClassId", this.ProductClassIdList.SelectedValue , "int" , "0"},
						  {"ProductName", this.ProductName.Text , "NVarChar" , "32"},
						  {"ProductNumber", this.ProductNumber.Text , "NVarChar" , "32"},
						  {"price", this.Price.Text , "money" , "0"},
						  {"ProductShortContent", this.ProductShortContent.Text , "NVarChar" , "200"},
						  {"ProductContent", this.ProductContent.Value , "NText" , "0"},
						  {"MenuId", (string)Session["MenuId"] , "int" , "0"},
						  {"AddTime", this.AddTime.Text , "DateTime" , "0"},
						  {"SiteLanguage", SiteInfo.SiteLanguage(), "int", "0"},
						  {"KeyWords",this.tb_KeyWords.Text,"NText","0"}};
                db.Insert("Product", myStructure);
                db.Close();
                Msg.Text = "产品添加成功！";
                Msg.Visible = true;
                // Only the product fields are cleared. The class selection and the keywords box
                // keep their values for the next entry.
                this.ProductName.Text = "";
                this.ProductShortContent.Text = "";
                this.ProductContent.Value = "";
                this.ProductNumber.Text = "";
                this.Price.Text = "";

                // Only the attribute boxes in use are cleared, matching the count used when the
                // values were collected.
                for (int i = 0; i < System.Convert.ToInt32(this.AttributeNum.Value); i++)
                {
                    TextBox mytext = (TextBox)this.Attribute0.Parent.FindControl("Attribute" + i.ToString());
                    mytext.Text = "";
                }


                this.AddTime.Text = System.DateTime.Now.ToString();
            }
        }

        /// <summary>
        /// Fails when no file was posted. Otherwise the extension from FSO.GetExtension must be
        /// accepted by FSO.ExtensionValid against the pipe-separated list. The error message is set
        /// in both branches so it names the actual cause.
        /// </summary>
        protected void PicSmallCustomValidator_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            if (PicSmall.HasFile)
            {
                string extension = FSO.GetExtension(PicSmall.FileName);
                string extensionlist = ".jpg|.gif|.png|.bmp";
                args.IsValid = FSO.ExtensionValid(extension, extensionlist);
                this.PicSmallCustomValidator.ErrorMessage = "小图格式错误，合法格式：" + extensionlist;
            }
            else
            {
                this.PicSmallCustomValidator.ErrorMessage = "小图路径选择错误！";
                args.IsValid = false;
            }
        }

        /// <summary>
        /// Same checks as the small picture, applied to the big picture upload.
        /// </summary>
        protected void PicBigCustomValidator_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            if (PicBig.HasFile)
            {
                string extension = FSO.GetExtension(PicBig.FileName);
                string extensionlist = ".jpg|.gif|.png|.bmp";
                args.IsValid = FSO.ExtensionValid(extension, extensionlist);
                this.PicBigCustomValidator.ErrorMessage = "大图格式错误，合法格式：" + extensionlist;
            }
            else
            {
                this.PicBigCustomValidator.ErrorMessage = "大图路径选择错误！";
                args.IsValid = false;
            }
        }

        /// <summary>
        /// Checks only the first AttributeNum boxes. Each box that is empty after trimming adds its
        /// label and a space to the message, so empty boxes 0 and 2 list their two labels in that
        /// order, and any empty box fails validation.
        /// </summary>
        protected void AttributeValidator_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args)
        {
            int attributeNum = System.Convert.ToInt32(this.AttributeNum.Value);
            string messagelist = "";
            bool ValidAll = true;
            for (int i = 0; i < attributeNum; i++)
            {
                Label mylabel = (Label)this.AttributeName0.Parent.FindControl("AttributeName" + i.ToString());

                TextBox mytextbox = (TextBox)this.AttributeName0.Parent.FindControl("Attribute" + i.ToString());
                string textvalue = mytextbox.Text.Trim();
                if (textvalue == null | textvalue == "")
                {
                    messagelist = messagelist + mylabel.Text + " ";
                    ValidAll = false;
                }
            }
            AttributeValidator.ErrorMessage = "必须填写: " + messagelist;
            args.IsValid = ValidAll;
        }
	}
}
