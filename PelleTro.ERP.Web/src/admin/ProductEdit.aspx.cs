/*
 * Loads one product, chosen by the ProductId query value, into an edit form with a class dropdown
 * and up to fifteen attributes configured per menu, and writes the form back to Product when Edit
 * is clicked. The menu context comes from session values; when MenuId is missing, the manager is
 * logged out through ManagerLogin.Out. Bind runs only on the first request and stores the
 * attribute count in the hidden field AttributeNum, which Edit_Click and AttributeValidator read
 * on postback. Custom validators check that AddTime parses, the image file extensions, and that
 * every shown attribute is filled; Edit_Click writes only when the page is valid.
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
    public partial class ProductEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Title = "示例CWMS后台管理";
        // The error style is the default for the first request; postbacks switch to the plain msg
        // style so the success message from Edit_Click uses it, and Bind's missing-product path
        // sets errorMsg again.
        Msg.CssClass = "errorMsg";
        Msg.Visible = false;
        if (!IsPostBack)
        {
            Bind();
        }
        else
        {
            Msg.CssClass = "msg";
        }
    }

    protected void Bind()
    {
        string menuId = (string)Session["MenuId"];
        string fileName = (string)Session["FileName"];
        string menuName = (string)Session["MenuName"];
        //判断是否在线
        if (menuId == null)
        {
            PelleTro.ERP.WebsiteData.ManagerLogin.Out();
            return;
        }
        else
        {
            // Any op parameter is carried forward as op=Hidden. It uses & here because it follows
            // menuId, and ? in the list link below because it is the first parameter there.
            string op = (Request.Params["op"] == null) ? "" : "&op=Hidden";
            ProductLink.NavigateUrl = "Product.aspx?menuId=" + menuId + op;
            this.MenuName.Text = menuName;
        }        
        string ProductId = Request.QueryString["ProductId"];
        // Without a ProductId, the page shows a link to the product list, disables Edit and
        // returns before opening the database.
        if (ProductId == null)
        {
            string op = (Request.Params["op"] == null) ? "" : "?op=Hidden";
            ShowProductId.Text = "→ <a href=\"ProductList.aspx" + op + "\">请选择需编辑的产品</a>";
            Msg.Text = "→ <a href=\"ProductList.aspx" + op + "\">请选择需编辑的产品</a>";
            Msg.CssClass = "errorMsg";
            Msg.Visible = true;
            Edit.Enabled =false;
            return;
        }
        PelleTro.ERP.Data.DbFactory MyDbFactory = new PelleTro.ERP.Data.DbFactory();
        PelleTro.ERP.Data.IDb DB = MyDbFactory.DriverDb();
        DB.Open();
        // Only classes of this menu with DeleteClass=0 are read, ordered by OrderId.
        DataTable ProductClassData = DB.DataTable("ClassName,ParentId,ProductClassId", "ProductClass", string.Format("MenuId={0} AND DeleteClass=0", menuId), "OrderId ASC");
        // The column is added before Clone so that NewTable's schema includes ClassNameText, which
        // the dropdown uses as its display text.
        ProductClassData.Columns.Add("ClassNameText");
        DataTable NewTable = ProductClassData.Clone();
        // NewTable receives the rows PopulateTable writes from ProductClassData, starting with the
        // two trailing zero arguments.
        PelleTro.ERP.WebsiteData.Function.PopulateTable(ProductClassData, NewTable, "ClassName", "ProductClassId", "ParentId", 0, 0);
        ProductClassIdList.DataSource = NewTable;
        ProductClassIdList.DataTextField = "ClassNameText";
        ProductClassIdList.DataValueField = "ProductClassId";
        ProductClassIdList.DataBind();
        // The per-menu config row gives the attribute count and the display name of each attribute
        // slot.
        DataRow ProductConfigData = DB.TopRow("ProductConfigId,AttributeNum,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14", "ProductConfig", string.Format("MenuId={0}", menuId), "");
        DataRow ProductInfo = DB.TopRow("ProductName,Price,ProductNumber,ProductClassId,ProductId,ProductContent,ProductShortContent,PicPathSmall,PicPathBig,AddTime,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14,KeyWords", "Product", string.Format("ProductId={0}", Convert.ToInt32(ProductId)), "");
        DB.Close();
        // AttributeNum is read as a string and then converted. For example, "3" makes the loop
        // fill the labels and boxes 0 to 2, and leaves slots 3 to 14 as the markup sets them.
        int AttributeNumValue = Convert.ToInt32((string)ProductConfigData["AttributeNum"]);
        AttributeNum.Value = AttributeNumValue.ToString();
        for (int i = 0; i < AttributeNumValue; i++)
        {
            string ProductConfigValue = (string)ProductConfigData["Attribute" + i.ToString()];
            string ProductValue = (string)ProductInfo["Attribute" + i.ToString()];
            // The slot controls are found through AttributeName0's parent, so every AttributeNameN
            // and AttributeN must sit in that same naming container.
            Label AttributeNameLabel = (Label)AttributeName0.Parent.FindControl("AttributeName" + i.ToString());
            TextBox AttributeTextBox = (TextBox)AttributeName0.Parent.FindControl("Attribute" + i.ToString());
            // A slot is filled only when both its config name and its product value are non-null;
            // otherwise it keeps its markup text.
            if (ProductConfigValue != null && ProductValue != null)
            {
                AttributeNameLabel.Text = ProductConfigValue;
                AttributeTextBox.Text = ProductValue;
            }
        }
        ShowProductId.Text = (string)ProductInfo["ProductId"];
        ProductName.Text = (string)ProductInfo["ProductName"];
        ProductNumber.Text = (string)ProductInfo["ProductNumber"];
        Price.Text = (string)ProductInfo["Price"];
        ProductShortContent.Text = (string)ProductInfo["ProductShortContent"];
        ProductContent.Value = (string)ProductInfo["ProductContent"];
        AddTime.Text = (string)ProductInfo["AddTime"];
        // The stored class id must match one of the ProductClassId values bound into the dropdown
        // just above.
        ProductClassIdList.SelectedValue = (string)ProductInfo["ProductClassId"];
        PicBigHyperLink.NavigateUrl = (string)ProductInfo["PicPathBig"];
        PicSmallHyperLink.NavigateUrl = (string)ProductInfo["PicPathSmall"];
            tb_KeyWords.Text= (string)ProductInfo["KeyWords"];
    }


    protected void Edit_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            // The session is checked again because it can expire between the first load and this
            // postback.
            string menuId = (string)Session["MenuId"];
            string fileName = (string)Session["FileName"];
            string menuName = (string)Session["MenuName"];
            //判断是否在线
            if (menuId == null)
            {
                PelleTro.ERP.WebsiteData.ManagerLogin.Out();
                return;
            }
            string SmallVirtualPath;
            string SmallPhysicalPath;
            // The hyperlink URL is the value written to PicPathSmall below, so a new upload
            // replaces it here, before the update array is built.
            if (PicSmall.HasFile)
            {
                // The path is the upload root, then menuId, then /Small/, then a random name built
                // from the uploaded file's name. PathExists is called on the mapped physical path
                // before SaveAs.
                SmallVirtualPath = PelleTro.ERP.WebsiteData.FSO.GetUploadPath() + menuId + "/Small/" + PelleTro.ERP.WebsiteData.FSO.RandomFileName(PicSmall.FileName);
                SmallPhysicalPath = Server.MapPath(SmallVirtualPath);
                PelleTro.ERP.WebsiteData.FSO.PathExists(SmallPhysicalPath);
                PicSmall.SaveAs(SmallPhysicalPath);
                PicSmallHyperLink.NavigateUrl = SmallVirtualPath;
            }
            string BigVirtualPath;
            string BigPhysicalPath;
            if (PicBig.HasFile)
            {
                BigVirtualPath = PelleTro.ERP.WebsiteData.FSO.GetUploadPath() + menuId + "/Big/" + PelleTro.ERP.WebsiteData.FSO.RandomFileName(PicBig.FileName);
                BigPhysicalPath = Server.MapPath(BigVirtualPath);
                PelleTro.ERP.WebsiteData.FSO.PathExists(BigPhysicalPath);
                PicBig.SaveAs(BigPhysicalPath);
                PicBigHyperLink.NavigateUrl = BigVirtualPath;
            }
            // All fifteen attribute columns are always written. Slots at or above AttributeNum get
            // a single space, so with AttributeNum "2", indexes 0 and 1 come from the boxes and
            // indexes 2 to 14 become " ".
            string[] AttributeValue = new string[15];
            for (int i = 0; i < 15; i++)
            {
                TextBox AttributeTextBox = (TextBox)Attribute0.Parent.FindControl("Attribute" + i.ToString());
                if (i < Convert.ToInt32(AttributeNum.Value))
                {
                    AttributeValue[i] = AttributeTextBox.Text;
                }
                else
                {
                    AttributeValue[i] = " ";
                }
            }
            PelleTro.ERP.Data.DbFactory MyDbFactory = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb DB = MyDbFactory.DriverDb();
            DB.Open();
            // Each row holds a column name, its value, a type name and a size, and the whole array
            // is passed to Update with the where clause.
            string[,] Data = new string[25, 4]{
        {"PicPathSmall",PicSmallHyperLink.NavigateUrl,"NvarChar","0"}, 
        {"PicPathBig",PicBigHyperLink.NavigateUrl,"NVarChar","0"}, 
        {"Attribute0",AttributeValue[0],"NVarChar","0"},  
        {"Attribute1",AttributeValue[1],"NVarChar","0"}, 
        {"Attribute2",AttributeValue[2],"NVarChar","0"},  
        {"Attribute3",AttributeValue[3],"NVarChar","0"}, 
        {"Attribute4",AttributeValue[4],"NVarChar","0"}, 
        {"Attribute5",AttributeValue[5],"NVarChar","0"}, 
        {"Attribute6",AttributeValue[6],"NVarChar","0"}, 
        {"Attribute7",AttributeValue[7],"NVarChar","0"}, 
        {"Attribute8",AttributeValue[8],"NVarChar","0"}, 
        {"Attribute9",AttributeValue[9],"NVarChar","0"}, 
        {"Attribute10",AttributeValue[10],"NVarChar","0"}, 
        {"Attribute11",AttributeValue[11],"NVarChar","0"}, 
        {"Attribute12",AttributeValue[12],"NVarChar","0"}, 
        {"Attribute13",AttributeValue[13],"NVarChar","0"}, 
        {"Attribute14",AttributeValue[14],"NVarChar","0"}, 
        {"ProductName",ProductName.Text,"NVarChar","32"},  
        {"ProductNumber",ProductNumber.Text,"NVarChar","32"},  
        {"price",Price.Text,"money","0"}, 
	{"ProductShortContent",ProductShortContent.Text,"NVarChar","200"}, 
        {"AddTime",AddTime.Text,"DateTime","0"}, 
        {"ProductClassId",ProductClassIdList.SelectedValue,"int","0"}, 
        {"ProductContent",ProductContent.Value,"NText","0"},
            {"KeyWords",tb_KeyWords.Text,"NText","0"}
            };
            // The product key comes from the ShowProductId label, which Bind set on the first
            // request, not from the query string, and it is converted to int before it reaches the
            // where clause.
            DB.Update("Product", Data, string.Format("ProductId ={0}", Convert.ToInt32(ShowProductId.Text)));
            DB.Close();
            Msg.Text = "产品更新成功！";
            Msg.Visible = true;
        }

    }
    protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
    {
        try
        {
            // Any exception from the conversion, including one from empty or unparsable text,
            // marks the date as invalid.
            DateTime testTime = Convert.ToDateTime(AddTime.Text);
            args.IsValid = true;
        }
        catch
        {
            args.IsValid = false;
        }
    }
    protected void PicSmallCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        if (PicSmall.HasFile)
        {
            string FileExtension = PelleTro.ERP.WebsiteData.FSO.GetExtension(PicSmall.FileName);
            // The allowed extensions are one pipe-separated string, and the same string is shown
            // in the error message.
            string AllowExtensionStr = ".jpg|.gif|.png|.bmp";
            args.IsValid = PelleTro.ERP.WebsiteData.FSO.ExtensionValid(FileExtension, AllowExtensionStr);
            PicSmallCustomValidator.ErrorMessage = "小图格式错误，合法格式：" + AllowExtensionStr;
        }
        else
        {
            // Without an uploaded file, this validator fails with the path message.
            PicSmallCustomValidator.ErrorMessage = "小图路径选择错误！";
            args.IsValid = false;
        }
    }
    protected void PicBigCustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        if (PicBig.HasFile)
        {
            string FileExtension = PelleTro.ERP.WebsiteData.FSO.GetExtension(PicBig.FileName);
            string AllowExtensionStr = ".jpg|.gif|.png|.bmp";
            args.IsValid = PelleTro.ERP.WebsiteData.FSO.ExtensionValid(FileExtension, AllowExtensionStr);
            PicBigCustomValidator.ErrorMessage = "大图格式错误，合法格式：" + AllowExtensionStr;
        }
        else
        {
            PicBigCustomValidator.ErrorMessage = "大图路径选择错误！";
            args.IsValid = false;
        }
    }
    protected void AttributeValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // The count comes from the hidden field that Bind filled, so the validator checks exactly
        // the slots that were shown.
        int AttributeNumValue = Convert.ToInt32(AttributeNum.Value);
        string FailString = "";
        bool AllFilled = true;
        for (int i = 0; i < AttributeNumValue; i++)
        {
            Label AttributeNameLabel = (Label)AttributeName0.Parent.FindControl("AttributeName" + i.ToString());
            TextBox AttributeTextBox = (TextBox)AttributeName0.Parent.FindControl("Attribute" + i.ToString());
            // Trim makes a whitespace-only value count as empty.
            string AttributeValue = AttributeTextBox.Text.Trim();
            if (AttributeValue == null || AttributeValue == "")
            {
                // The names of the empty slots are collected with trailing spaces; for example,
                // empty Color and Size give "Color Size ".
                FailString = FailString + AttributeNameLabel.Text + " ";
                AllFilled = false;
            }
        }
        // The message is set on every call but is shown only when AllFilled is false.
        AttributeValidator.ErrorMessage = "必须填写: " + FailString;
        args.IsValid = AllFilled;
    }
    }
}
