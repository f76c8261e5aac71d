/*
 * Reads and writes rows of the Postfix table (ID, PostfixName, IsUse) through the DbHelperOleDb
 * helper, mapping them to and from the Model.Postfix entity. Single-row methods bind OleDb
 * parameters. The batch methods turn each ID in an ArrayList into its own statement and hand the
 * whole list to ExecuteSqlTran. New rows take their ID from GetMaxId rather than from the
 * database, so Add fetches it before inserting.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
using System.Collections;	
using System.Data.OleDb;

namespace PelleTro.AdminUrl.DAL
{
	/// <summary>
	/// 数据访问类:Postfix
	/// </summary>
	public class Postfix
	{

		public Postfix()
		{}

	    /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("ID", "Postfix"); 
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string name)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select count(1) from Postfix");
            strSql.Append(" where PostfixName=@PostfixName");
            OleDbParameter[] parameters = {
					new OleDbParameter("@PostfixName", OleDbType.VarChar,50)};
            // A null name is sent as DBNull so the parameter is still bound; under ordinary SQL
            // comparison the count then matches no row.
            parameters[0].Value = (object)name ?? DBNull.Value;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(PelleTro.AdminUrl.Model.Postfix model)
		{
			// The ID is assigned before the insert, so the value returned at the end is the one
			// written to the row.
			model.ID=GetMaxId(); //不是自动编号的接受生成的最大ID編號
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Postfix(");
			strSql.Append("ID,PostfixName,IsUse)");
			strSql.Append(" values (");
			strSql.Append("@ID,@PostfixName,@IsUse)");
			// OleDb binds parameters by position, not by name, so this array must stay in the same
			// order as the values list.
			OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4),
					new OleDbParameter("@PostfixName", OleDbType.VarChar,50),
					new OleDbParameter("@IsUse", OleDbType.Integer,2)};
			parameters[0].Value = model.ID;
			parameters[1].Value = model.PostfixName;
			parameters[2].Value = model.IsUse;

			DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
            return model.ID; //取回生成的编号
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(PelleTro.AdminUrl.Model.Postfix model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Postfix set ");
			strSql.Append("PostfixName=?,");
			strSql.Append("IsUse=?");
			strSql.Append(" where ID=?");
			// These fill the three ? markers in order: name, flag, then the ID in the where
			// clause; reordering the array would write values into the wrong columns.
			OleDbParameter[] parameters = {
					new OleDbParameter("@PostfixName", OleDbType.VarChar,50),
					new OleDbParameter("@IsUse", OleDbType.Integer,2),
					new OleDbParameter("@ID", OleDbType.Integer,4)};
			parameters[0].Value = model.PostfixName;
			parameters[1].Value = model.IsUse;
			parameters[2].Value = model.ID;

			DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
        /// <summary>
        /// 批量更新数据
        /// </summary>
        public void Update(ArrayList strid)
        {
            ArrayList sqlList = new ArrayList();
            // Each ID goes through Convert.ToInt32 while the list is built, so a non-numeric entry
            // throws before any statement runs. Each statement only sets IsUse to 0 and does not
            // delete.
            for (int i = 0; i < strid.Count; i++)
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update Postfix set ");
                strSql.Append("IsUse=0");
                strSql.Append(" where ID=" + Convert.ToInt32(strid[i]));
                sqlList.Add(strSql);
            }
            DbHelperOleDb.ExecuteSqlTran(sqlList);
        }
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int ID)
		{			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Postfix ");
			strSql.Append(" where ID=@ID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)};
			parameters[0].Value = ID;

			DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}

         /// <summary>
        /// 批量删除数据
        /// </summary>
        public void Delete(ArrayList strid)
        {
            ArrayList sqlList = new ArrayList();
            // Same pattern as the batch update: one delete per ID, all passed to ExecuteSqlTran
            // together.
            for (int i = 0; i < strid.Count; i++)
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("delete from Postfix ");
                strSql.Append(" where ID=" + Convert.ToInt32(strid[i]));
                sqlList.Add(strSql);
            }
            DbHelperOleDb.ExecuteSqlTran(sqlList);
        }


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public PelleTro.AdminUrl.Model.Postfix GetModel(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * from Postfix ");
            strSql.Append(" where ID=@ID");
            OleDbParameter[] parameters = {
				new OleDbParameter("@ID", OleDbType.Integer,4)			};
			parameters[0].Value = ID;


			PelleTro.AdminUrl.Model.Postfix model=new PelleTro.AdminUrl.Model.Postfix();
            DataSet ds = DbHelperOleDb.Query(strSql.ToString(), parameters);
			// The ID comes from the argument, not the row. Only the first returned row is read,
			// and a database null in IsUse would make Convert.ToInt32 throw.
			model.ID=ID;
			if(ds.Tables[0].Rows.Count>0)
			{

				model.PostfixName=ds.Tables[0].Rows[0]["PostfixName"].ToString();
				model.IsUse=Convert.ToInt32(ds.Tables[0].Rows[0]["IsUse"]);

				return model;
			}
			else
			{
				// No matching row gives null, so callers must check before use.
				return null;
			}
		}

        #region public DataSet GetList(string strWhere)
        /// <summary>
        /// 获得数据列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [ID],[PostfixName],[IsUse] ");
            strSql.Append(" FROM Postfix ");
            // Calling Trim means strWhere must not be null. A blank string returns every row;
            // otherwise the text is appended verbatim, so "IsUse=1" yields "... FROM Postfix
            // where IsUse=1".
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }
        #endregion
	}
}
