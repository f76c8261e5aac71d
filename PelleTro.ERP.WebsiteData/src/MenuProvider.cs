/*
 * Maps channel codes to display names and page names. The instance properties each return a fresh
 * SortedList of location, type or target options. The static methods turn a type code into the
 * front page name or into the admin management URL. Any code outside 1 to 5, including 901 for
 * external links, gives an empty string from both static methods.
 */
using System.Collections;

namespace PelleTro.ERP.WebsiteData
{
	/// <summary>
	/// 频道(菜单)的位置、属性、打开方式，以及频道的前台页面和后台管理页面
	/// </summary>
	public class MenuProvider
	{
		/// <summary>
		/// 菜单位置：0 主导航，1 顶部，2 底部
		/// </summary>
		public SortedList Location
		{
			get
			{
				SortedList list = new SortedList();
				list.Add("0", "主导航");
				list.Add("1", "顶部导航");
				list.Add("2", "底部导航");
				return list;
			}
		}

		/// <summary>
		/// 频道属性：1 单页，2 文章，3 图片，4 产品，5 留言表单，901 外部链接
		/// </summary>
		public SortedList Attributer
		{
			get
			{
				// SortedList compares the keys as strings, so "901" sorts after "5".
				SortedList list = new SortedList();
				list.Add("1", "原创文章");
				list.Add("2", "资讯文章");
				list.Add("3", "图文信息");
				list.Add("4", "产品展示");
				list.Add("5", "表单递交");
				list.Add("901", "外部链接");
				return list;
			}
		}

		/// <summary>
		/// 链接打开方式(第二项 _self 为默认)
		/// </summary>
		public SortedList Target
		{
			get
			{
				// "_blank" sorts before "_self", which puts _self at index 1.
				SortedList list = new SortedList();
				list.Add("_blank", "新窗口");
				list.Add("_self", "本窗口");
				return list;
			}
		}

		/// <summary>
		/// 频道属性对应的前台页面名(不含扩展名)
		/// </summary>
		public static string FormatMenuUrl(string attributer)
		{
			// Function.ClassUrl appends ".aspx" to these names when no URL postfix is set.
			switch (attributer)
			{
				case "1": return "SinglePage";
				case "2": return "News";
				case "3": return "Pictrue";
				case "4": return "Product";
				case "5": return "Message";
				default: return "";
			}
		}

		/// <summary>
		/// 频道的后台内容管理页面(相对 admin/)
		/// </summary>
		public static string FormatContentManagerUrl(string attributer, string menuId)
		{
			switch (attributer)
			{
				case "1": return "Page.aspx?menuId=" + menuId;
				case "2": return "Article.aspx?menuId=" + menuId;
				case "3": return "Pic.aspx?menuId=" + menuId;
				case "4": return "Product.aspx?menuId=" + menuId;
				case "5": return "Message.aspx?menuId=" + menuId;
				default: return "";
			}
		}
	}
}
