using System;
using System.Diagnostics;
using System.Drawing.Printing;

namespace PomocnePDF
{
	/// <summary>
	/// Podgląd i wydruk plików PDF przez programy systemu.
	/// </summary>
	public static class PDF
	{
		/// <summary>
		/// Otwiera plik w domyślnej przeglądarce PDF systemu.
		/// </summary>
		public static void Wyswietl(string sPlik)
		{
			// Poza Windows plik otwiera xdg-open, który wybiera przeglądarkę ustawioną w systemie.
			if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", "\"" + sPlik + "\"");
			else Process.Start(sPlik);
		}

		/// <summary>
		/// Wysyła plik do drukarki przez CUPS (lp); błąd lp jest zgłaszany wyjątkiem z jego komunikatem.
		/// </summary>
		public static void Drukuj(string sPlik, PrinterSettings drukarka)
		{
			ProcessStartInfo psi = new ProcessStartInfo("lp", string.Format("-d \"{0}\" -n {1} \"{2}\"", drukarka.PrinterName, drukarka.Copies, sPlik));
			psi.UseShellExecute = false;
			psi.RedirectStandardError = true;
			psi.RedirectStandardOutput = true;
			using (Process p = Process.Start(psi))
			{
				p.StandardOutput.ReadToEnd();
				string sBlad = p.StandardError.ReadToEnd();
				p.WaitForExit();
				if (p.ExitCode != 0) throw new Exception(sBlad.Trim());
			}
		}
	}
}
