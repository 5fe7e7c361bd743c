// Stand-in for SQL Server: runs T-SQL batches and stored procedures on a SQLite database
// (Mono.Data.Sqlite). Only the T-SQL that db/schema.sql, stubs/host.sql and the library send is
// turned into SQLite, with a few regular expressions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
	enum Kind { Int, BigInt, Bit, Money, Decimal, DateTime, Float, Text, Binary }

	/// <summary>A column of a result set, or the type of an output parameter.</summary>
	class Col
	{
		public string Name = "";
		public Kind Kind = Kind.Text;
		public byte Prec = 38, Scale;

		/// <summary>Type from a declared SQL type name such as "decimal(18,2)" or "nvarchar(50)".</summary>
		public static Col FromDecl(string name, string decl)
		{
			var c = new Col { Name = name };
			var m = Regex.Match(decl.ToLowerInvariant(), @"^\s*(\w+)\s*(?:\(\s*(\d+)\s*(?:,\s*(\d+))?)?");
			switch (m.Groups[1].Value)
			{
				case "int": case "integer": case "smallint": case "tinyint": c.Kind = Kind.Int; break;
				case "bigint": c.Kind = Kind.BigInt; break;
				case "bit": c.Kind = Kind.Bit; break;
				case "money": case "smallmoney": c.Kind = Kind.Money; break;
				case "datetime": case "smalldatetime": case "date": case "datetime2": c.Kind = Kind.DateTime; break;
				case "float": case "real": case "double": c.Kind = Kind.Float; break;
				case "image": case "varbinary": case "binary": case "blob": c.Kind = Kind.Binary; break;
				case "decimal": case "numeric":
					c.Kind = Kind.Decimal;
					c.Prec = m.Groups[2].Success ? byte.Parse(m.Groups[2].Value) : (byte)18;
					c.Scale = m.Groups[3].Success ? byte.Parse(m.Groups[3].Value) : (byte)0;
					break;
			}
			return c;
		}

		/// <summary>Type of an expression column (no declared type) from the values it holds.</summary>
		public static Col FromValues(string name, IEnumerable<object> values)
		{
			var c = new Col { Name = name };
			object v = values.FirstOrDefault(x => x != null);
			if (v is long) c.Kind = values.All(x => x == null || ((long)x >= int.MinValue && (long)x <= int.MaxValue)) ? Kind.Int : Kind.BigInt;
			else if (v is double) c.Kind = Kind.Float;
			else if (v is byte[]) c.Kind = Kind.Binary;
			return c;
		}
	}

	/// <summary>A parameter of a call; Value holds the CLR value (null for NULL).</summary>
	class Param
	{
		public string Name = "";
		public bool Output;
		public Col Type = new Col();
		public object Value;
	}

	/// <summary>What one statement gave: a result set (Cols, Rows) and/or a row count.</summary>
	class Outcome
	{
		public Col[] Cols;
		public List<object[]> Rows;
		public long Count;
		public ushort Cmd;
	}

	/// <summary>An error to report to the client as an ERROR token.</summary>
	class SqlError : Exception
	{
		public int Number;
		public SqlError(int number, string message) : base(message) { Number = number; }
	}

	class Engine
	{
		const RegexOptions I = RegexOptions.IgnoreCase;
		static readonly Regex Literal = new Regex(@"'(?:[^']|'')*'|--[^\n]*");
		static readonly Regex Placeholder = new Regex("\u0001(\\d+)\u0002");
		static readonly Regex CreateProc = new Regex(@"^\s*CREATE\s+PROC(?:EDURE)?\s+([\w\[\].]+)(.*?)\bAS\b(.*)$", I | RegexOptions.Singleline);
		readonly SqliteConnection db;
		readonly Dictionary<string, string> procedures = new Dictionary<string, string>();

		/// <summary>Opens a fresh database file (an old one is deleted) with foreign keys on.</summary>
		public Engine(string file)
		{
			foreach (var f in new[] { file, file + "-journal" })
				if (File.Exists(f)) File.Delete(f);
			db = new SqliteConnection("Data Source=" + file);
			db.Open();
			using (var cmd = new SqliteCommand("PRAGMA foreign_keys = ON; PRAGMA synchronous = OFF;", db))
				cmd.ExecuteNonQuery();
		}

		/// <summary>Runs a T-SQL script whose batches are separated by GO lines.</summary>
		public void Load(string path)
		{
			foreach (var batch in Regex.Split(File.ReadAllText(path), @"^\s*GO\s*$", RegexOptions.Multiline | I))
				Batch(batch, new List<Param>(), new List<Outcome>());
		}

		/// <summary>Runs one batch. Outcomes of the statements that ran are added to outs even when
		/// a later statement throws.</summary>
		public void Batch(string sql, List<Param> prms, List<Outcome> outs)
		{
			lock (db) Run(sql, prms, outs);
		}

		/// <summary>Runs a stored procedure created by CREATE PROCEDURE, parameters bound by name.</summary>
		public void Call(string name, List<Param> prms, List<Outcome> outs)
		{
			lock (db)
			{
				string body;
				if (!procedures.TryGetValue(Norm(name), out body))
					throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
				Run(body, prms, outs);
			}
		}

		static string Norm(string name)
		{
			return Regex.Replace(name.Replace("[", "").Replace("]", ""), @"^dbo\.", "", I).ToLowerInvariant();
		}

		void Run(string sql, List<Param> prms, List<Outcome> outs)
		{
			// String literals are swapped for placeholders and comments dropped, so the rewriting
			// and the split on ';' only see code.
			var lits = new List<string>();
			string code = Literal.Replace(sql, m =>
			{
				if (m.Value.StartsWith("--")) return " ";
				lits.Add(m.Value);
				return "\u0001" + (lits.Count - 1) + "\u0002";
			});
			Func<string, string> restore = s => Placeholder.Replace(s, m => lits[int.Parse(m.Groups[1].Value)]);

			var proc = CreateProc.Match(code);
			if (proc.Success)
			{
				procedures[Norm(proc.Groups[1].Value)] = restore(proc.Groups[3].Value);
				return;
			}
			foreach (var part in code.Split(';'))
			{
				string st = Translate(part).Trim();
				if (st.Length > 0)
					Statement(restore(st), st, prms, outs);
			}
		}

		/// <summary>T-SQL to SQLite, on code whose literals are placeholders.</summary>
		static string Translate(string s)
		{
			s = Regex.Replace(s, @"(\[dbo\]|\bdbo)\.", "", I);
			s = Regex.Replace(s, @"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)(\s+NOT\s+NULL)?\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", I);
			s = Regex.Replace(s, @"\bGETDATE\s*\(\s*\)", "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))", I);
			s = Regex.Replace(s, @"@@IDENTITY\b", "last_insert_rowid()", I);
			s = Regex.Replace(s, @"\bIsNull\s*\(", "ifnull(", I);
			s = Regex.Replace(s, "(?<!\\w)N(?=\u0001)", "");                  // N'...' literals
			s = Regex.Replace(s, "(?<=\u0002)\\s*\\+|\\+\\s*(?=\u0001)", "||"); // string + string
			if (Regex.IsMatch(s, @"^\s*CREATE\s+TABLE\b", I))                // case-insensitive text, as SQL Server's default collation
				s = Regex.Replace(s, @"\b(n?(?:var)?char\s*\(\s*(?:\d+|max)\s*\))", "$1 COLLATE NOCASE", I);
			return s;
		}

		void Statement(string st, string code, List<Param> prms, List<Outcome> outs)
		{
			var set = Regex.Match(st, @"^SET\s+(@\w+)\s*=\s*(.+)$", I | RegexOptions.Singleline);
			if (set.Success)
			{
				var rows = Query("SELECT " + set.Groups[2].Value, code, prms).Rows;
				var p = prms.FirstOrDefault(x => string.Equals(x.Name, set.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
				if (p != null) p.Value = rows.Count > 0 ? rows[0][0] : null;
				return;
			}
			if (Regex.IsMatch(st, @"^SET\s", I)) return; // session options such as NOCOUNT: nothing to do
			var o = Query(st, code, prms);
			string verb = Regex.Match(st, @"^\w+").Value.ToUpperInvariant();
			if (o.Cols != null) { o.Cmd = 0xC1; outs.Add(o); }
			else if (verb == "INSERT" || verb == "UPDATE" || verb == "DELETE")
			{
				o.Cmd = (ushort)(verb == "INSERT" ? 0xC3 : verb == "UPDATE" ? 0xC5 : 0xC4);
				outs.Add(o);
			}
		}

		Outcome Query(string st, string code, List<Param> prms)
		{
			try
			{
				using (var cmd = new SqliteCommand(st, db))
				{
					foreach (var name in Regex.Matches(code, @"(?<!@)@\w+").Cast<Match>().Select(m => m.Value).Distinct(StringComparer.OrdinalIgnoreCase))
					{
						var p = prms.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
						cmd.Parameters.Add(new SqliteParameter(name, ToSqlite(p == null ? null : p.Value)));
					}
					using (var r = cmd.ExecuteReader())
					{
						var o = new Outcome();
						int n = r.FieldCount;
						if (n == 0) { o.Count = r.RecordsAffected; return o; }
						var decl = Enumerable.Range(0, n).Select(i => r.GetDataTypeName(i) ?? "").ToArray();
						o.Rows = new List<object[]>();
						while (r.Read())
						{
							var row = new object[n];
							for (int i = 0; i < n; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
							o.Rows.Add(row);
						}
						o.Cols = Enumerable.Range(0, n).Select(i => decl[i].Length > 0
							? Col.FromDecl(r.GetName(i), decl[i])
							: Col.FromValues(r.GetName(i), o.Rows.Select(x => x[i]))).ToArray();
						o.Count = o.Rows.Count;
						return o;
					}
				}
			}
			catch (SqliteException e)
			{
				string msg = e.Message.Split('\n').Last().Trim();
				int number = msg.Contains("UNIQUE") ? 2627 : msg.Contains("FOREIGN KEY") ? 547 : msg.Contains("no such") ? 208 : msg.Contains("syntax") ? 102 : 50000;
				throw new SqlError(number, msg);
			}
		}

		static object ToSqlite(object v)
		{
			if (v == null) return DBNull.Value;
			if (v is decimal) return (double)(decimal)v;
			if (v is bool) return (bool)v ? 1L : 0L;
			if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
			return v;
		}
	}
}
