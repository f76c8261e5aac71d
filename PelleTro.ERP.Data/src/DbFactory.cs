/*
 * Picks the IDb implementation from the databaseName app setting, matched regardless of case:
 * "access" gives AccessProvider and any other value gives SqlServerProvider. It then hands over
 * the connStr setting without opening a connection.
 */
namespace PelleTro.ERP.Data
{
	using System;
	using System.Data.Common;
	using System.Data.SqlClient;
	using System.Configuration;
	using PelleTro.ERP.Data.SqlServer;

	public class DbFactory
	{

		public IDb DriverDb()
		{
			// A missing databaseName key makes ToLower throw NullReferenceException.
			string name = System.Web.Configuration.WebConfigurationManager.AppSettings["databaseName"].ToLower();
			string connStr = System.Web.Configuration.WebConfigurationManager.AppSettings["connStr"];

			IDb idb;
			switch (name)
			{
				case "sqlserver":
					idb = new SqlServerProvider();
					break;
				case "access":
					idb = new Access.AccessProvider();
					break;
				default:
					idb = new SqlServerProvider();
					break;
			}
			idb.ConnStr = connStr;
			return idb;
		}
	}
}
