using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace i_KurierUPS.Tests
{
	/// <summary>
	/// Starts the SQL Server and UPS Ship stand-ins on free ports for the tests of one collection
	/// and points the proxy's address setting at the UPS one.
	/// </summary>
	public class Stanowisko : IDisposable
	{
		public readonly string ConStr;
		public readonly string Repo;
		readonly List<Process> procesy = new List<Process>();

		public Stanowisko()
		{
			Repo = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(Repo, "db", "schema.sql"))) Repo = Path.GetDirectoryName(Repo.TrimEnd('/'));
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			int portSql = WolnyPort(), portUps = WolnyPort();
			string baza = Path.Combine(Path.GetTempPath(), "ups_" + portSql + ".db");
			Uruchom(Path.Combine(bin, "SqlServer.exe"), string.Format("{0} \"{1}\" \"{2}\" \"{3}\"", portSql, baza,
				Path.Combine(Repo, "db", "schema.sql"), Path.Combine(Repo, "stubs", "host.sql")));
			Uruchom(Path.Combine(bin, "UpsShip.exe"), portUps.ToString());
			ConStr = string.Format("Data Source=127.0.0.1,{0};Initial Catalog=ups;User ID=sa;Password=x;", portSql);
			Properties.Settings.Default["i_KurierUPS_ShipWebReference_ShipService"] = string.Format("http://127.0.0.1:{0}/webservices/Ship", portUps);
		}

		static int WolnyPort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		void Uruchom(string exe, string argumenty)
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + argumenty);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			Process p = Process.Start(psi);
			procesy.Add(p);
			// Each stand-in prints one line when it listens.
			if (p.StandardOutput.ReadLine() == null) throw new Exception(exe + " did not start");
		}

		public void Dispose()
		{
			foreach (Process p in procesy) { try { p.Kill(); } catch { } }
		}
	}

	[CollectionDefinition("Stanowisko")]
	public class StanowiskoKolekcja : ICollectionFixture<Stanowisko> { }

	/// <summary>
	/// Runs an action whose path opens modal dialogs: a timer started here finds each open modal
	/// form, keeps its caption and text and closes it with the given answer.
	/// </summary>
	public static class Dialogi
	{
		public static List<string> Zamykaj(Action akcja, DialogResult odpowiedz = DialogResult.OK)
		{
			List<string> widziane = new List<string>();
			using (Timer t = new Timer { Interval = 100 })
			{
				t.Tick += delegate
				{
					foreach (Form f in Application.OpenForms)
					{
						if (!f.Modal) continue;
						// Mono's message box keeps its text in a private field and has a button per answer.
						FieldInfo pole = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						widziane.Add(f.Text + "|" + (pole != null ? pole.GetValue(f) : ""));
						Button przycisk = f.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == odpowiedz);
						if (przycisk != null) przycisk.PerformClick(); else f.DialogResult = odpowiedz;
						break;
					}
				};
				t.Start();
				akcja();
			}
			return widziane;
		}
	}
}
