/*
 * Defines the database operations the data layer uses. Instead of whole SQL statements, the
 * helpers take table names, field lists, WHERE text and ORDER BY text as strings. A connection
 * string is set and Open is called before the other methods, and Close releases the connection.
 * The ArrayList overloads of Update and Delete apply one statement per condition inside a
 * transaction.
 */
using System.Collections;
using System.Data;
namespace PelleTro.ERP.Data
{
    public interface IDb
    {
        #region Properties
        //连接数据库字符串
        string ConnStr { get; set; }
        #endregion

        #region Methods
        //打开，关闭数据库
        void Open();
        void Close();
        //查询函数(统计以及聚合函数)
        int Scalar(string countStr, string tableName, string whereStr);
        //包装插入函数，用于插入一条记录
        int Insert(string tableName, string[,] includeColumns);
        //包装修改函数，用于修改一条记录
        int Update(string tableName, string[,] includeColumns, string whereStr);
        //包装修改函数，用于修改多条记录(事务)
        int Update(string tableName, string[,] includeColumns, ArrayList whereStr);
        //包装删除函数，用于删除一条记录
        int Delete(string tableName, string whereStr);
        //包装删除函数，用于删除多条记录(事务)
        int Delete(string tableName, ArrayList whereStr);
        //查询返回第一条记录
        DataRow TopRow(string fieldList, string tableName, string whereStr, string orderByStr);
        //带参数查询返回第一条记录
        DataRow TopRow(string fieldList, string tableName, string whereStr, IDataParameter[] parameters, string orderByStr);
        //查询返回一个DataReader(只读的方式获取查询集的数据)
        IDataReader Reader(string fieldList, string tableName, string whereStr, string orderByStr);
        //查询返回一个DataTable
        DataTable DataTable(string fieldList, string tableName, string whereStr, string orderByStr);
        //查询返回一个DataTable
        DataTable SearchDataTable(string fieldList, string tableName, string whereStr, string orderByStr);
        //查询返回一个DataSet
        DataSet DataSet(string fieldList, string tableName, string whereStr, string orderByStr);
        //查询返回分页表
        DataTable DataTablePageSplit(string fieldList, string tableName, string whereStr, string orderByStr, string page, string pageSize, string onlyField);
        #endregion
    }
}
