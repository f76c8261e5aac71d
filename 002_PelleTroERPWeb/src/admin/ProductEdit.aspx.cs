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
        string MenuId = (string)Session["MenuId"];
        string FileName = (string)Session["FileName"];
        string MenuName = (string)Session["MenuName"];
        //判断是否在线
        if (MenuId == null)
        {
            PelleTro.ERP.WebsiteData.ManagerLogin.Out();
            return;
        }
        else
        {
            string temp_menuId = MenuId;
            string temp_op = (Request.Params["op"] == null) ? "" : "&op=Hidden";
            ProductLink.NavigateUrl = "Product.aspx?menuId=" + temp_menuId + temp_op;
            this.MenuName.Text = MenuName;
        }        
        string ProductId = Request.QueryString["ProductId"];
        if (ProductId == null)
        {
            string temp_op = (Request.Params["op"] == null) ? "" : "?op=Hidden";
            ShowProductId.Text = "→ <a href=\"ProductList.aspx" + temp_op + "\">请选择需编辑的产品</a>";
            Msg.Text = "→ <a href=\"ProductList.aspx" + temp_op + "\">请选择需编辑的产品</a>";
            Msg.CssClass = "errorMsg";
            Msg.Visible = true;
            Edit.Enabled =false;
            return;
        }
        PelleTro.ERP.Data.DbFactory MyData = new PelleTro.ERP.Data.DbFactory();
        PelleTro.ERP.Data.IDb DB = MyData.DriverDb();
        DB.Open();
        DataTable ProductClassData = DB.DataTable("ClassName,ParentId,ProductClassId", "ProductClass", string.Format("MenuId={0} AND DeleteClass=0", MenuId), "OrderId ASC");
        ProductClassData.Columns.Add("ClassNameText");
        DataTable NewTable = ProductClassData.Clone();
        PelleTro.ERP.WebsiteData.Function.PopulateTable(ProductClassData, NewTable, "ClassName", "ProductClassId", "ParentId", 0, 0);
        ProductClassIdList.DataSource = NewTable;
        ProductClassIdList.DataTextField = "ClassNameText";
        ProductClassIdList.DataValueField = "ProductClassId";
        ProductClassIdList.DataBind();
        DataRow ProductConfigData = DB.TopRow("ProductConfigId,AttributeNum,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14", "ProductConfig", string.Format("MenuId={0}", MenuId), "");
        DataRow ProductInfo = DB.TopRow("ProductName,Price,ProductNumber,ProductClassId,ProductId,ProductContent,ProductShortContent,PicPathSmall,PicPathBig,AddTime,Attribute0,Attribute1,Attribute2,Attribute3,Attribute4,Attribute5,Attribute6,Attribute7,Attribute8,Attribute9,Attribute10,Attribute11,Attribute12,Attribute13,Attribute14,KeyWords", "Product", string.Format("ProductId={0}", Convert.ToInt32(ProductId)), "");
        DB.Close();
        int AttributeNumValue = Convert.ToInt32((string)ProductConfigData["AttributeNum"]);
        AttributeNum.Value = AttributeNumValue.ToString();
        for (int i = 0; i < AttributeNumValue; i++)
        {
            string ProductConfigValue = (string)ProductConfigData["Attribute" + i.ToString()];
            string ProductValue = (string)ProductInfo["Attribute" + i.ToString()];
            Label AttributeNameLabel = (Label)AttributeName0.Parent.FindControl("AttributeName" + i.ToString());
            TextBox AttributeTextBox = (TextBox)AttributeName0.Parent.FindControl("Attribute" + i.ToString());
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
        ProductClassIdList.SelectedValue = (string)ProductInfo["ProductClassId"];
        PicBigHyperLink.NavigateUrl = (string)ProductInfo["PicPathBig"];
        PicSmallHyperLink.NavigateUrl = (string)ProductInfo["PicPathSmall"];
            tb_KeyWords.Text= (string)ProductInfo["KeyWords"];
    }


    protected void Edit_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            string MenuId = (string)Session["MenuId"];
            string FileName = (string)Session["FileName"];
            string MenuName = (string)Session["MenuName"];
            //判断是否在线
            if (MenuId == null)
            {
                PelleTro.ERP.WebsiteData.ManagerLogin.Out();
                return;
            }
            string temp_menuId = MenuId;
            string FileRootPath;
            string PhysicalUploadPath;
            if (PicSmall.HasFile)
            {
                FileRootPath = PelleTro.ERP.WebsiteData.FSO.GetUploadPath() + temp_menuId + "/Small/" + PelleTro.ERP.WebsiteData.FSO.RandomFileName(PicSmall.FileName);
                PhysicalUploadPath = Server.MapPath(FileRootPath);
                PelleTro.ERP.WebsiteData.FSO.PathExists(PhysicalUploadPath);
                PicSmall.SaveAs(PhysicalUploadPath);
                PicSmallHyperLink.NavigateUrl = FileRootPath;
            }
            string FileRootPath2;
            string PhysicalUploadPath2;
            if (PicBig.HasFile)
            {
                FileRootPath2 = PelleTro.ERP.WebsiteData.FSO.GetUploadPath() + temp_menuId + "/Big/" + PelleTro.ERP.WebsiteData.FSO.RandomFileName(PicBig.FileName);
                PhysicalUploadPath2 = Server.MapPath(FileRootPath2);
                PelleTro.ERP.WebsiteData.FSO.PathExists(PhysicalUploadPath2);
                PicBig.SaveAs(PhysicalUploadPath2);
                PicBigHyperLink.NavigateUrl = FileRootPath2;
            }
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
            PelleTro.ERP.Data.DbFactory MyData = new PelleTro.ERP.Data.DbFactory();
            PelleTro.ERP.Data.IDb DB = MyData.DriverDb();
            DB.Open();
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
	{"ProductShortContent",ProductShortContent.Text.ToString(),"NVarChar","200"}, 
        {"AddTime",AddTime.Text.ToString(),"DateTime","0"}, 
        {"ProductClassId",ProductClassIdList.SelectedValue.ToString(),"int","0"}, 
        {"ProductContent",ProductContent.Value.ToString(),"NText","0"},
            {"KeyWords",tb_KeyWords.Text.ToString(),"NText","0"}
            };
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
            DateTime teststring = Convert.ToDateTime(AddTime.Text);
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
            string AllowExtensionStr = ".jpg|.gif|.png|.bmp";
            args.IsValid = PelleTro.ERP.WebsiteData.FSO.ExtensionValid(FileExtension, AllowExtensionStr);
            PicSmallCustomValidator.ErrorMessage = "小图格式错误，合法格式：" + AllowExtensionStr;
        }
        else
        {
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
        int AttributeNumValue = Convert.ToInt32(AttributeNum.Value);
        string FailString = "";
        bool GoodFlag = true;
        for (int i = 0; i < AttributeNumValue; i++)
        {
            Label AttributeNameLabel = (Label)AttributeName0.Parent.FindControl("AttributeName" + i.ToString());
            TextBox AttributeTextBox = (TextBox)AttributeName0.Parent.FindControl("Attribute" + i.ToString());
            string AttributeValue = AttributeTextBox.Text.Trim();
            if (AttributeValue == null || AttributeValue == "")
            {
                FailString = FailString + AttributeNameLabel.Text + " ";
                GoodFlag = false;
            }
        }
        AttributeValidator.ErrorMessage = "必须填写: " + FailString;
        args.IsValid = GoodFlag;
    }
    }
}
