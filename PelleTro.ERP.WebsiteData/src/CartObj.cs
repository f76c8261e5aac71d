/*
 * Keeps a shopping cart in session state, one per site language. The cart is a Hashtable from
 * product ID to quantity, stored under "GoodsList" plus the language, and the total price is
 * stored under "GoodsGross" plus the language. Every method builds its key through
 * Website.GetLanguage, so switching language switches to a separate cart and total. GoodsList
 * creates and stores the table on first use, so the other methods never see null.
 */
using System.Collections;
using System.Web;

namespace PelleTro.ERP.WebsiteData
{
	/// <summary>
	/// 购物车：每种语言一个 Session["GoodsList" + 语言](产品编号 → 数量)，总价另存
	/// </summary>
	public static class CartObj
	{
		private static Hashtable GoodsList()
		{
			string key = "GoodsList" + Website.GetLanguage();
			Hashtable goods = (Hashtable)HttpContext.Current.Session[key];
			if (goods == null)
			{
				goods = new Hashtable();
				HttpContext.Current.Session[key] = goods;
			}
			return goods;
		}

		private static string GrossKey()
		{
			return "GoodsGross" + Website.GetLanguage();
		}

		/// <summary>
		/// 加入一件产品(忽略空编号和 0)
		/// </summary>
		public static void Add(string productId)
		{
			if (productId == "" || productId == "0")
			{
				return;
			}
			Hashtable goods = GoodsList();
			// The count is read before it is incremented, so a new product starts at 1, and adding
			// a product that already has quantity 2 gives 3.
			goods[productId] = GetGoodsNum(productId) + 1;
		}

		/// <summary>
		/// 购物车中的产品编号，以逗号分隔；空购物车为 "0"
		/// </summary>
		public static string IdList()
		{
			Hashtable goods = GoodsList();
			if (goods.Count == 0)
			{
				return "0";
			}
			string[] ids = new string[goods.Count];
			goods.Keys.CopyTo(ids, 0);
			// The IDs come in the Hashtable's key order, which is not sorted.
			return string.Join(",", ids);
		}

		/// <summary>
		/// 产品的数量
		/// </summary>
		public static int GetGoodsNum(string productId)
		{
			object num = GoodsList()[productId];
			return num == null ? 0 : (int)num;
		}

		/// <summary>
		/// 修改产品的数量(小于 1 即移出购物车)
		/// </summary>
		public static void UpDate(string productId, int num)
		{
			if (num < 1)
			{
				Del(productId);
				return;
			}
			GoodsList()[productId] = num;
		}

		/// <summary>
		/// 移出产品
		/// </summary>
		public static void Del(string productId)
		{
			GoodsList().Remove(productId);
		}

		/// <summary>
		/// 清空购物车
		/// </summary>
		public static void Char()
		{
			GoodsList().Clear();
		}

		/// <summary>
		/// 购物车中商品的件数(数量之和)
		/// </summary>
		public static int GetGoodsCount()
		{
			int count = 0;
			// Each value is an int, because Add and UpDate store only ints.
			foreach (int num in GoodsList().Values)
			{
				count += num;
			}
			return count;
		}

		/// <summary>
		/// 保存总价
		/// </summary>
		public static void SetGross(float gross)
		{
			HttpContext.Current.Session[GrossKey()] = gross;
		}

		/// <summary>
		/// 总价，两位小数(未保存时为 "0.00")
		/// </summary>
		public static string GetGross()
		{
			object gross = HttpContext.Current.Session[GrossKey()];
			// A stored total of 12.5 gives "12.50".
			return (gross == null ? 0f : (float)gross).ToString("0.00");
		}

		/// <summary>
		/// 清除总价
		/// </summary>
		public static void GrossChar()
		{
			HttpContext.Current.Session.Remove(GrossKey());
		}
	}
}
