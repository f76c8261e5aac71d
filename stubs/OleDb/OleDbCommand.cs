// Stand-in for System.Data.OleDb.OleDbCommand and OleDbParameter of the Jet/Access OLE DB provider.
// The command runs the Jet SQL (translated by JetSql) on SQLite and binds the parameters by
// position, converting each value to its OleDbType as Jet does (a Size cuts text to that length).
namespace System.Data.OleDb
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Data.Common;
	using System.Globalization;
	using Mono.Data.Sqlite;

	internal sealed class OleDbCommand : DbCommand
	{
		private string _commandText;
		private OleDbConnection _connection;
		private OleDbTransaction _transaction;
		private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

		public OleDbCommand()
		{
		}

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			_commandText = commandText;
			_connection = connection;
		}

		public override string CommandText
		{
			get { return _commandText; }
			set { _commandText = value; }
		}

		/// <summary>
		/// CommandTimeout starts at 0 and is never read in this stub, whereas the provider defaults
		/// it to 30 seconds and applies it.
		/// </summary>
		public override int CommandTimeout { get; set; }
		/// <summary>
		/// CommandType starts at 0 rather than Text and is never read, so every command text runs
		/// as SQL; the provider defaults it to Text.
		/// </summary>
		public override CommandType CommandType { get; set; }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }

		public new OleDbConnection Connection
		{
			get { return _connection; }
			set { _connection = value; }
		}

		public new OleDbTransaction Transaction
		{
			get { return _transaction; }
			set { _transaction = value; }
		}

		public new OleDbParameterCollection Parameters { get { return _parameters; } }

		protected override DbConnection DbConnection
		{
			get { return _connection; }
			set { _connection = (OleDbConnection)value; }
		}

		protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }

		protected override DbTransaction DbTransaction
		{
			get { return _transaction; }
			set { _transaction = (OleDbTransaction)value; }
		}

		public override void Cancel()
		{
		}

		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			return new OleDbParameter();
		}

		private SqliteCommand Build()
		{
			if (_connection == null)
			{
				throw new InvalidOperationException("The command has no connection.");
			}
			int count;
			string sql = JetSql.Translate(_commandText, out count);
			SqliteCommand cmd = _connection.Inner.CreateCommand();
			cmd.CommandText = sql;
			// Without a Transaction set, the command here runs outside the connection's open
			// transaction, whereas the provider throws InvalidOperationException when the
			// connection has a pending local transaction.
			if (_transaction != null)
			{
				cmd.Transaction = _transaction.Inner;
			}
			if (count > _parameters.Count)
			{
				throw new InvalidOperationException("No value given for one or more required parameters.");
			}
			for (int i = 0; i < count; i++)
			{
				cmd.Parameters.Add(new SqliteParameter(DbType.Object, _parameters[i].JetValue()));
			}
			return cmd;
		}

		public override int ExecuteNonQuery()
		{
			using (SqliteCommand cmd = Build())
			{
				return cmd.ExecuteNonQuery();
			}
		}

		public override object ExecuteScalar()
		{
			using (OleDbDataReader reader = ExecuteReader())
			{
				return reader.Read() ? reader.GetValue(0) : null;
			}
		}

		public new OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(Build().ExecuteReader());
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			// behavior is ignored in this stub; the provider honours flags such as CloseConnection
			// and SingleRow.
			return ExecuteReader();
		}
	}

	internal sealed class OleDbParameter : DbParameter
	{
		private object _value;

		public OleDbParameter()
		{
			OleDbType = OleDbType.VarWChar;
			Direction = ParameterDirection.Input;
			SourceVersion = DataRowVersion.Current;
		}

		public OleDbParameter(string name, OleDbType dataType, int size) : this()
		{
			ParameterName = name;
			OleDbType = dataType;
			Size = size;
		}

		/// <summary>
		/// The OleDbType stays VarWChar here; the provider infers it from the type of value.
		/// </summary>
		public OleDbParameter(string name, object value) : this()
		{
			ParameterName = name;
			_value = value;
		}

		public OleDbType OleDbType { get; set; }
		/// <summary>
		/// DbType is stored apart from OleDbType in this stub, so setting one leaves the other
		/// unchanged, whereas the provider maps each onto the other; only OleDbType decides what
		/// JetValue returns.
		/// </summary>
		public override DbType DbType { get; set; }
		public override ParameterDirection Direction { get; set; }
		public override bool IsNullable { get; set; }
		public override string ParameterName { get; set; }
		public override int Size { get; set; }
		public override string SourceColumn { get; set; }
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; }

		public override object Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public override void ResetDbType()
		{
			OleDbType = OleDbType.VarWChar;
		}

		/// <summary>The value converted the way Jet converts it for the parameter's type.</summary>
		internal object JetValue()
		{
			if (_value == null || _value == DBNull.Value)
			{
				return DBNull.Value;
			}
			switch (OleDbType)
			{
				case OleDbType.Boolean:
					string flag = _value.ToString().Trim().ToLowerInvariant();
					if (flag == "true" || flag == "1" || flag == "-1" || flag == "yes" || flag == "on")
					{
						return 1;
					}
					if (flag == "false" || flag == "0" || flag == "no" || flag == "off" || flag == "")
					{
						return 0;
					}
					throw new InvalidCastException("Data type mismatch in criteria expression.");
				case OleDbType.Integer:
				case OleDbType.SmallInt:
				case OleDbType.TinyInt:
				case OleDbType.BigInt:
					return Convert.ToInt64(_value, CultureInfo.CurrentCulture);
				case OleDbType.Currency:
				case OleDbType.Decimal:
				case OleDbType.Numeric:
				case OleDbType.Double:
				case OleDbType.Single:
					return Convert.ToDouble(_value, CultureInfo.CurrentCulture);
				case OleDbType.Date:
				case OleDbType.DBDate:
				case OleDbType.DBTimeStamp:
					if (_value is DateTime)
					{
						return JetSql.FormatDate((DateTime)_value);
					}
					DateTime date;
					if (!JetSql.TryParseDate(_value.ToString(), out date))
					{
						throw new InvalidCastException("Data type mismatch in criteria expression.");
					}
					return JetSql.FormatDate(date);
				default:
					if (_value is DateTime)
					{
						return JetSql.FormatDate((DateTime)_value);
					}
					if (!(_value is string))
					{
						return _value;
					}
					string text = (string)_value;
					if (Size > 0 && text.Length > Size)
					{
						text = text.Substring(0, Size);
					}
					// Text written into a date column is stored as a date, so keep dates in one form.
					DateTime textDate;
					if (JetSql.LooksLikeDate(text) && JetSql.TryParseDate(text, out textDate))
					{
						return JetSql.FormatDate(textDate);
					}
					return text;
			}
		}
	}

	internal sealed class OleDbParameterCollection : DbParameterCollection
	{
		private readonly List<OleDbParameter> _items = new List<OleDbParameter>();

		public new OleDbParameter this[int index] { get { return _items[index]; } }

		public override int Count { get { return _items.Count; } }
		public override object SyncRoot { get { return _items; } }
		public override bool IsFixedSize { get { return false; } }
		public override bool IsReadOnly { get { return false; } }
		public override bool IsSynchronized { get { return false; } }

		public override int Add(object value)
		{
			_items.Add((OleDbParameter)value);
			return _items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
			{
				Add(value);
			}
		}

		public override void Clear() { _items.Clear(); }
		public override bool Contains(object value) { return _items.Contains((OleDbParameter)value); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
		public override IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
		public override int IndexOf(object value) { return _items.IndexOf((OleDbParameter)value); }

		public override int IndexOf(string parameterName)
		{
			return _items.FindIndex(delegate(OleDbParameter p) { return string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase); });
		}

		public override void Insert(int index, object value) { _items.Insert(index, (OleDbParameter)value); }
		public override void Remove(object value) { _items.Remove((OleDbParameter)value); }
		public override void RemoveAt(int index) { _items.RemoveAt(index); }
		public override void RemoveAt(string parameterName) { _items.RemoveAt(IndexOf(parameterName)); }
		protected override DbParameter GetParameter(int index) { return _items[index]; }
		protected override DbParameter GetParameter(string parameterName) { return _items[IndexOf(parameterName)]; }
		protected override void SetParameter(int index, DbParameter value) { _items[index] = (OleDbParameter)value; }
		protected override void SetParameter(string parameterName, DbParameter value) { _items[IndexOf(parameterName)] = (OleDbParameter)value; }
	}
}
