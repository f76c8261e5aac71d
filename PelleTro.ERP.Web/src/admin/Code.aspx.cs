/*
 * Produces a four-digit image code. Page_Load gets the digits from RndNum and stores them in
 * Session["backcode"]. ValidateCode then writes them as a PNG and ends the response, so the page
 * returns only image bytes.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PelleTro.ERP.Web.admin
{
	/// <summary>
	/// Code 的摘要说明。
	/// </summary>
	public class Code : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.Page.Title = "网奇CWMS后台管理";
			//调用获得随机数方法
			string strNum = RndNum(4);
			//记录验证码
			Session["backcode"]=strNum;
			ValidateCode(strNum);

		}

		private void ValidateCode(string VNum)
		{
			// Width is 9.5 pixels per character, truncated to an int; four digits give an image 38
			// by 18 pixels.
			int iWidth = (int)(VNum.Length * 9.5);
			System.Drawing.Bitmap image = new System.Drawing.Bitmap(iWidth, 18);
			Graphics g = Graphics.FromImage(image);
			Font f = new System.Drawing.Font("宋体", 12);
			Brush b = new System.Drawing.SolidBrush(Color.Red);
			g.DrawString(VNum,f, b, 0, 0);
			MemoryStream ms = new MemoryStream();
			image.Save(ms, ImageFormat.Png);
			Response.ClearContent();
			Response.ContentType = "image/Png";
			Response.BinaryWrite(ms.ToArray());
			g.Dispose();
			image.Dispose();
			// Response.End stops the page here so no page markup follows the image bytes.
			Response.End();
		}

		/// <summary>
		/// 产生随机数
		/// </summary>
		/// <param name="VcodeNum">随机数数量</param>
		/// <returns>产生是随机数字符</returns>
		public string RndNum(int VcodeNum)
		{
			//可用字符创建随机字符串
			string StrChar="0,1,2,3,4,5,6,7,8,9";
			string[] VcArray=StrChar.Split(',');//按逗号分隔成数组
			string VNum="";
			int temp=-1;//记录上次随机数，避免生成重复数
			RandomNumberGenerator rand=RandomNumberGenerator.Create();
			for(int i=1;i<VcodeNum+1;i++)
			{
				int t=NextIndex(rand,VcArray.Length);//产生0到VcArray.Length-1的随机整数
				// When a draw equals the previous one, the whole string starts over instead of
				// redrawing one digit, so no two adjacent digits match; for example draws 7, 2, 2
				// restart at the third draw.
				if (temp!=-1 && temp==t)
				{
					//调用自身重新生成随机数
					return RndNum(VcodeNum); 
				}
				temp=t;//保存本次随机数
				VNum+=VcArray[t];//把生成的随机数加到字符串中
			}
			return VNum;
		}

		//产生0到max-1的随机整数
		private static int NextIndex(RandomNumberGenerator rand, int max)
		{
			byte[] buffer = new byte[4];
			rand.GetBytes(buffer);
			// Four random bytes are read as an unsigned integer and reduced modulo max, giving an
			// index from 0 to max-1.
			return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)max);
		}

	}
}
