/*
 * Runs SQL against an OLE DB connection for the IDb interface. AccessStatement builds each
 * statement's text, and everything runs on the one connection kept in myConn. The connection opens
 * in either of two ways: the string constructor opens it, or the caller sets ConnStr and then
 * calls Open. Close must come last. Each data method builds a fresh command and stores it in
 * myCmd, so Close disposes only the most recent command. The batch Update and Delete overloads run
 * all their statements inside one transaction. DataTablePageSplit trims an oversized query result
 * down to one page in memory.
 */
namespace PelleTro.ERP.Data.Access
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Collections;
	using System.Web;

	/// <summary>
	/// Summary description for AccessProvider.
	/// </summary>
	internal class AccessProvider:IDb
	{
		private const char PARAMETER_TOKEN = '@';
		/// <summary>
		/// Shared by every method. It is null until Open runs, so calling any query method first
		/// throws NullReferenceException.
		/// </summary>
		private OleDbConnection myConn;
		/// <summary>
		/// Each call that runs a statement replaces this. Close disposes whichever command was set
		/// last, if there is one.
		/// </summary>
		private OleDbCommand myCmd;
		private string myConnStr;

		/// <summary>
		/// Leaves the connection unopened. The caller must set ConnStr and then call Open before
		/// running any statement.
		/// </summary>
		public AccessProvider()
		{
		}

		/// <summary>
		/// Stores the connection string and opens the connection at once, so a bad string fails
		/// here rather than at the first query.
		/// </summary>
		public AccessProvider(string connStr)
		{
			myConnStr = connStr;
			Open();
		}

		public string ConnStr
		{
			get { return myConnStr; }
			set { myConnStr = value; }
		}


		/// <summary>
		/// 打开数据库连接
		/// </summary>
		public void Open()
		{
			// Builds a new connection from the current ConnStr. Changing ConnStr later has no
			// effect until Open is called again.
			myConn = new OleDbConnection(myConnStr);
			myConn.Open();
		}

		/// <summary>
		/// 关闭数据库连接
		/// </summary>
		public void Close()
		{
			// The state check lets Close run on a connection that is already closed. The command
			// and the connection are disposed either way.
			if (myConn.State == ConnectionState.Open)
			{
				myConn.Close();
			}
			if (myCmd != null)
			{
				myCmd.Dispose();
			}
			myConn.Dispose();
		}


		/// <summary>
		/// countStr is placed verbatim in the SELECT list, for example COUNT(*) or MAX(Id).
		/// </summary>
		public int Scalar(string countStr, string tableName, string whereStr)
		{
			string commandText = AccessStatement.CreateScalarSql(countStr, tableName, whereStr);
			myCmd = new OleDbCommand(commandText, myConn);
			object result = myCmd.ExecuteScalar();
			// ExecuteScalar yields the first column of the first row. A DBNull result, as from SUM
			// over no rows, becomes 0. No rows at all gives null, which Convert.ToInt32 also maps
			// to 0.
			return result is DBNull ? 0 : Convert.ToInt32(result);
		}

		/// <summary>
		/// 是插入记录
		/// </summary>
		/// <param name="tableName">表名称</param>
		/// <param name="includeColumns">[0]为要插入到的字段名称，1为要插入的值，2为字段类型，3为长度</param>
		public int Insert(string tableName, string[,] includeColumns)
		{
			string commandText = AccessStatement.CreateInsertSql(tableName, includeColumns);
			myCmd = new OleDbCommand(commandText, myConn);
			// The SQL names each parameter @column, and the parameters are added in the same row
			// order. OleDbCommand binds parameters by position, so the two loops in
			// AccessStatement must keep their orders matched.
			AccessStatement.CreateInsertParameter(myCmd, includeColumns);
			return myCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// 修改记录
		/// </summary>
		public int Update(string tableName, string[,] includeColumns, string whereStr)
		{
			// An empty whereStr becomes 1=1, so the UPDATE applies to every row of the table.
			string commandText = AccessStatement.CreateUpdateSql(tableName, includeColumns, whereStr);
			myCmd = new OleDbCommand(commandText, myConn);
			AccessStatement.CreateUpdateParameter(myCmd, includeColumns);
			return myCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// 批量修改记录
		/// </summary>
		public int Update(string tableName, string[,] includeColumns, ArrayList whereStr)
		{
			ArrayList commandTextlist = new ArrayList();
			for (int i = 0; i < whereStr.Count; i++)
			{
				// Each WHERE string gets its own UPDATE text. All of them share one parameter set
				// built once from includeColumns, so every matched row receives the same values.
				string commandText = AccessStatement.CreateUpdateBatchSql(tableName, includeColumns, whereStr[i].ToString());
				commandTextlist.Add(commandText);
			}
			// If any statement throws, Commit is skipped, and disposing the uncommitted
			// transaction rolls back every earlier statement in the batch.
			using (OleDbTransaction trans = myConn.BeginTransaction())
			{
				myCmd = new OleDbCommand();
				AccessStatement.CreateUpdateParameter(myCmd, includeColumns);
				myCmd.Connection = myConn;
				myCmd.Transaction = trans;
				for (int i = 0; i < commandTextlist.Count; i++)
				{
					myCmd.CommandText = commandTextlist[i].ToString();
					myCmd.ExecuteNonQuery();
				}
				trans.Commit();
			}
			// Returns 1 whatever the row counts were, even for an empty list. An exception is the
			// only sign of failure.
			return 1;
		}

		/// <summary>
		/// 将实体类表信息转换为字符串数组
		/// </summary>
		protected string[,] GetColumns(DataTable table, int i)
		{
			// Builds the includeColumns layout used by Insert and Update for row i. Each row holds
			// the column name, the value as text, a type name for StringToDbType, and a size,
			// where 0 means no size is set.
			string[,] strArray = new string[5, 4] {{"Title", table.Rows[i]["Title"].ToString(),"NVarChar","32"},
                                                                   {"Author", table.Rows[i]["Author"].ToString(),"NVarChar","32"},
                                                                   {"AddTime", table.Rows[i]["AddTime"].ToString(),"DateTime","0"},
                                                                   {"ArticleClassId", table.Rows[i]["ArticleClassId"].ToString(),"int","0"},
                                                                   {"ArticleContent", table.Rows[i]["ArticleContent"].ToString(),"NText","0"},
			};
			return strArray;
		}

		/// <summary>
		/// 删除记录
		/// </summary>
		public int Delete(string tableName, string whereStr)
		{
			// whereStr goes through FormatWhereStr, but it is not replaced by 1=1 when empty.
			string commandText = AccessStatement.CreateDeleteSql(tableName, whereStr);
			myCmd = new OleDbCommand(commandText, myConn);
			return myCmd.ExecuteNonQuery();
		}

		/// <summary>
		/// 批量删除记录
		/// </summary>
		public int Delete(string tableName, ArrayList whereStr)
		{
			ArrayList commandTextlist = new ArrayList();
			for (int i = 0; i < whereStr.Count; i++)
			{
				string commandText = AccessStatement.CreateDeleteSql(tableName, whereStr[i].ToString());
				commandTextlist.Add(commandText);
			}
			// Same transaction pattern as the batch Update: the deletes commit together or are all
			// rolled back.
			using (OleDbTransaction trans = myConn.BeginTransaction())
			{
				myCmd = new OleDbCommand();
				myCmd.Connection = myConn;
				myCmd.Transaction = trans;
				for (int i = 0; i < commandTextlist.Count; i++)
				{
					myCmd.CommandText = commandTextlist[i].ToString();
					myCmd.ExecuteNonQuery();
				}
				trans.Commit();
			}
			return 1;
		}


		public DataRow TopRow(string fieldList, string tableName, string whereStr, string orderByStr)
		{
			string commandText = AccessStatement.CreateTopRowSql(fieldList, tableName, whereStr, orderByStr);
			myCmd = new OleDbCommand(commandText, myConn);
			// FirstRow closes the reader before returning, which frees the connection for the next
			// command.
			return FirstRow(myCmd.ExecuteReader());
		}

		/// <summary>
		/// 带参数查询返回第一条记录(参数按位置绑定)
		/// </summary>
		public DataRow TopRow(string fieldList, string tableName, string whereStr, IDataParameter[] parameters, string orderByStr)
		{
			string commandText = AccessStatement.CreateTopRowSql(fieldList, tableName, whereStr, orderByStr);
			myCmd = new OleDbCommand(commandText, myConn);
			foreach (IDataParameter parameter in parameters)
			{
				// Only the name and the value are copied, so each parameter's type is inferred
				// from its value. Because OLE DB binds by position, the array order must match the
				// order of the markers in whereStr.
				myCmd.Parameters.Add(new OleDbParameter(parameter.ParameterName, parameter.Value));
			}
			return FirstRow(myCmd.ExecuteReader());
		}

		/// <summary>
		/// Copies the first record into a detached one-row DataTable with untyped columns named
		/// after the reader's fields, and returns null when there is no row. Two fields with the
		/// same name, as from a join, make Columns.Add throw.
		/// </summary>
		private static DataRow FirstRow(OleDbDataReader dr)
		{
			if (dr.Read())
			{
				DataTable dt = new DataTable();
				DataRow newRow = dt.NewRow();
				for (int i = 0; i < dr.FieldCount; i++)
				{
					dt.Columns.Add(dr.GetName(i));
					newRow[i] = dr[i];
				}
				dt.Rows.Add(newRow);
				dr.Close();
				return dt.Rows[0];
			}
			else
			{
				dr.Close();
				return null;
			}

		}


		/// <summary>
		/// The caller receives an open reader on the shared connection and must close it. Close on
		/// this class does not close it.
		/// </summary>
		public IDataReader Reader(string fieldList, string tableName, string whereStr, string orderByStr)
		{
            string commandText = AccessStatement.CreateSelectSql(fieldList, tableName, whereStr, orderByStr);
			myCmd = new OleDbCommand(commandText, myConn);
			return myCmd.ExecuteReader();
		}

        public DataTable DataTable(string fieldList, string tableName, string whereStr, string orderByStr)
		{
			string commandText = AccessStatement.CreateSelectSql(fieldList, tableName, whereStr, orderByStr);
			OleDbDataAdapter da = new OleDbDataAdapter();
			DataTable dt = new DataTable();
			myCmd = new OleDbCommand(commandText, myConn);
			da.SelectCommand = myCmd;
			// Fill leaves an already open connection open, so the shared connection stays usable
			// afterwards.
			da.Fill(dt);
			return dt;
		}

        public DataTable SearchDataTable(string fieldList, string tableName, string whereStr, string orderByStr)
        {
            // SearchCreateSelectSql skips FormatWhereStr, so quoted dates and '1' or '0' literals
            // reach the database exactly as written.
            string commandText = AccessStatement.SearchCreateSelectSql(fieldList, tableName, whereStr, orderByStr);
            OleDbDataAdapter da = new OleDbDataAdapter();
            DataTable dt = new DataTable();
            myCmd = new OleDbCommand(commandText, myConn);
            da.SelectCommand = myCmd;
            da.Fill(dt);
            return dt;
        }


		public DataSet DataSet(string fieldList, string tableName, string whereStr, string orderByStr)
		{
			string commandText = AccessStatement.CreateSelectSql(fieldList, tableName, whereStr, orderByStr);
			OleDbDataAdapter da = new OleDbDataAdapter();
			DataSet ds = new DataSet();
			myCmd = new OleDbCommand(commandText, myConn);
			da.SelectCommand = myCmd;
			// Fills the DataSet with one table from the same SELECT that the DataTable method
			// builds.
			da.Fill(ds);
			return ds;
		}


        public DataTable DataTablePageSplit(string fieldList, string tableName, string whereStr, 
            string orderByStr, string page, string pageSize,string onlyField)
		{
            // The SQL returns the first page times pageSize rows. Only the rows of the requested
            // page are then copied into a clone that has the same columns.
            string commandText = AccessStatement.CreatePageSplitSql(fieldList, tableName, whereStr, orderByStr, page, pageSize,onlyField);
			OleDbDataAdapter da = new OleDbDataAdapter();
			DataTable myDataTable = new DataTable();
			myCmd = new OleDbCommand(commandText, myConn);
			da.SelectCommand = myCmd;
			da.Fill(myDataTable);
            //用来取出指定页的数据

            DataTable table = myDataTable.Clone();
            int pageNumber = Convert.ToInt32(page);
            int Psize =Convert.ToInt32(pageSize);
            int pageStart = (pageNumber - 1) * Psize;
            for (int i = 0; i < Psize; i++)
            {
                // Example: page 3 with pageSize 10 fetches 30 rows and keeps indexes 20 through
                // 29. A short last page yields fewer rows, and a page past the end yields an empty
                // table.
                int index = pageStart + i;
                if( index< myDataTable.Rows.Count )
                {
                    table.ImportRow(myDataTable.Rows[index]);
                }
                
            }

			return table;
		}

	}
}
