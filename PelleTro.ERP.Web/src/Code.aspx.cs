/*
 * Renders a random four-digit code as a PNG and keeps it in session. The plain digits go to
 * Session["fontcode"] and their MD5 hash to the key Website.CodeString. ValidateCode then writes
 * the image and ends the response. RndNum draws digits from a cryptographic generator through
 * NextIndex.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using PelleTro.ERP.WebsiteData;
using PelleTro.ERP.Web;
using PelleTro.ERP.Data;

namespace PelleTro.ERP.Web
{
    /// <summary>
    /// Code 的摘要说明。
    /// </summary>
    public partial class Code : BasePage
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            Validate validate = new Validate();
            if (validate.validateC() && validate.validateD())
            {
                string VNum = RndNum(4);
                Session["fontcode"] = VNum;
                Session[Website.CodeString] = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(VNum, "md5");
                ValidateCode(VNum);
            }
            else
            {
                Response.Redirect("message.htm");
            }
        }
        private void ValidateCode(string VNum)
        {
            // Width is 9.5 px per digit, so 4 digits give a 38×18 canvas.
            int imgwidth = (int)(VNum.Length * 9.5);
            Bitmap image = new Bitmap(imgwidth, 18);
            Graphics gra = Graphics.FromImage(image);
            Brush redBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
            gra.DrawString(VNum, new System.Drawing.Font("宋体", 12), redBrush, 0, 0);
            MemoryStream ms = new MemoryStream();
            image.Save(ms, ImageFormat.Png);
            Response.ClearContent();
            Response.ContentType = "image/Png";
            Response.BinaryWrite(ms.ToArray());
            // Disposal has to come before Response.End, because End stops the request and no later
            // line runs.
            gra.Dispose();
            image.Dispose();
            Response.End();
        }
        public string RndNum(int VcodeNum)
        {
            string str = "0,1,2,3,4,5,6,7,8,9";
            //一个数组，用来产生随机数的
            string[] strArr = str.Split(',');
            //验证码字符，具体根据业务需要改变
            string VNum = "";
            // previousIndex holds the last index drawn. If the same index comes up twice in a row,
            // the whole code is thrown away and rebuilt, so no two adjacent digits are equal.
            int previousIndex = -1;
            using (RandomNumberGenerator rd = RandomNumberGenerator.Create())
            {
                for (int i = 1; i < VcodeNum + 1; i++)
                {
                    //返回介于给定范围的随机数位
                    int digitIndex = NextIndex(rd, 9);
                    if (previousIndex != -1 && previousIndex == digitIndex)
                    {
                        return RndNum(VcodeNum);
                    }
                    previousIndex = digitIndex;
                    VNum += strArr[digitIndex];
                }
            }
            return VNum;
        }
        /// <summary>
        /// Rejection sampling gives an unbiased index in 0..max-1. With max 9, limit is 256 - 256 %
        /// 9 = 252; bytes 252–255 are redrawn, and each index 0..8 comes from exactly 28 byte
        /// values.
        /// </summary>
        private static int NextIndex(RandomNumberGenerator rd, int max)
        {
            byte[] buffer = new byte[1];
            int limit = 256 - (256 % max);
            do
            {
                rd.GetBytes(buffer);
            }
            while (buffer[0] >= limit);
            return buffer[0] % max;
        }
    }
}
