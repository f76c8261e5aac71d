/*
 * Builds SQL Server statement text and SqlParameter objects from the same string[,] layout used
 * for Access: name, value, type name and size per row. WHERE, ORDER BY, table and field text is
 * inserted as given, with no literal rewriting. Empty WHERE text becomes 1=1 in the scalar,
 * top-row, select and paging builders. Paging happens entirely in SQL through a NOT IN subquery on
 * a key column.
 */
namespace PelleTro.ERP.Data.SqlServer
{
	using System;
	using System.Data;
	using System.Web;
	using System.Data.Common;

	using System.Data.SqlClient;
	using System.Text;

	/// <summary>
	/// Summary description for SqlServerStatement.
	/// </summary>
	internal class SqlServerStatement
	{

		private const char PARAMETER_TOKEN = '@';
		/// <summary>
		/// Names are matched regardless of case, and any unknown name defaults to NVarChar.
		/// </summary>
		private static SqlDbType StringToDbType(string str)
		{
			switch (str.ToLower())
			{
				case "bit": return SqlDbType.Bit;
				case "datetime": return SqlDbType.DateTime;
				case "ntext": return SqlDbType.NText;
				case "nvarchar": return SqlDbType.NVarChar;
				case "int": return SqlDbType.Int;
				case "money": return SqlDbType.Money;
				default: return SqlDbType.NVarChar;
			}
		}

		/// <summary>
		/// 创建得到数据的记录Sql
		/// </summary>
        public static string CreateScalarSql(string countStr, string tableName, string whereStr)
		{
			String cmdSql = String.Format("SELECT {0} FROM {1} WHERE {2}", countStr, tableName, whereStr == "" ? "1=1" : whereStr);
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
				// SqlClient matches @name markers by name, so parameter order does not have to
				// follow the column order here.
				vals.Append(PARAMETER_TOKEN + String.Format("{0},", includeColumns[i, 0]));
			}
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
                SqlParameter newParam = new SqlParameter();

				newParam.ParameterName = includeColumns[i, 0];
				newParam.SqlDbType = StringToDbType(includeColumns[i, 2]);
				// Zero or a negative size leaves the default size, and non-numeric text throws
				// FormatException.
				int size = Convert.ToInt32(includeColumns[i, 3]);
				if (size > 0)
				{
					newParam.Size = size;
				}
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
			StringBuilder cms = new StringBuilder();
			for (int i = 0; i < includeColumns.GetLength(0); i++)
			{
				cms.Append(String.Format("[{0}]={1}{0},", includeColumns[i, 0], PARAMETER_TOKEN));

			}

			// Unlike the select builders, an empty whereStr is not replaced by 1=1 here.
			cmdSql = String.Format("UPDATE {0} SET {1} WHERE {2}", tableName, cms.ToString().TrimEnd(' ', ','), whereStr);
			return cmdSql;
		}
		/// <summary>
		/// 修改操作的参数
		/// </summary>
        public static void CreateUpdateParameter(DbCommand cmd, string[,] includeColumns)
		{

			for (int i = 0; i < includeColumns.GetLength(0); i++)
			{
                SqlParameter newParam = new SqlParameter();
				newParam.ParameterName = includeColumns[i, 0];
				newParam.SqlDbType = StringToDbType(includeColumns[i, 2]);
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
			// whereStr is used as given, with no empty check.
			string cmdSql = String.Format("DELETE FROM {0} WHERE {1}", tableName, whereStr);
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
                wS = whereStr; 
            }
			if (orderByStr == "")
			{
				cmdSql = string.Format("SELECT TOP 1 {0} FROM {1} WHERE {2}", fieldList, tableName, wS);
			}
			else
			{
				cmdSql = string.Format("SELECT TOP 1 {0} FROM {1} WHERE {2} ORDER BY {3}", fieldList, tableName, wS, orderByStr);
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
				wS = whereStr;
			}
			if (orderByStr == "")
			{
				cmdSql = string.Format("SELECT {0} FROM {1} WHERE {2}", fieldList, tableName, wS);
			}
			else
			{
				cmdSql = string.Format("SELECT {0} FROM {1} WHERE {2} ORDER BY {3}", fieldList, tableName, wS,orderByStr);
			}
			return cmdSql;
		}

        public static string CreatePageSplitSql(string fieldList, string tableName, string whereStr, 
            string orderByStr, string page, string pageSize, string onlyField)
		{
			string cmdSql;
			int Count;
            // Count is the number of rows on the earlier pages. For example, page 3 with pageSize
            // 10 gives 20.
            Count = (Convert.ToInt32(page) - 1) * Convert.ToInt32(pageSize);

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
                // The inner TOP Count collects the onlyField values of earlier pages, and the
                // outer TOP pageSize takes the next rows that are not among them. For that reason
                // onlyField must be unique per row. On page 1 the subquery is TOP 0, which
                // excludes nothing.
                cmdSql = string.Format("SELECT TOP {5} {0} FROM {1} WHERE {3} NOT IN( SELECT TOP {6} {3} FROM {1} WHERE {2}) AND {2}", fieldList, tableName, wS, onlyField, page, pageSize, Count.ToString());
            }
            else
            {
                // The same ORDER BY applies inside and outside. This makes the excluded keys
                // exactly the ones that come first in the outer ordering, so page 3 of size 10
                // returns rows 21 to 30.
                cmdSql = string.Format("SELECT TOP {6} {0} FROM {1} WHERE {4} NOT IN( SELECT TOP {7} {4} FROM {1} WHERE {2}  ORDER BY {3}) AND {2} ORDER BY {3}", fieldList, tableName, wS, orderByStr, onlyField, page, pageSize, Count.ToString());
            }
			return cmdSql;
		}
	}
}
