/*
 * Runs SQL against the OLE DB database named by the connStr app setting, opening a new connection
 * for each call that its using block closes when the call ends. Scalar reads go through GetSingle,
 * single statements through ExecuteSql, result sets through Query, and batches through
 * ExecuteSqlTran inside one transaction. All of these except the batch build their command with
 * PrepareCommand, which opens the connection and attaches any parameters.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Web.Configuration;

namespace Maticsoft.DBUtility
{
	/// <summary>
	/// OleDb数据访问类：打开站点的数据库（appSettings 中的 connStr）执行语句
	/// </summary>
	internal abstract class DbHelperOleDb
	{
		private static string ConnectionString
		{
			get { return WebConfigurationManager.AppSettings["connStr"]; }
		}

		public static int GetMaxID(string FieldName, string TableName)
		{
			object obj = GetSingle("select max(" + FieldName + ")+1 from " + TableName);
			// A null scalar, as max over an empty table gives, yields 1; otherwise the result is
			// the maximum plus one, so a largest ID of 41 gives 42.
			return obj == null ? 1 : Convert.ToInt32(obj);
		}

		public static bool Exists(string strSql, params OleDbParameter[] cmdParms)
		{
			object obj = GetSingle(strSql, cmdParms);
			// Returns true only when the first value is non-null and non-zero, which suits count
			// queries: a count of 0, or no row at all, gives false.
			return obj != null && Convert.ToInt32(obj) != 0;
		}

		private static object GetSingle(string SQLString, params OleDbParameter[] cmdParms)
		{
			using (OleDbConnection connection = new OleDbConnection(ConnectionString))
			{
				OleDbCommand cmd = PrepareCommand(connection, SQLString, cmdParms);
				object obj = cmd.ExecuteScalar();
				// DBNull is turned into null so that callers only test one case.
				return obj == null || obj == DBNull.Value ? null : obj;
			}
		}

		public static int ExecuteSql(string SQLString, params OleDbParameter[] cmdParms)
		{
			using (OleDbConnection connection = new OleDbConnection(ConnectionString))
			{
				return PrepareCommand(connection, SQLString, cmdParms).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// 执行多条SQL语句（StringBuilder 或 string），实现数据库事务
		/// </summary>
		public static void ExecuteSqlTran(ArrayList SQLStringList)
		{
			using (OleDbConnection connection = new OleDbConnection(ConnectionString))
			{
				connection.Open();
				OleDbTransaction tx = connection.BeginTransaction();
				OleDbCommand cmd = new OleDbCommand();
				cmd.Connection = connection;
				cmd.Transaction = tx;
				try
				{
					foreach (object sql in SQLStringList)
					{
						cmd.CommandText = sql.ToString();
						cmd.ExecuteNonQuery();
					}
					tx.Commit();
				}
				catch
				{
					// A failing statement undoes the earlier statements of the batch before the
					// exception is rethrown to the caller.
					tx.Rollback();
					throw;
				}
			}
		}

		public static DataSet Query(string SQLString)
		{
			return Query(SQLString, new OleDbParameter[0]);
		}

		public static DataSet Query(string SQLString, params OleDbParameter[] cmdParms)
		{
			using (OleDbConnection connection = new OleDbConnection(ConnectionString))
			{
				OleDbDataAdapter da = new OleDbDataAdapter(PrepareCommand(connection, SQLString, cmdParms));
				DataSet ds = new DataSet();
				da.Fill(ds, "ds");
				return ds;
			}
		}

		private static OleDbCommand PrepareCommand(OleDbConnection connection, string cmdText, OleDbParameter[] cmdParms)
		{
			// The connection is opened here, so callers pass it closed and rely on their own using
			// block to close it.
			connection.Open();
			OleDbCommand cmd = new OleDbCommand(cmdText, connection);
			foreach (OleDbParameter parm in cmdParms)
			{
				cmd.Parameters.Add(parm);
			}
			return cmd;
		}
	}
}
