// Stand-in for SQL Server: listens on 127.0.0.1 and speaks TDS 7.4 (plain TCP, no encryption) as
// System.Data.SqlClient needs it, running what it receives on the Engine (SQLite).
// Usage: mono SqlServer.exe <port> <dbfile> <schema.sql> [more.sql ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace SqlServer
{
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("usage: SqlServer.exe <port> <dbfile> <schema.sql> [more.sql ...]");
				return 2;
			}
			var engine = new Engine(args[1]);
			foreach (var file in args.Skip(2))
			{
				try { engine.Load(file); }
				catch (Exception e) { Console.Error.WriteLine(file + ": " + e.Message); return 1; }
			}
			var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			Console.WriteLine("listening on 127.0.0.1:" + args[0]);
			while (true)
			{
				var client = listener.AcceptTcpClient();
				new Thread(() => new Session(client, engine).Serve()) { IsBackground = true }.Start();
			}
		}
	}

	/// <summary>One client connection.</summary>
	class Session
	{
		static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
		static readonly Encoding Ansi = Encoding.GetEncoding(1252);
		static readonly DateTime Epoch = new DateTime(1900, 1, 1);
		readonly TcpClient client;
		readonly NetworkStream net;
		readonly Engine engine;
		int packetSize = 4096, newPacketSize = 4096;
		MemoryStream buf;
		BinaryWriter w;

		public Session(TcpClient client, Engine engine)
		{
			this.client = client;
			this.engine = engine;
			client.NoDelay = true;
			net = client.GetStream();
		}

		public void Serve()
		{
			try
			{
				byte type; bool reset; byte[] msg;
				while (Receive(out type, out reset, out msg))
				{
					buf = new MemoryStream();
					w = new BinaryWriter(buf, Encoding.Unicode);
					// This is only an acknowledgement and nothing held for the session is reset
					// here, unlike SQL Server, which clears the session's state on a reset
					// request.
					if (reset) Sized(0xE3, b => b.Write(new byte[] { 18, 0, 0 })); // ENVCHANGE: reset connection done
					switch (type)
					{
						case 0x12: PreLogin(); break;
						case 0x10: Login(msg); break;
						case 0x01: SqlBatch(msg); break;
						case 0x03: Rpc(msg); break;
						// Acknowledged without cancelling anything: a request has already run to
						// its end before the next message is read.
						case 0x06: Done(0xFD, 0x20, 0, 0); break; // attention: acknowledged
						default: Error(new SqlError(50000, "Unsupported TDS message type " + type)); Done(0xFD, 2, 0, 0); break;
					}
					w.Flush();
					Send(buf.ToArray());
					if (type == 0x10) packetSize = newPacketSize;
				}
			}
			catch (Exception) { } // the client went away or sent what is not understood: drop it
			finally { client.Close(); }
		}

		bool Receive(out byte type, out bool reset, out byte[] msg)
		{
			type = 0; reset = false; msg = null;
			var ms = new MemoryStream();
			for (bool first = true; ; first = false)
			{
				var h = ReadExact(8);
				if (h == null) return false;
				if (first) { type = h[0]; reset = (h[1] & 0x18) != 0; }
				var d = ReadExact(((h[2] << 8) | h[3]) - 8);
				if (d == null) return false;
				ms.Write(d, 0, d.Length);
				if ((h[1] & 1) != 0) break;
			}
			msg = ms.ToArray();
			return true;
		}

		byte[] ReadExact(int n)
		{
			var b = new byte[n];
			for (int got = 0; got < n; )
			{
				int k = net.Read(b, got, n - got);
				if (k <= 0) return null;
				got += k;
			}
			return b;
		}

		/// <summary>Sends a reply message split into packets of the agreed size.</summary>
		void Send(byte[] data)
		{
			int pos = 0; byte id = 1;
			do
			{
				int n = Math.Min(packetSize - 8, data.Length - pos);
				var p = new byte[n + 8];
				p[0] = 4;
				p[1] = (byte)(pos + n >= data.Length ? 1 : 0);
				p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
				// Every session reports the same SPID, whereas SQL Server gives each session its
				// own.
				p[5] = 51; p[6] = id++;
				Buffer.BlockCopy(data, pos, p, 8, n);
				net.Write(p, 0, p.Length);
				pos += n;
			} while (pos < data.Length);
		}

		void PreLogin()
		{
			// VERSION, ENCRYPTION = not supported (so no TLS), INSTOPT, MARS = off.
			w.Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF });
			w.Write(new byte[] { 11, 0, 0x0C, 0x1C, 0, 0, 2, 0, 0 });
		}

		/// <summary>
		/// Only the packet size and database name are read. User name and password are never
		/// checked, whereas SQL Server rejects a failed login with an error.
		/// </summary>
		void Login(byte[] m)
		{
			int size = BitConverter.ToInt32(m, 8);
			if (size >= 512 && size <= 32767) newPacketSize = size;
			int at = BitConverter.ToUInt16(m, 68), len = BitConverter.ToUInt16(m, 70);
			// Any database name is accepted and all sessions share one engine, unlike SQL Server,
			// which fails the login for a database that does not exist.
			string database = len > 0 ? Encoding.Unicode.GetString(m, at, len * 2) : "master";
			EnvChange(1, database, "master");
			Sized(0xE3, b => { b.Write((byte)7); b.Write((byte)5); b.Write(Collation); b.Write((byte)0); });
			Sized(0xAD, b =>
			{
				b.Write((byte)1);
				b.Write(new byte[] { 0x74, 0, 0, 4 }); // TDS 7.4
				BVarChar(b, "Microsoft SQL Server");
				b.Write(new byte[] { 11, 0, 0x0C, 0x1C });
			});
			EnvChange(4, newPacketSize.ToString(), "4096");
			Done(0xFD, 0, 0, 0);
		}

		void EnvChange(byte kind, string now, string before)
		{
			Sized(0xE3, b => { b.Write(kind); BVarChar(b, now); BVarChar(b, before); });
		}

		void SqlBatch(byte[] m)
		{
			int skip = BitConverter.ToInt32(m, 0); // ALL_HEADERS
			string sql = Encoding.Unicode.GetString(m, skip, m.Length - skip);
			var outs = new List<Outcome>();
			SqlError err = Guard(() => engine.Batch(sql, new List<Param>(), outs));
			Results(outs, 0xFD);
			if (err != null) Error(err);
			Done(0xFD, (ushort)(err != null ? 2 : 0), 0, 0);
		}

		void Rpc(byte[] m)
		{
			var r = new In(m);
			r.Pos = r.Int(); // ALL_HEADERS
			int nameLen = r.UShort();
			string proc = nameLen == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : Encoding.Unicode.GetString(r.Bytes(nameLen * 2));
			r.UShort(); // option flags
			var prms = new List<Param>();
			var outs = new List<Outcome>();
			SqlError err = Guard(() =>
			{
				while (r.Pos < m.Length && m[r.Pos] != 0xFF && m[r.Pos] != 0x80) prms.Add(ReadParam(r));
				// As in sp_executesql, the first parameter is the statement text. The second,
				// holding the parameter definitions, is skipped, so the types it declares are not
				// applied.
				string name = proc.Replace("[", "").Replace("]", "").ToLowerInvariant();
				if (name == "sp_executesql" || name == "sys.sp_executesql")
					engine.Batch((string)prms[0].Value, prms.Skip(2).ToList(), outs);
				else if (name != "sp_reset_connection" && name != "sys.sp_reset_connection")
					engine.Call(proc, prms, outs);
			});
			Results(outs, 0xFF);
			if (err != null) { Error(err); Done(0xFE, 2, 0, 0); return; }
			// The return status is always 0, while SQL Server sends the value the procedure gives
			// with RETURN.
			w.Write((byte)0x79); w.Write(0); // RETURNSTATUS
			for (int i = 0; i < prms.Count; i++)
			{
				var p = prms[i];
				if (!p.Output) continue;
				w.Write((byte)0xAC); w.Write((ushort)i); BVarChar(w, p.Name);
				w.Write((byte)1); w.Write(0); w.Write((ushort)0);
				TypeInfo(p.Type);
				Value(p.Type, p.Value);
			}
			Done(0xFE, 0, 0, 0);
		}

		static SqlError Guard(Action a)
		{
			try { a(); return null; }
			catch (SqlError e) { return e; }
			catch (Exception e) { return new SqlError(50000, e.Message); }
		}

		Param ReadParam(In r)
		{
			var p = new Param { Name = r.BVarChar(), Output = (r.Byte() & 1) != 0 };
			byte t = r.Byte();
			byte[] d;
			int fixedLen = FixedLength(ref t);
			if (fixedLen > 0) d = r.Bytes(fixedLen);
			else switch (t)
			{
				case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: // INTN BITN FLTN MONEYN DATETIMN GUID
					r.Byte(); d = r.Bytes(r.Byte()); if (d.Length == 0) d = null; break;
				case 0x6A: case 0x6C: // DECIMALN NUMERICN
					r.Byte(); r.Byte(); p.Type.Scale = r.Byte(); d = r.Bytes(r.Byte()); if (d.Length == 0) d = null; break;
				case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD: // (N)(VAR)CHAR, (VAR)BINARY
					{
						int max = r.UShort();
						if (t != 0xA5 && t != 0xAD) r.Bytes(5);
						if (max == 0xFFFF) d = r.Plp();
						else { int n = r.UShort(); d = n == 0xFFFF ? null : r.Bytes(n); }
						break;
					}
				case 0x22: case 0x23: case 0x63: // IMAGE TEXT NTEXT
					{
						r.Int();
						if (t != 0x22) r.Bytes(5);
						int n = r.Int();
						d = n == -1 ? null : r.Bytes(n);
						break;
					}
				case 0xF1: // XML
					if (r.Byte() == 1) { r.BVarChar(); r.BVarChar(); r.Bytes(r.UShort() * 2); }
					d = r.Plp();
					break;
				default: throw new SqlError(8016, "Unsupported parameter type 0x" + t.ToString("X2") + " for " + p.Name);
			}
			switch (t)
			{
				case 0x26:
					p.Type.Kind = d != null && d.Length == 8 ? Kind.BigInt : Kind.Int;
					if (d != null) p.Value = d.Length == 1 ? d[0] : d.Length == 2 ? BitConverter.ToInt16(d, 0) : d.Length == 4 ? BitConverter.ToInt32(d, 0) : BitConverter.ToInt64(d, 0);
					break;
				case 0x68: p.Type.Kind = Kind.Bit; if (d != null) p.Value = d[0] != 0; break;
				case 0x6D: p.Type.Kind = Kind.Float; if (d != null) p.Value = d.Length == 4 ? BitConverter.ToSingle(d, 0) : BitConverter.ToDouble(d, 0); break;
				case 0x6E:
					p.Type.Kind = Kind.Money;
					if (d != null) p.Value = (d.Length == 4 ? BitConverter.ToInt32(d, 0) : ((long)BitConverter.ToInt32(d, 0) << 32) | BitConverter.ToUInt32(d, 4)) / 10000m;
					break;
				case 0x6F:
					p.Type.Kind = Kind.DateTime;
					if (d != null) p.Value = d.Length == 4
						? Epoch.AddDays(BitConverter.ToUInt16(d, 0)).AddMinutes(BitConverter.ToUInt16(d, 2))
						: Epoch.AddDays(BitConverter.ToInt32(d, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(d, 4) * 10 / 3.0));
					break;
				case 0x6A: case 0x6C:
					p.Type.Kind = Kind.Decimal;
					if (d != null)
					{
						var mag = new byte[12];
						Buffer.BlockCopy(d, 1, mag, 0, Math.Min(12, d.Length - 1));
						p.Value = new decimal(BitConverter.ToInt32(mag, 0), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8), d[0] == 0, p.Type.Scale);
					}
					break;
				case 0xA5: case 0xAD: case 0x22: p.Type.Kind = Kind.Binary; p.Value = d; break;
				case 0x24: if (d != null) p.Value = new Guid(d).ToString(); break;
				case 0xA7: case 0xAF: case 0x23: if (d != null) p.Value = Ansi.GetString(d); break;
				default: // NVARCHAR NCHAR NTEXT XML
					if (d != null) p.Value = Encoding.Unicode.GetString(d).TrimStart('\uFEFF');
					if (t == 0xF1 && d != null) CheckXml((string)p.Value);
					break;
			}
			return p;
		}

		/// <summary>Length of a fixed-length type, which is turned into its nullable form; 0 otherwise.</summary>
		static int FixedLength(ref byte t)
		{
			switch (t)
			{
				case 0x30: t = 0x26; return 1;
				case 0x34: t = 0x26; return 2;
				case 0x38: t = 0x26; return 4;
				case 0x7F: t = 0x26; return 8;
				case 0x32: t = 0x68; return 1;
				case 0x3B: t = 0x6D; return 4;
				case 0x3E: t = 0x6D; return 8;
				case 0x7A: t = 0x6E; return 4;
				case 0x3C: t = 0x6E; return 8;
				case 0x3A: t = 0x6F; return 4;
				case 0x3D: t = 0x6F; return 8;
			}
			return 0;
		}

		/// <summary>SQL Server refuses xml values that are not well-formed.</summary>
		static void CheckXml(string s)
		{
			try
			{
				using (var x = XmlReader.Create(new StringReader(s), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment }))
					while (x.Read()) { }
			}
			catch (XmlException e)
			{
				throw new SqlError(9400, string.Format("XML parsing: line {0}, character {1}, {2}", e.LineNumber, e.LinePosition, e.Message));
			}
		}

		void Results(List<Outcome> outs, byte doneToken)
		{
			foreach (var o in outs)
			{
				if (o.Cols != null)
				{
					w.Write((byte)0x81); w.Write((ushort)o.Cols.Length);
					foreach (var c in o.Cols)
					{
						// Every column is reported as nullable with user type 0, whatever the
						// table declares; SQL Server reports each column's real nullability.
						w.Write(0); w.Write((ushort)1); // user type, flags: nullable
						TypeInfo(c);
						BVarChar(w, c.Name);
					}
					foreach (var row in o.Rows)
					{
						w.Write((byte)0xD1);
						for (int i = 0; i < row.Length; i++) Value(o.Cols[i], row[i]);
					}
				}
				Done(doneToken, 0x11, o.Cmd, o.Count); // more, count
			}
		}

		void TypeInfo(Col c)
		{
			switch (c.Kind)
			{
				case Kind.Int: w.Write(new byte[] { 0x26, 4 }); break;
				case Kind.BigInt: w.Write(new byte[] { 0x26, 8 }); break;
				case Kind.Bit: w.Write(new byte[] { 0x68, 1 }); break;
				case Kind.Money: w.Write(new byte[] { 0x6E, 8 }); break;
				case Kind.Decimal: w.Write(new byte[] { 0x6A, 17, c.Prec, c.Scale }); break;
				case Kind.DateTime: w.Write(new byte[] { 0x6F, 8 }); break;
				case Kind.Float: w.Write(new byte[] { 0x6D, 8 }); break;
				case Kind.Binary: w.Write(new byte[] { 0xA5, 0xFF, 0xFF }); break;
				// Any text is sent as nvarchar(max), whatever its declared length.
				default: w.Write(new byte[] { 0xE7, 0xFF, 0xFF }); w.Write(Collation); break;
			}
		}

		/// <summary>Writes a value in the form TypeInfo announced; long text and bytes go as PLP.</summary>
		void Value(Col c, object v)
		{
			var inv = System.Globalization.CultureInfo.InvariantCulture;
			if (c.Kind == Kind.Text || c.Kind == Kind.Binary)
			{
				if (v == null) { w.Write(ulong.MaxValue); return; }
				byte[] d = v as byte[] ?? Encoding.Unicode.GetBytes(v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", inv) : Convert.ToString(v, inv));
				w.Write((ulong)d.Length);
				if (d.Length > 0) { w.Write(d.Length); w.Write(d); }
				w.Write(0);
				return;
			}
			if (v == null) { w.Write((byte)0); return; }
			switch (c.Kind)
			{
				case Kind.Int: w.Write((byte)4); w.Write(Convert.ToInt32(v, inv)); break;
				case Kind.BigInt: w.Write((byte)8); w.Write(Convert.ToInt64(v, inv)); break;
				case Kind.Bit: w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v, inv) ? 1 : 0)); break;
				case Kind.Float: w.Write((byte)8); w.Write(Convert.ToDouble(v, inv)); break;
				case Kind.Money:
					{
						long n = (long)Math.Round(Convert.ToDecimal(v, inv) * 10000m);
						w.Write((byte)8); w.Write((int)(n >> 32)); w.Write((uint)n);
						break;
					}
				case Kind.Decimal:
					{
						decimal x = Math.Round(Convert.ToDecimal(v, inv), c.Scale);
						int[] bits = decimal.GetBits(decimal.Truncate(Math.Abs(x) * (decimal)Math.Pow(10, c.Scale)));
						w.Write((byte)17); w.Write((byte)(x < 0 ? 0 : 1));
						w.Write(bits[0]); w.Write(bits[1]); w.Write(bits[2]); w.Write(0);
						break;
					}
				case Kind.DateTime:
					{
						var t = v is string ? DateTime.Parse((string)v, inv) : Convert.ToDateTime(v, inv);
						w.Write((byte)8);
						w.Write((t.Date - Epoch).Days);
						w.Write((uint)Math.Min(25919999, Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3)));
						break;
					}
			}
		}

		void Done(byte token, ushort status, ushort cmd, long count)
		{
			w.Write(token); w.Write(status); w.Write(cmd); w.Write(count);
		}

		void Error(SqlError e)
		{
			Sized(0xAA, b =>
			{
				// State, severity and line are fixed here; SQL Server reports those of the actual
				// error.
				b.Write(e.Number); b.Write((byte)1); b.Write((byte)16); // state, severity
				b.Write((ushort)e.Message.Length); b.Write(Encoding.Unicode.GetBytes(e.Message));
				BVarChar(b, "SqlServer"); BVarChar(b, "");
				b.Write(1); // line
			});
		}

		/// <summary>A token whose body is preceded by its length (USHORT).</summary>
		void Sized(byte token, Action<BinaryWriter> body)
		{
			var ms = new MemoryStream();
			var b = new BinaryWriter(ms);
			body(b);
			b.Flush();
			w.Write(token); w.Write((ushort)ms.Length); w.Write(ms.ToArray());
		}

		static void BVarChar(BinaryWriter b, string s)
		{
			b.Write((byte)s.Length); b.Write(Encoding.Unicode.GetBytes(s));
		}
	}

	/// <summary>Reads little-endian TDS values from a message.</summary>
	class In
	{
		readonly byte[] m;
		public int Pos;
		public In(byte[] m) { this.m = m; }
		public byte Byte() { return m[Pos++]; }
		public int UShort() { Pos += 2; return BitConverter.ToUInt16(m, Pos - 2); }
		public int Int() { Pos += 4; return BitConverter.ToInt32(m, Pos - 4); }
		public byte[] Bytes(int n)
		{
			var b = new byte[n];
			Buffer.BlockCopy(m, Pos, b, 0, n);
			Pos += n;
			return b;
		}
		public string BVarChar() { return Encoding.Unicode.GetString(Bytes(Byte() * 2)); }

		/// <summary>Partially length-prefixed bytes: total length, chunks, a zero chunk; null for NULL.</summary>
		public byte[] Plp()
		{
			ulong total = BitConverter.ToUInt64(Bytes(8), 0);
			if (total == ulong.MaxValue) return null;
			var ms = new MemoryStream();
			for (int n; (n = Int()) > 0; ) ms.Write(Bytes(n), 0, n);
			return ms.ToArray();
		}
	}
}
