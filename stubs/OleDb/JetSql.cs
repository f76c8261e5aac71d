// Part of the stand-in for the Jet/Access OLE DB provider: turns the Jet SQL that the site sends
// into SQLite SQL. It rewrites what SQLite reads differently: SELECT TOP n (also when it comes in
// a field list), #date# literals and quoted dates (compared as dates, as Jet does), datediff('d',..),
// an unbracketed Delete column, "1AND"-style tokens, and @name / ? parameters bound by position.
namespace System.Data.OleDb
{
	using System.Globalization;
	using System.Text;
	using System.Text.RegularExpressions;

	internal static class JetSql
	{
		private static readonly Regex DateShape = new Regex(
			@"^\s*\d{1,4}[-/.]\d{1,2}[-/.]\d{1,4}(\s+\d{1,2}:\d{1,2}(:\d{1,2}(\.\d+)?)?(\s*[AaPp][Mm])?)?\s*$");
		private static readonly Regex Top = new Regex(@"\bTOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
		private static readonly Regex DateDiff = new Regex(
			@"datediff\(\s*'d'\s*,\s*([^,()]+?)\s*,\s*([^,()]+?)\s*\)", RegexOptions.IgnoreCase);
		private static readonly Regex DeleteColumn = new Regex(
			@"(?<![\w\[])Delete(?![\w\]])(?!\s+from\b)|(?<=,\s*)Delete(?=\s+from\b)", RegexOptions.IgnoreCase);
		private static readonly Regex NumberThenWord = new Regex(@"\b(\d+)(AND|OR)\b", RegexOptions.IgnoreCase);
		private static readonly Regex Parameter = new Regex(@"@\w+|\?");

		/// <summary>Dates are kept as text in this one sortable form.</summary>
		internal static string FormatDate(DateTime value)
		{
			return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		internal static bool TryParseDate(string text, out DateTime value)
		{
			return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out value)
				|| DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
		}

		internal static bool LooksLikeDate(string text)
		{
			DateTime ignored;
			return text != null && DateShape.IsMatch(text) && TryParseDate(text, out ignored);
		}

		/// <summary>Translates one Jet statement; parameterCount receives the number of placeholders.</summary>
		public static string Translate(string sql, out int parameterCount)
		{
			StringBuilder code = new StringBuilder();
			System.Collections.Generic.List<string> literals = new System.Collections.Generic.List<string>();
			int i = 0;
			while (i < sql.Length)
			{
				char c = sql[i];
				if (c == '\'' || c == '#')
				{
					int end = FindClose(sql, i, c);
					if (c == '#' && end < 0)
					{
						code.Append(c);
						i++;
						continue;
					}
					if (end < 0)
					{
						end = sql.Length - 1;
					}
					string body = sql.Substring(i + 1, end - i - 1);
					if (c == '\'')
					{
						body = body.Replace("''", "'");
					}
					DateTime date;
					if ((c == '#' || LooksLikeDate(body)) && TryParseDate(body, out date))
					{
						body = FormatDate(date);
					}
					code.Append('\u0001').Append(literals.Count).Append('\u0002');
					literals.Add("'" + body.Replace("'", "''") + "'");
					i = end + 1;
				}
				else if (c == '[')
				{
					int end = sql.IndexOf(']', i);
					if (end < 0)
					{
						end = sql.Length - 1;
					}
					code.Append(sql, i, end - i + 1);
					i = end + 1;
				}
				else
				{
					code.Append(c);
					i++;
				}
			}

			string text = code.ToString();
			int count = 0;
			text = Parameter.Replace(text, delegate(Match m) { count++; return "?"; });
			parameterCount = count;
			text = DeleteColumn.Replace(text, "[Delete]");
			text = NumberThenWord.Replace(text, "$1 $2");

			string limit = null;
			int select = text.IndexOf("select", StringComparison.OrdinalIgnoreCase);
			if (select >= 0)
			{
				int from = select + 6;
				Match top = Top.Match(text, from);
				while (top.Success && text.Substring(from, top.Index - from).Trim().Length == 0)
				{
					if (limit == null || int.Parse(top.Groups[1].Value) < int.Parse(limit))
					{
						limit = top.Groups[1].Value;
					}
					text = text.Remove(top.Index, top.Length);
					top = Top.Match(text, from);
				}
			}

			text = Regex.Replace(text, "\u0001(\\d+)\u0002", delegate(Match m) { return literals[int.Parse(m.Groups[1].Value)]; });
			text = DateDiff.Replace(text, "CAST(julianday(date($2)) - julianday(date($1)) AS INTEGER)");
			if (limit != null)
			{
				// LIMIT n stops at exactly n rows in this stub, unlike Jet, whose TOP n with an
				// ORDER BY also returns every row tied with the last one.
				text = text.TrimEnd(' ', ';') + " LIMIT " + limit;
			}
			return text;
		}

		private static int FindClose(string sql, int open, char quote)
		{
			for (int i = open + 1; i < sql.Length; i++)
			{
				if (sql[i] == quote)
				{
					if (quote == '\'' && i + 1 < sql.Length && sql[i + 1] == '\'')
					{
						i++;
						continue;
					}
					return i;
				}
				if (quote == '#' && !(char.IsDigit(sql[i]) || " -/:.APMapm".IndexOf(sql[i]) >= 0))
				{
					return -1;
				}
			}
			return -1;
		}
	}
}
