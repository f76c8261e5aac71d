/*
 * Builds Access SQL text and OLE DB parameters for AccessProvider. Column data arrives as
 * string[,] rows of name, value, type name and size. Names are bracketed in the SQL and turned
 * into @name markers, and the parameters are added in the same row order. Every WHERE builder
 * except SearchCreateSelectSql passes the text through FormatWhereStr. Every builder except
 * CreateUpdateBatchSql and CreateDeleteSql turns an empty WHERE into 1=1. Table, field and ORDER
 * BY text is inserted verbatim.
 */
namespace PelleTro.ERP.Data.Access
{
	using System;
	using System.Data.Common;
	using System.Data.OleDb;
	using System.Web;
	using System.Text;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Summary description for AccessStatement.
	/// </summary>
	internal class AccessStatement
	{
		private const char PARAMETER_TOKEN = '@';

		/// <summary>
		/// Matches the type name from column 2 regardless of case. Any unknown name, such as
		/// varchar, falls back to VarWChar, and a null name throws on ToLower.
		/// </summary>
		private static OleDbType StringToDbType(string str)
		{
			switch (str.ToLower())
			{
				case "bit": return OleDbType.Boolean;
				case "datetime": return OleDbType.DBTimeStamp;
				case "ntext": return OleDbType.LongVarChar;
				case "nvarchar": return OleDbType.VarWChar;
				case "int": return OleDbType.Integer;
				case "money": return OleDbType.Currency;
				default: return OleDbType.VarWChar;
			}
		}

		/// <summary>
		/// 创建得到数据的记录Sql
		/// </summary>
        public static string CreateScalarSql(string countStr, string tableName, string whereStr)
		{
			string wS = whereStr == "" ? "1=1" : FormatWhereStr(whereStr);
			String cmdSql = String.Format("SELECT {0} FROM {1} WHERE {2}", countStr, tableName, wS);
			return cmdSql;
		}

		/// <summary>
		/// 创建插入到Sql语句
		/// </summary>
        public static string CreateInsertSql(string tableName, string[,] includeColumns)
		{
			string cmdSql;
			StringBuilder cols = new StringBuilder();
			StringBuilder vals = new StringBuilder();
			for (int i = 0; i < includeColumns.GetLength(0); i++)
			{
				cols.Append(String.Format("[{0}],", includeColumns[i, 0]));
				vals.Append(PARAMETER_TOKEN + String.Format("{0},", includeColumns[i, 0]));
			}
			// For the rows Title and Author this yields INSERT INTO t([Title],[Author])
			// VALUES(@Title,@Author). TrimEnd drops the trailing comma.
			cmdSql = String.Format("INSERT INTO {0}({1}) VALUES({2})", tableName, cols.ToString().TrimEnd(' ', ','), vals.ToString().TrimEnd(' ', ','));
			return cmdSql;
		}

		/// <summary>
		/// 创建插入到Sql的参数
		/// </summary>
        public static void CreateInsertParameter(DbCommand cmd, string[,] includeColumns)
		{

			for (int i = 0; i < includeColumns.GetLength(0); i++)
			{
				OleDbParameter newParam = new OleDbParameter();

				newParam.ParameterName = includeColumns[i, 0];
				newParam.OleDbType = StringToDbType(includeColumns[i, 2]);
				// Column 3 is parsed as the size. Zero or a negative value leaves the provider
				// default, and non-numeric text throws FormatException.
				int size = Convert.ToInt32(includeColumns[i, 3]);
				if (size > 0)
				{
					newParam.Size = size;
				}
				// The value is bound as a string, and the provider converts it to the declared
				// OleDbType when the command runs.
				newParam.Value = includeColumns[i, 1];
				cmd.Parameters.Add(newParam);
			}
		}

		/// <summary>
		/// 创建修改的Sql语句
		/// </summary>
        public static string CreateUpdateSql(string tableName, string[,] includeColumns, string whereStr)
		{
			string cmdSql;

			string wS;
			if (whereStr == "")
			{
				wS = "1=1";
			}
			else
			{
				wS = FormatWhereStr(whereStr);
			}

			StringBuilder cms = new StringBuilder();
			for (int i = 0; i < includeColumns.GetLength(0); i++)
			{
				// Each row gives [name]=@name, so Title produces [Title]=@Title.
				cms.Append(String.Format("[{0}]={1}{0},", includeColumns[i, 0], PARAMETER_TOKEN));

			}

			cmdSql = String.Format("UPDATE {0} SET {1} WHERE {2}", tableName, cms.ToString().TrimEnd(' ', ','), wS);
			return cmdSql;

		}
		/// <summary>
		/// 创建修改的批量Sql语句
		/// </summary>
        public static string CreateUpdateBatchSql(string tableName, string[,] includeColumns, string whereStr)
		{
            
			string cmdSql;        
			// The empty-to-1=1 substitution that CreateUpdateSql applies is not done here.
			string wS = FormatWhereStr(whereStr);

			StringBuilder cms = new StringBuilder();
			for (int i = 0; i < includeColumns.GetLength(0); i++)
			{
				cms.Append(string.Format("[{0}]={1}{0},", includeColumns[i, 0], PARAMETER_TOKEN));

			}

			cmdSql = String.Format("UPDATE {0} SET {1} WHERE {2}", tableName, cms.ToString().TrimEnd(' ', ','), wS);
			return cmdSql;

		}

