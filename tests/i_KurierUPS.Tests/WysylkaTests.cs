/*
 * Sends shipments end to end. _DaneWysylkiUPS.Wyslij calls the UPS Ship service that the
 * Stanowisko fixture points the settings at, stores the shipment and its package rows, and then
 * prints or shows the labels according to the user settings. Those settings live in the
 * process-wide Properties.Settings.Default, so each test sets what it relies on before sending.
 * Printing is observed as new files in ~/PDF, and showing is observed through a fake xdg-open that
 * copies the opened PDF. Failure paths are checked by the single dialog they raise and by an
 * unchanged row count in the shipments table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using i_KurierUPS;
using Xunit;

namespace i_KurierUPS.Tests
{
	/// <summary>
	/// Sending a shipment through both stand-ins, then its labels on the printer queue and in the viewer.
	/// </summary>
	[Collection("Stanowisko")]
	public class WysylkaTests
	{
		readonly Stanowisko st;

		public WysylkaTests(Stanowisko s) { st = s; }

		/// <summary>
		/// Adds an account with a random login and the given password and returns its id. The
		/// empty-password case drives the service-error test.
		/// </summary>
		int Konto(string sHaslo)
		{
			DB_UPS_Uzytkownicy db = new DB_UPS_Uzytkownicy();
			string sLogin = "jan" + Guid.NewGuid().ToString("N").Substring(0, 6);
			db.DodajUzytkownika(new DB_UPS_Uzytkownicy.Uzytkownik { iduser = 3, Username = sLogin, Password = sHaslo, AccessLicenseNumber = "LIC9", ShipperNumber = "X9Y8Z7", ShipperName = "Hurtownia Jana", AttentionName = "Jan" }, st.ConStr);
			return (int)db.DajUzytkownikow(st.ConStr).Select("Username = '" + sLogin + "'").Single()["id"];
		}

		_DaneWysylkiUPS Dane(int idKonta)
		{
			_DaneWysylkiUPS d = new _DaneWysylkiUPS();
			d.Nadawca = new _DaneAdresoweUPS("Hurtownia Jana", "PL", "ul. Długa 1", "", "", "00-950", "Warszawa", "221234567", "", "jan@example.com", "Jan Nowak");
			d.Odbiorca = new _DaneAdresoweUPS("Sklep Żak", "PL", "ul. Krótka 2", "", "", "30-001", "Kraków", "", "", "", "Anna Żak");
			// Two packages of type "02", which makes the service return two tracking numbers and
			// two labels.
			d.Paczki = new _PaczkiUPS("02", 10m, 0m, 200m) { IlePaczek = 2 };
			// Loads the account credentials from the database by id.
			d.Identyfikacja = new _IdentyfikacjaUPS(st.ConStr, idKonta);
			return d;
		}

		// Runs akcja with a PDF viewer (xdg-open first on PATH) that copies the file it opens to the path returned.
		static string ZPrzegladarka(Action akcja)
		{
			string katalog = Path.Combine(Path.GetTempPath(), "przegladarka_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(katalog);
			string kopia = Path.Combine(katalog, "otwarty.pdf");
			// The script copies its first argument to the fixed path kopia.
			File.WriteAllText(Path.Combine(katalog, "xdg-open"), "#!/bin/sh\ncp \"$1\" " + kopia + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(katalog, "xdg-open")).WaitForExit();
			string sciezka = Environment.GetEnvironmentVariable("PATH");
			// Putting the folder first makes this xdg-open the one found on PATH while akcja runs.
			Environment.SetEnvironmentVariable("PATH", katalog + ":" + sciezka);
			try
			{
				akcja();
				// The viewer may start after akcja returns, so the loop waits up to 5 s (50 × 100
				// ms) for the copy.
				for (int i = 0; i < 50 && !File.Exists(kopia); i++) Thread.Sleep(100);
			}
			finally
			{
				// Restores PATH even if akcja throws.
				Environment.SetEnvironmentVariable("PATH", sciezka);
			}
			// Returns the path even if no file appeared, leaving callers to assert that it exists.
			return kopia;
		}

		static int Liczba(string conStr, string tabela)
		{
			// Counts every row in tabela.
			return Pomocne.Pomocne.Result("SELECT id_przesylki FROM " + tabela, null, conStr).Rows.Count;
		}

		[Fact]
		public void WyslijZapisujePrzesylkePaczkiIDrukujeEtykiety()
		{
			// Prints right after saving, without asking and without the tracking-number message,
			// to the printer named "Etykiety".
			Properties.Settings.Default.CzyPytacoWydrukWydrukPrzesylkiPoZapisie = false;
			Properties.Settings.Default.CzyWydrukPrzesylkiPoZapisie = true;
			Properties.Settings.Default.CzyInformowacONumerzePrzesylki = false;
			Properties.Settings.Default.DomyslnaDrukarkaEtykiet = new PrinterSettings { PrinterName = "Etykiety", Copies = 1 }.ToXML();
			string katalogPdf = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
			// Counts the files in the PDF output folder, and a missing folder counts as 0.
			Func<int> wydruki = () => Directory.Exists(katalogPdf) ? Directory.GetFiles(katalogPdf).Length : 0;
			int wydrukiPrzed = wydruki();
			_DaneWysylkiUPS d = Dane(Konto("haslo"));
			// A null second reference and an empty COD amount must not stop the send.
			d.NrReferencyjny2 = null;
			d.Uslugi.KwotaPobrania = "";
			bool bWynik = false;

			var dialogi = Dialogi.Zamykaj(() => bWynik = d.Wyslij(st.ConStr));

			Assert.Empty(dialogi);
			Assert.True(bWynik);
			// The expected prefix contains the account's shipper number, X9Y8Z7.
			Assert.StartsWith("1ZX9Y8Z711", d.sNrMonitorowania);
			DataTable przesylka = Pomocne.Pomocne.Result("SELECT NrPrzesylki FROM __UPS_Przesylki WHERE id_przesylki = " + d.id_przesylki, null, st.ConStr);
			Assert.Equal(d.sNrMonitorowania, przesylka.Rows[0][0]);
			DataTable paczki = Pomocne.Pomocne.Result("SELECT Lp, NrMonitorowania, Etykieta FROM __UPS_Paczki WHERE id_przesylki = " + d.id_przesylki + " ORDER BY Lp", null, st.ConStr);
			Assert.Equal(2, paczki.Rows.Count);
			Assert.Equal(d.sNrMonitorowania, paczki.Rows[0]["NrMonitorowania"]);
			// The first package carries the shipment's tracking number, and the second package has
			// a different one.
			Assert.NotEqual(paczki.Rows[0]["NrMonitorowania"], paczki.Rows[1]["NrMonitorowania"]);
			// Each stored label must begin with the ASCII bytes "GIF8".
			Assert.All(paczki.Rows.Cast<DataRow>(), r => Assert.Equal("GIF8", Encoding.ASCII.GetString((byte[])r["Etykieta"], 0, 4)));
			// Printing finishes asynchronously, so the test polls for up to 20 s (100 × 200 ms).
			// It then expects exactly one new file for both labels.
			for (int i = 0; i < 100 && wydruki() == wydrukiPrzed; i++) Thread.Sleep(200);
			Assert.Equal(wydrukiPrzed + 1, wydruki());
			bool bJest = false;
			Assert.Empty(Dialogi.Zamykaj(() => bJest = new UPS_Przesylka().Pobierz(st.ConStr, d.sNrMonitorowania)));
			Assert.True(bJest);
		}

		[Fact]
		public void PobranieZZerowaKwotaOdrzuconeZGroszamiWyslane()
		{
			_DaneWysylkiUPS d = Dane(Konto("haslo"));
			// Cash on delivery with an amount of "0" is refused with a single required-fields
			// dialog, no tracking number and no new row.
			d.Uslugi.COD = true;
			d.Uslugi.KwotaPobrania = "0";
			int przed = Liczba(st.ConStr, "__UPS_Przesylki");
			bool bWynik = true;

			var dialogi = Dialogi.Zamykaj(() => bWynik = d.Wyslij(st.ConStr));

			Assert.False(bWynik);
			Assert.StartsWith("Nie wypełniono wymaganych pól", Assert.Single(dialogi));
			Assert.Null(d.sNrMonitorowania);
			Assert.Equal(przed, Liczba(st.ConStr, "__UPS_Przesylki"));

			Properties.Settings.Default.CzyPytacoWydrukWydrukPrzesylkiPoZapisie = false;
			Properties.Settings.Default.CzyWydrukPrzesylkiPoZapisie = false;
			Properties.Settings.Default.CzyInformowacONumerzePrzesylki = false;
			// ToString uses the current culture, matching what a user would type, and 150.5 must
			// be stored exactly.
			d.Uslugi.KwotaPobrania = 150.5m.ToString();
			// With printing after save turned off, the send still opens a PDF, which the fake
			// viewer catches.
			string kopia = ZPrzegladarka(() => dialogi = Dialogi.Zamykaj(() => bWynik = d.Wyslij(st.ConStr)));

			Assert.Empty(dialogi);
			Assert.True(bWynik);
			Assert.True(File.Exists(kopia));
			Assert.Equal(150.5m, Pomocne.Pomocne.Result("SELECT KwotaPobrania FROM __UPS_Przesylki WHERE id_przesylki = " + d.id_przesylki, null, st.ConStr).Rows[0][0]);
		}

		[Fact]
		public void PusteHasloWracaJakoBladUslugi()
		{
			// An empty password comes back as a Ship service error in one dialog, and no shipment
			// row is saved.
			_DaneWysylkiUPS d = Dane(Konto(""));
			int przed = Liczba(st.ConStr, "__UPS_Przesylki");
			bool bWynik = true;

			var dialogi = Dialogi.Zamykaj(() => bWynik = d.Wyslij(st.ConStr));

			Assert.False(bWynik);
			Assert.StartsWith("Błąd Ship Web Service", Assert.Single(dialogi));
			Assert.Equal(przed, Liczba(st.ConStr, "__UPS_Przesylki"));
		}

		[Fact]
		public void PokazEtykietyDajePdfStronaNaEtykiete()
		{
			int id = DaneTests.NowaPrzesylka(st.ConStr, "PODGLAD1");
			byte[] gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");
			// The same label bytes are stored for two packages of the new shipment.
			new UPS_Paczka(id).Dodaj(st.ConStr, 1, "1ZA", gif);
			new UPS_Paczka(id).Dodaj(st.ConStr, 2, "1ZB", gif);
			bool bPokazane = false;
			List<string> dialogi = null;

			// PokazEtykiety opens a PDF, and the fake viewer's copy must have one page per stored
			// label, which is two here.
			string kopia = ZPrzegladarka(() => dialogi = Dialogi.Zamykaj(() => bPokazane = DB_UPS.PokazEtykiety(st.ConStr, id)));

			Assert.Empty(dialogi);
			Assert.True(bPokazane);
			Assert.Equal(2, new iTextSharp.text.pdf.PdfReader(kopia).NumberOfPages);
		}
	}
}
