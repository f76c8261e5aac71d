/*
 * Shared helpers for the front site and the admin pages. The category helpers turn parent-linked
 * rows into an indented table, an ID list, tree nodes and breadcrumb links. The remaining helpers
 * cover MD5 password hashing, the client IP and random digit strings. The tree methods match each
 * row's parent column, as text, against the parent ID and recurse on each match, so they scan the
 * whole table once per visited node. Category links come from ClassUrl, which builds a rewritten
 * or a query-string address depending on whether GetURLRewriterFile reports a postfix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using PelleTro.AdminUrl.BLL;

namespace PelleTro.ERP.WebsiteData
{
	/// <summary>
	/// 通用函数：分类树、密码散列、客户端 IP、随机数
	/// </summary>
	public static class Function
	{
		/// <summary>
		/// One shared generator is used, locked in RandNum, because Random is not thread-safe and
		/// instances created close together can repeat the same sequence.
		/// </summary>
		private static readonly Random random = new Random();

		/// <summary>
		/// URL 重写的后缀名(如 ".html")，没有则返回空
		/// </summary>
		public static string GetPostfixName()
		{
			return new GetURLRewriterFile().GetPostfix();
		}

		/// <summary>
		/// 把 source 中从 parentId 开始的分类树按深度优先复制到 target，textField + "Text" 列写入带缩进的显示文字
		/// </summary>
		public static void PopulateTable(DataTable source, DataTable target, string textField, string idField, string parentField, int parentId, int depth)
		{
			foreach (DataRow row in source.Rows)
			{
				// The comparison is on text, so a parent column holding 0 matches parentId 0,
				// while a null parent becomes "" and matches nothing.
				if (Convert.ToString(row[parentField]) != parentId.ToString())
				{
					continue;
				}
				DataRow copy = target.NewRow();
				// The target's leading columns must line up with the source's columns, and the
				// target also needs a column named textField + "Text".
				copy.ItemArray = row.ItemArray;
				copy[textField + "Text"] = Indent(depth) + row[textField];
				target.Rows.Add(copy);
				// Each row's children are added right after it, which gives depth-first order.
				PopulateTable(source, target, textField, idField, parentField, Convert.ToInt32(row[idField]), depth + 1);
			}
		}

		/// <summary>
		/// 每深一级一个全角空格，最后一级为"┠"
		/// </summary>
		private static string Indent(int depth)
		{
			// Depth 0 gives "", depth 1 gives "┠", and depth 3 gives two ideographic spaces
			// followed by "┠".
			return depth == 0 ? "" : new string('　', depth - 1) + "┠";
		}

		/// <summary>
		/// rootId(includeRoot 时)及其所有下级的编号，以逗号分隔
		/// </summary>
		public static string ChildIdList(DataTable table, string idField, string parentField, string rootId, bool includeRoot)
		{
			List<string> ids = new List<string>();
			if (includeRoot)
			{
				ids.Add(rootId);
			}
			AddChildIds(table, idField, parentField, rootId, ids);
			// For root "3" with children "5" and "8" in table order, and "9" under "5",
			// includeRoot gives "3,5,9,8".
			return string.Join(",", ids.ToArray());
		}

		private static void AddChildIds(DataTable table, string idField, string parentField, string parentId, List<string> ids)
		{
			foreach (DataRow row in table.Rows)
			{
				if (Convert.ToString(row[parentField]) == parentId)
				{
					string id = Convert.ToString(row[idField]);
					ids.Add(id);
					AddChildIds(table, idField, parentField, id, ids);
				}
			}
		}

		/// <summary>
		/// 在 parent 下递归加入 parentId 的下级分类节点，链接到该分类的前台页面
		/// </summary>
		public static void PopulateTreeNode(DataTable table, TreeNode parent, string textField, string idField, string parentField, int parentId, string fileNameField, string attributer)
		{
			foreach (DataRow row in table.Rows)
			{
				if (Convert.ToString(row[parentField]) != parentId.ToString())
				{
					continue;
				}
				TreeNode node = new TreeNode(Convert.ToString(row[textField]), Convert.ToString(row[idField]));
				node.NavigateUrl = ClassUrl(Convert.ToString(row[fileNameField]), attributer);
				parent.ChildNodes.Add(node);
				PopulateTreeNode(table, node, textField, idField, parentField, Convert.ToInt32(row[idField]), fileNameField, attributer);
			}
		}

		/// <summary>
		/// 从顶级分类到 currentId 的导航链接，每项前有"&amp;gt;"
		/// </summary>
		public static string PopulateSiteMapPath(DataTable table, string textField, string idField, string parentField, string currentId, string fileNameField, string attributer)
		{
			string path = "";
			string id = currentId;
			// 一棵树的深度不超过它的行数
			for (int i = 0; i < table.Rows.Count; i++)
			{
				DataRow row = FindRow(table, idField, id);
				if (row == null)
				{
					break;
				}
				// Each ancestor is put in front, so the top-level category comes first. The walk
				// stops when a parent ID matches no row, such as a top-level parent of 0.
				path = string.Format("&gt;<a href=\"{0}\">{1}</a>", ClassUrl(Convert.ToString(row[fileNameField]), attributer), row[textField]) + path;
				id = Convert.ToString(row[parentField]);
			}
			return path;
		}

		private static DataRow FindRow(DataTable table, string idField, string id)
		{
			foreach (DataRow row in table.Rows)
			{
				if (Convert.ToString(row[idField]) == id)
				{
					return row;
				}
			}
			return null;
		}

		/// <summary>
		/// 分类页面地址：重写时 {FileName}{属性}-{语言}{后缀}，否则 {页面}.aspx?FileName=..&amp;Language=..
		/// </summary>
		private static string ClassUrl(string fileName, string attributer)
		{
			// The application root, such as "/" or "/site/".
			string root = VirtualPathUtility.ToAbsolute("~/");
			string postfix = GetPostfixName();
			// With postfix ".html", fileName "about", attributer "1" and language "2" this gives
			// "/about1-2.html"; without a postfix it gives
			// "/SinglePage.aspx?FileName=about&Language=2".
			if (postfix != "")
			{
				return string.Format("{0}{1}{2}-{3}{4}", root, fileName, attributer, Website.GetLanguage(), postfix);
			}
			return string.Format("{0}{1}.aspx?FileName={2}&Language={3}", root, MenuProvider.FormatMenuUrl(attributer), fileName, Website.GetLanguage());
		}

		/// <summary>
		/// 密码散列：32 位大写十六进制 MD5
		/// </summary>
		public static string MD5(string text)
		{
			// HashPasswordForStoringInConfigFile returns uppercase hex, so stored passwords must
			// use the same form for ManagerLogin and MemberLogin to match them.
			return FormsAuthentication.HashPasswordForStoringInConfigFile(text, "MD5");
		}

		/// <summary>
		/// 当前请求的客户端 IP
		/// </summary>
		public static string GetIP()
		{
			// UserHostAddress is the address of the direct peer, so behind a proxy it is the
			// proxy's address.
			return HttpContext.Current.Request.UserHostAddress;
		}

		/// <summary>
		/// length 位随机数字
		/// </summary>
		public static string RandNum(int length)
		{
			StringBuilder digits = new StringBuilder();
			lock (random)
			{
				for (int i = 0; i < length; i++)
				{
					// Next(10) gives 0 to 9 and leading zeros are kept, so length 4 may give
					// "0371". A length of 0 or less gives "".
					digits.Append(random.Next(10));
				}
			}
			return digits.ToString();
		}
	}
}
