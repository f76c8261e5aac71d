/*
 * Implements IDb for SQL Server over one SqlConnection held by the provider. Each method gets its
 * SQL text from SqlServerStatement, wraps it in a new SqlCommand stored in the shared myCmd field,
 * and executes it on that connection, so calls run one after another and Close disposes only the
 * last command. The connection is created in Open, which the string constructor calls; otherwise
 * ConnStr must be set and Open called before any query. Batch Update and Delete run their
 * statements in one SqlTransaction.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;
namespace PelleTro.ERP.Data.SqlServer
{
    internal class SqlServerProvider : PelleTro.ERP.Data.IDb
    {
        private const char PARAMETER_TOKEN = '@';
        /// <summary>
        /// Created only in Open, and every command runs on it; Close disposes it, so a later call
        /// needs Open to run again first.
        /// </summary>
        private System.Data.SqlClient.SqlConnection myConn;
        /// <summary>
        /// Each call replaces it, so it holds only the most recent command.
        /// </summary>
        private System.Data.SqlClient.SqlCommand myCmd;
        private string myConnStr;
        public SqlServerProvider()
        {

        }
        /// <summary>
        /// Opens the connection at once, so a bad connection string makes construction throw.
        /// </summary>
        public SqlServerProvider(string connStr)
        {
            myConnStr = connStr;
            Open();
        }
        public string ConnStr
        {
            get
            {
                return myConnStr;
            }
            set
            {
                myConnStr = value;
            }
        }
        /// <summary>
        /// Each call builds a new SqlConnection from the current ConnStr and replaces any
        /// connection already held.
        /// </summary>
        public void Open()
        {
            //根据连接字符串与连接池创建数据库连接
            myConn = new System.Data.SqlClient.SqlConnection(myConnStr);
            myConn.Open();
        }
        public void Close()
        {
            // Closes only when the connection is open, then disposes the last command and the
            // connection; calling Close before Open fails because myConn is still null.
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

        public int Scalar(string countStr, string tableName, string whereStr)
        {
            string sqlStr = SqlServerStatement.CreateScalarSql(countStr, tableName, whereStr);
            myCmd = new System.Data.SqlClient.SqlCommand(sqlStr, myConn);
            object result = myCmd.ExecuteScalar();
            // ExecuteScalar gives DBNull when the aggregate has no value, e.g. SUM over zero rows,
            // and that becomes 0; Convert.ToInt32 also turns a null result (empty result set) into
            // 0.
            return result is System.DBNull ? 0 : System.Convert.ToInt32(result);
        }
        public int Insert(string tableName, string[,] includeColumns)
        {
            string sqlStr = SqlServerStatement.CreateInsertSql(tableName, includeColumns);
            myCmd = new System.Data.SqlClient.SqlCommand(sqlStr, myConn);
            // Parameters are built from includeColumns on the same command that holds the INSERT
            // text, so the return value is the rows affected by that one INSERT.
            SqlServerStatement.CreateInsertParameter(myCmd, includeColumns);
            return myCmd.ExecuteNonQuery();
        }
        public int Update(string tableName, string[,] includeColumns, string whereStr)
        {
            string sqlStr = SqlServerStatement.CreateUpdateSql(tableName, includeColumns, whereStr);
            myCmd = new System.Data.SqlClient.SqlCommand(sqlStr, myConn);
            SqlServerStatement.CreateUpdateParameter(myCmd, includeColumns);
            return myCmd.ExecuteNonQuery();
        }
        /// <summary>
        /// 批量修改
        /// </summary>
        public int Update(string tableName, string[,] includeColumns, ArrayList whereStr)
        {
            ArrayList sqlStrList = new ArrayList();
            for (int i = 0; i < whereStr.Count; i++)
            {
                string sqlStr = SqlServerStatement.CreateUpdateSql(tableName, includeColumns, whereStr[i].ToString());
                sqlStrList.Add(sqlStr);
            }
            using (SqlTransaction mySqlTrans = myConn.BeginTransaction())
            {

                myCmd = new System.Data.SqlClient.SqlCommand();
                // Parameters are added once and only CommandText changes per statement, so every
                // UPDATE binds the same values.
                SqlServerStatement.CreateUpdateParameter(myCmd, includeColumns);
                myCmd.Connection = myConn;
                myCmd.Transaction = mySqlTrans;
                for (int i = 0; i < sqlStrList.Count; i++)
                {
                    myCmd.CommandText = sqlStrList[i].ToString();
                    myCmd.ExecuteNonQuery();
                }
                // An empty whereStr list commits an empty transaction and still returns 1.
                mySqlTrans.Commit();
                return 1;
            }



        }
        public int Delete(string tableName, string whereStr)
        {
            string sqlStr = SqlServerStatement.CreateDeleteSql(tableName, whereStr);
            myCmd = new System.Data.SqlClient.SqlCommand(sqlStr, myConn);
            return myCmd.ExecuteNonQuery();
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        public int Delete(string tableName, ArrayList whereStr)
        {
            ArrayList sqlStrList = new ArrayList();
            for (int i = 0; i < whereStr.Count; i++)
            {
                string sqlStr = SqlServerStatement.CreateDeleteSql(tableName, whereStr[i].ToString());
                sqlStrList.Add(sqlStr);
            }
            using (SqlTransaction mySqlTrans = myConn.BeginTransaction())
            {

                myCmd = new System.Data.SqlClient.SqlCommand();
                myCmd.Connection = myConn;
                myCmd.Transaction = mySqlTrans;
                for (int i = 0; i < sqlStrList.Count; i++)
                {
                    myCmd.CommandText = sqlStrList[i].ToString();
                    myCmd.ExecuteNonQuery();
                }
                mySqlTrans.Commit();
                return 1;
            }
        }
        public DataRow TopRow(string fieldList, string tableName, string whereStr, string orderByStr)
        {
            string sqlStr = SqlServerStatement.CreateTopRowSql(fieldList, tableName, whereStr, orderByStr);
            myCmd = new System.Data.SqlClient.SqlCommand(sqlStr, myConn);
            return FirstRow(myCmd.ExecuteReader());
        }
        /// <summary>
        /// 带参数查询返回第一条记录
        /// </summary>
        public DataRow TopRow(string fieldList, string tableName, string whereStr, IDataParameter[] parameters, string orderByStr)
        {
            string sqlStr = SqlServerStatement.CreateTopRowSql(fieldList, tableName, whereStr, orderByStr);
            myCmd = new System.Data.SqlClient.SqlCommand(sqlStr, myConn);
            // Each parameter is copied by name and value into a new SqlParameter, so its SQL type
            // is inferred from the value.
            foreach (IDataParameter parameter in parameters)
            {
                myCmd.Parameters.AddWithValue(parameter.ParameterName, parameter.Value);
            }
            return FirstRow(myCmd.ExecuteReader());
        }
        /// <summary>
        /// Copies only the first row of the reader into a new one-row DataTable and returns that
        /// row, or null when there are no rows; the reader is closed in both branches so the shared
        /// connection can run the next command. Columns are added by name only, so they take
        /// DataColumn's default string type, and two result columns with the same name make
        /// Columns.Add throw.
        /// </summary>
        private static DataRow FirstRow(System.Data.SqlClient.SqlDataReader rd)
        {
            if (rd.Read())
            {
                DataTable myDataTable = new DataTable();
                DataRow myNewRow = myDataTable.NewRow();
                for (int i = 0; i < rd.FieldCount; i++)
                {
                    myDataTable.Columns.Add(rd.GetName(i));
                    myNewRow[i] = rd[i];
                }
                myDataTable.Rows.Add(myNewRow);
                rd.Close();
                return myDataTable.Rows[0];
            }
            else
            {
                rd.Close();
                return null;
            }
        }
        /// <summary>
        /// 返回一个SqlDataReader，只读的方式获取查询集的数据。
        /// </summary>
        public IDataReader Reader(string fieldList, string tableName, string whereStr, string orderByStr)
        {
            string sqlStr = SqlServerStatement.CreateSelectSql(fieldList, tableName, whereStr, orderByStr);
            myCmd = new System.Data.SqlClient.SqlCommand(sqlStr, myConn);

            return myCmd.ExecuteReader();
        }
        /// <summary>
        /// 返回一个DataTable，包含查询集的数据。
        /// </summary>
        public DataTable SearchDataTable(string fieldList, string tableName, string whereStr, string orderByStr)
        {
            string sqlStr = SqlServerStatement.CreateSelectSql(fieldList, tableName, whereStr, orderByStr);
            SqlDataAdapter myAdapter = new SqlDataAdapter();
            DataTable myDataTable = new DataTable();
            myCmd = new SqlCommand(sqlStr, myConn);
            myAdapter.SelectCommand = myCmd;
            // Fill leaves an already open connection open, so myConn stays usable afterwards.
            myAdapter.Fill(myDataTable);
            return myDataTable;
        }
        /// <summary>
        /// Same steps and result as SearchDataTable.
        /// </summary>
        public DataTable DataTable(string fieldList, string tableName, string whereStr, string orderByStr)
        {
            string sqlStr = SqlServerStatement.CreateSelectSql(fieldList, tableName, whereStr, orderByStr);
            SqlDataAdapter myAdapter = new SqlDataAdapter();
            DataTable myDataTable = new DataTable();
            myCmd = new SqlCommand(sqlStr, myConn);
            myAdapter.SelectCommand = myCmd;
            myAdapter.Fill(myDataTable);
            return myDataTable;
        }
        /// <summary>
        /// page, pageSize and onlyField go as text to CreatePageSplitSql, which builds the query;
        /// this method only fills a table from it.
        /// </summary>
        public DataTable DataTablePageSplit(string fieldList, string tableName, string whereStr, string orderByStr, string page, string pageSize, string onlyField)
        {
            string sqlStr = SqlServerStatement.CreatePageSplitSql(fieldList, tableName, whereStr, orderByStr, page, pageSize, onlyField);
            SqlDataAdapter myAdapter = new SqlDataAdapter();
            DataTable myDataTable = new DataTable();
            myCmd = new SqlCommand(sqlStr, myConn);
            myAdapter.SelectCommand = myCmd;
            myAdapter.Fill(myDataTable);
            return myDataTable;
        }
        public DataSet DataSet(string fieldList, string tableName, string whereStr, string orderByStr)
        {
            string sqlStr = SqlServerStatement.CreateSelectSql(fieldList, tableName, whereStr, orderByStr);
            SqlDataAdapter myAdapter = new SqlDataAdapter();
            DataSet myDataSet = new DataSet();
            myCmd = new SqlCommand(sqlStr, myConn);
            myAdapter.SelectCommand = myCmd;
            myAdapter.Fill(myDataSet);
            return myDataSet;
        }
    }
}
