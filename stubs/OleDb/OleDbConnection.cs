// Stand-in for System.Data.OleDb.OleDbConnection (the Jet/Access OLE DB provider), which Mono does
// not implement. It opens the SQLite file named by the Jet-style connection string's "Data Source"
// through Mono.Data.Sqlite; OleDbCommand turns the Jet SQL into SQLite SQL.
namespace System.Data.OleDb
{
	using System.Data.Common;
	using System.IO;
	using Mono.Data.Sqlite;

	internal sealed class OleDbConnection : DbConnection
	{
		private string _connectionString;
		private SqliteConnection _inner;

		public OleDbConnection()
		{
		}

		public OleDbConnection(string connectionString)
		{
			_connectionString = connectionString;
		}

		public override string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		public override string Database { get { return ""; } }

		public override string DataSource
		{
			get
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
				builder.ConnectionString = _connectionString;
				object source;
				if (!builder.TryGetValue("Data Source", out source))
				{
					throw new ArgumentException("The connection string names no Data Source.");
				}
				string path = source.ToString();
				if (path.StartsWith("|DataDirectory|", StringComparison.OrdinalIgnoreCase))
				{
					string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? "";
					path = Path.Combine(dir, path.Substring("|DataDirectory|".Length).TrimStart('\\', '/'));
				}
				return path.Replace('\\', '/');
			}
		}

		public override string ServerVersion { get { return SqliteConnection.SQLiteVersion; } }

		public override ConnectionState State
		{
			get { return _inner == null ? ConnectionState.Closed : _inner.State; }
		}

		internal SqliteConnection Inner
		{
			get
			{
				if (_inner == null || _inner.State != ConnectionState.Open)
				{
					throw new InvalidOperationException("The connection is not open.");
				}
				return _inner;
			}
		}

		public override void Open()
		{
			string path = DataSource;
			// Jet refuses a database file that is not there; SQLite would create an empty one.
			if (!File.Exists(path))
			{
				throw new FileNotFoundException("Could not find file '" + path + "'.", path);
			}
			// A second Open makes a new inner connection in this stub, whereas the provider throws
			// InvalidOperationException when the connection is already open.
			_inner = new SqliteConnection("Data Source=" + path);
			_inner.Open();
			using (SqliteCommand pragma = _inner.CreateCommand())
			{
				pragma.CommandText = "PRAGMA busy_timeout=10000";
				pragma.ExecuteNonQuery();
			}
		}

		public override void Close()
		{
			if (_inner != null)
			{
				_inner.Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _inner != null)
			{
				_inner.Dispose();
				_inner = null;
			}
			base.Dispose(disposing);
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		public new OleDbTransaction BeginTransaction()
		{
			return new OleDbTransaction(this, Inner.BeginTransaction());
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			// isolationLevel is ignored in this stub, unlike the provider, which passes it on to
			// the data source.
			return BeginTransaction();
		}

		protected override DbCommand CreateDbCommand()
		{
			return new OleDbCommand("", this);
		}
	}

	internal sealed class OleDbTransaction : DbTransaction
	{
		private readonly OleDbConnection _connection;
		internal readonly SqliteTransaction Inner;

		internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner)
		{
			_connection = connection;
			Inner = inner;
		}

		protected override DbConnection DbConnection { get { return _connection; } }

		public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

		public override void Commit()
		{
			Inner.Commit();
		}

		public override void Rollback()
		{
			Inner.Rollback();
		}

		/// <summary>As the provider does, a transaction disposed before Commit is rolled back.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Inner.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