		/// <summary>
		/// 修改操作的参数
		/// </summary>
        public static void CreateUpdateParameter(DbCommand cmd, string[,] includeColumns)
		{

			// Builds the same parameters as CreateInsertParameter. The batch Update builds this
			// set once and reuses it for every statement.
			for (int i = 0; i < includeColumns.GetLength(0); i++)
			{
				OleDbParameter newParam = new OleDbParameter();
				newParam.ParameterName = includeColumns[i, 0];
				newParam.OleDbType = StringToDbType(includeColumns[i, 2]);
				int size = Convert.ToInt32(includeColumns[i, 3]);
				if (size > 0)
				{
					newParam.Size = size;
				}
				newParam.Value = includeColumns[i, 1];
				cmd.Parameters.Add(newParam);
			}
		}


        public static string CreateDeleteSql(string tableName, string whereStr)
		{
			string wS = FormatWhereStr(whereStr);

			string cmdSql = String.Format("DELETE FROM {0} WHERE {1}", tableName, wS);
			return cmdSql;

		}


        public static string CreateTopRowSql(string fieldList, string tableName, string whereStr, string orderByStr)
		{
			string cmdSql;
			string wS;
			if (whereStr == "")
			{
				wS = "1=1";
			}
			else
			{
				wS = FormatWhereStr(whereStr);
			}
			if (orderByStr == "")
			{
				// Without ORDER BY, the database decides which row TOP 1 returns.
				cmdSql = string.Format("SELECT TOP 1 {0} FROM {1} WHERE {2}", fieldList, tableName, wS);
			}
			else
			{
				cmdSql = string.Format("SELECT TOP 1 {0} FROM {1} WHERE {2} ORDER BY {3}", fieldList, tableName, wS, orderByStr);
			}
			return cmdSql;
		}


		/// <summary>
		/// Same as CreateSelectSql, except the WHERE text skips FormatWhereStr.
		/// </summary>
		public static string SearchCreateSelectSql(string fieldList, string tableName, string whereStr, string orderByStr)
		{
			string cmdSql;
			string wS;
			if (whereStr == "")
			{
				wS = "1=1";
			}
			else
			{
				wS = whereStr;
			}
			if (orderByStr == "")
			{
				cmdSql = string.Format("SELECT {0} FROM {1} WHERE {2}", fieldList, tableName, wS);
			}
			else
			{
				cmdSql = string.Format("SELECT {0} FROM {1} WHERE {2} ORDER BY {3}", fieldList, tableName, wS, orderByStr);
			}
			return cmdSql;
		}

        public static string CreateSelectSql(string fieldList, string tableName, string whereStr, string orderByStr)
		{
			string cmdSql;
			string wS;
			if (whereStr == "")
			{
				wS = "1=1";
			}
			else
			{
				wS = FormatWhereStr(whereStr);
			}
			if (orderByStr == "")
			{
				cmdSql = string.Format("SELECT {0} FROM {1} WHERE {2}", fieldList, tableName, wS);
			}
			else
			{
				cmdSql = string.Format("SELECT {0} FROM {1} WHERE {2} ORDER BY {3}", fieldList, tableName, wS, orderByStr);
			}
			return cmdSql;
		}


        public static string CreatePageSplitSql(string fieldList, string tableName, string whereStr,
            string orderByStr, string page, string pageSize, string onlyField)
		{
			string cmdSql;
			int Count;
			// Count is the number of rows through the end of the requested page. For example, page
			// 2 with pageSize 15 gives TOP 30, and AccessProvider then drops the first 15 rows in
			// memory.
			Count = Convert.ToInt32(page) * Convert.ToInt32(pageSize);

			string wS;
			if (whereStr == "")
			{
				wS = "1=1";
			}
			else
			{
				wS = FormatWhereStr(whereStr);
			}


			if (orderByStr == "")
			{
				cmdSql = string.Format("SELECT TOP {3} {0} FROM {1} WHERE {2}", fieldList, tableName, wS, Count.ToString());

			}
			else
			{
				cmdSql = string.Format("SELECT TOP {4} {0} FROM {1} WHERE {2} ORDER BY {3}", fieldList, tableName, wS, orderByStr, Count.ToString());
			}
			return cmdSql;
		}




		protected static string FormatWhereStr(string whereStr)
		{
			String temp = whereStr;
			if (whereStr != null)
			{
				// Each single-quoted literal containing a digit pattern of the form yyyy-m-d gets
				// # in place of its quotes, the Access date delimiter. So AddTime>'yyyy-m-d'
				// becomes AddTime>#yyyy-m-d#.
				temp = Regex.Replace(temp, @"'(?<datetime>[^']*?\d{2,4}-\d{1,2}-\d{1,2}[^']*?)'", "#${datetime}#");
				// Only the exact quoted literals '1' and '0' become true and false. A null
				// whereStr is returned unchanged.
				temp = temp.Replace("'1'", "true");
				temp = temp.Replace("'0'", "false");
			}
			return temp;
		}



	}



}
