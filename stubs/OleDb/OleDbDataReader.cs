// Stand-in for System.Data.OleDb.OleDbDataReader and OleDbDataAdapter of the Jet/Access OLE DB
// provider. Values come back typed as Jet returns them: whole numbers (COUNT included) as Int32,
// Yes/No as Boolean, dates as DateTime, currency as Decimal, text as String.
namespace System.Data.OleDb
{
	using System.Collections;
	using System.Data.Common;
	using System.Globalization;
	using Mono.Data.Sqlite;

	internal sealed class OleDbDataReader : DbDataReader
	{
		private readonly SqliteDataReader _inner;

		internal OleDbDataReader(SqliteDataReader inner)
		{
			_inner = inner;
		}

		public override int Depth { get { return 0; } }
		public override int FieldCount { get { return _inner.FieldCount; } }
		public override bool HasRows { get { return _inner.HasRows; } }
		public override bool IsClosed { get { return _inner.IsClosed; } }
		public override int RecordsAffected { get { return _inner.RecordsAffected; } }
		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

		public override bool Read() { return _inner.Read(); }
		public override bool NextResult() { return _inner.NextResult(); }
		public override void Close() { _inner.Close(); }
		public override string GetName(int ordinal) { return _inner.GetName(ordinal); }
		public override int GetOrdinal(string name) { return _inner.GetOrdinal(name); }
		public override string GetDataTypeName(int ordinal) { return _inner.GetDataTypeName(ordinal); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
		public override DataTable GetSchemaTable() { return _inner.GetSchemaTable(); }

		public override Type GetFieldType(int ordinal)
		{
			string declared = (_inner.GetDataTypeName(ordinal) ?? "").ToUpperInvariant();
			int paren = declared.IndexOf('(');
			if (paren >= 0)
			{
				declared = declared.Substring(0, paren).Trim();
			}
			switch (declared)
			{
				case "INT":
				case "INTEGER":
				case "LONG":
				case "SMALLINT":
				case "COUNTER":
					return typeof(int);
				case "BIT":
				case "YESNO":
				case "BOOLEAN":
					return typeof(bool);
				case "DATETIME":
				case "DATE":
					return typeof(DateTime);
				case "MONEY":
				case "CURRENCY":
				case "DECIMAL":
				case "NUMERIC":
					return typeof(decimal);
				case "NVARCHAR":
				case "VARCHAR":
				case "NTEXT":
				case "TEXT":
				case "MEMO":
				case "CHAR":
				case "NCHAR":
					return typeof(string);
			}
			Type type = _inner.GetFieldType(ordinal);
			return type == typeof(long) ? typeof(int) : type;
		}

		public override object GetValue(int ordinal)
		{
			if (_inner.IsDBNull(ordinal))
			{
				return DBNull.Value;
			}
			object value = _inner.GetValue(ordinal);
			Type type = GetFieldType(ordinal);
			if (value.GetType() == type)
			{
				return value;
			}
			if (type == typeof(int) && value is long && ((long)value > int.MaxValue || (long)value < int.MinValue))
			{
				return value;
			}
			if (type == typeof(bool) && value is string)
			{
				return JetBoolean((string)value);
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		private static bool JetBoolean(string text)
		{
			text = text.Trim().ToLowerInvariant();
			return text == "true" || text == "-1" || text == "1" || text == "yes" || text == "on";
		}

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < n; i++)
			{
				values[i] = GetValue(i);
			}
			return n;
		}

		public override bool IsDBNull(int ordinal) { return _inner.IsDBNull(ordinal); }
		public override bool GetBoolean(int ordinal) { return (bool)GetValue(ordinal); }
		/// <summary>
		/// These getters convert with Convert in this stub, so for instance text holding digits
		/// reads as a number; the provider's typed getters do no conversion and throw
		/// InvalidCastException when the column holds another type.
		/// </summary>
		public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
		public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
		public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
		public override Guid GetGuid(int ordinal) { return _inner.GetGuid(ordinal); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
		/// <summary>
		/// A null column gives an empty string here, since Convert.ToString turns DBNull into one,
		/// whereas the provider's GetString throws.
		/// </summary>
		public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal)); }

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			return _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
		}

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			return _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
		}
	}

	internal sealed class OleDbDataAdapter : DbDataAdapter
	{
		public OleDbDataAdapter()
		{
		}

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public new OleDbCommand SelectCommand
		{
			get { return (OleDbCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}
	}
}
