/*
 * Exercises the i_KurierUPS data classes against the database started by the shared Stanowisko
 * fixture: shipment links, country lookups and edits, packaging and service tables, shipments by
 * date, account identification, and shipment and package rows. All tests in the collection share
 * one database, so each test creates its own rows with distinct numbers (POW1, ZAKRES1, NR1…)
 * instead of relying on an empty table. NowaPrzesylka is the common way to get a shipment id, and
 * WysylkaTests uses it too. Calls that might open a modal dialog run inside Dialogi.Zamykaj, and
 * the tests assert that no dialog appeared.
 */
using System;
using System.Data;
using System.Linq;
using i_KurierUPS;
using Xunit;

namespace i_KurierUPS.Tests
{
	/// <summary>
	/// The data jobs, called as the host calls them, against the SQL Server stand-in.
	/// </summary>
	[Collection("Stanowisko")]
	public class DaneTests
	{
		readonly string conStr;

		public DaneTests(Stanowisko s) { conStr = s.ConStr; }

		/// <summary>
		/// Inserts a shipment with the given number through the Dodaj overload that returns the new
		/// row's id. Every other argument is a fixed value shared by all callers.
		/// </summary>
		internal static int NowaPrzesylka(string conStr, string sNr)
		{
			return new UPS_Przesylka().Dodaj(conStr, 1, "<a/>", "<b/>", "11", "02", 100m, 0m, sNr, "R1", "", 1, 2.5m, false, false, false, false, false, "");
		}

		[Fact]
		public void PowiazanieZapisujeSieRazIWymagaPrzesylki()
		{
			int id = NowaPrzesylka(conStr, "POW1");

			// The first save of link (5, 7) for a new shipment succeeds. An identical second save
			// returns false, and so does a shipment id that does not exist (999999).
			Assert.True(DB_UPS.ZapiszPowiazanie(conStr, id, 5, 7));
			Assert.False(DB_UPS.ZapiszPowiazanie(conStr, id, 5, 7));
			Assert.False(DB_UPS.ZapiszPowiazanie(conStr, 999999, 5, 7));
		}

		[Fact]
		public void KodKrajuDlaNazwy()
		{
			// A name in the countries table maps to its code, while an unknown name yields an
			// empty string rather than null.
			Assert.Equal("PL", DB_UPS.DajKodKrajuDla(conStr, "Polska"));
			Assert.Equal("", DB_UPS.DajKodKrajuDla(conStr, "Atlantyda"));
		}

		[Fact]
		public void KrajeDodajAktualizujILista()
		{
			DB_UPS_Kraje kraje = new DB_UPS_Kraje();
			// FR is added first and then found by code, which gives the generated id_kraju that
			// AktualizujKraj needs to match the row.
			kraje.DodajKraj(conStr, new DB_UPS_Kraje.Kraj { sKod = "FR", sOpis = "France", sNazwa = "Francja", bAkt = true });
			DataRow fr = kraje.DajKraje(conStr).Select("Kod = 'FR'").Single();
			// List entries read "code - name", for example "FR - Francja".
			Assert.Contains(kraje.ZwrocListeKrajow(conStr), l => l.sNazwa == "FR - Francja");

			kraje.AktualizujKraj(conStr, new DB_UPS_Kraje.Kraj { id = (int)fr["id_kraju"], sKod = "FR", sOpis = "France", sNazwa = "Francja Płd.", bAkt = false });

			Assert.Equal("Francja Płd.", kraje.DajKraje(conStr).Select("Kod = 'FR'").Single()["Nazwa"]);
			// FR was marked inactive by the update, so the test expects it gone from the list
			// while PL stays, and also expects no GB entry.
			var lista = kraje.ZwrocListeKrajow(conStr).Select(l => l.sNazwa).ToList();
			Assert.Contains("PL - Polska", lista);
			Assert.DoesNotContain(lista, s => s.StartsWith("FR") || s.StartsWith("GB"));
		}

		[Fact]
		public void OpakowaniaIUslugiZPolskimiKolumnami()
		{
			DataTable op = new DB_UPS_Opakowania().DajOpakowania(conStr);
			DataTable us = new DB_UPS_Uslugi().DajUslugi(conStr);

			// Both tables use Polish column headers in exactly this order. Wartość holds codes as
			// strings (for example "30" for Paleta), and Aktywny is a bool.
			Assert.Equal(new[] { "id", "Wartość", "Nazwa", "Aktywny" }, op.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
			Assert.Contains(op.Rows.Cast<DataRow>(), r => (string)r["Nazwa"] == "Paleta" && (string)r["Wartość"] == "30");
			Assert.Contains(us.Rows.Cast<DataRow>(), r => (string)r["Wartość"] == "11" && (bool)r["Aktywny"]);
		}

		[Fact]
		public void PrzesylkiWZakresieDat()
		{
			NowaPrzesylka(conStr, "ZAKRES1");

			// The DataSource of the returned object is cast to a DataTable. A window of one hour
			// either side of now catches the new row, while the range in 2000 must be empty.
			DataTable dzis = (DataTable)new DB_UPS_Przesylki().DajPrzesylki(DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1), conStr).DataSource;
			DataTable dawniej = (DataTable)new DB_UPS_Przesylki().DajPrzesylki(new DateTime(2000, 1, 1), new DateTime(2001, 1, 1), conStr).DataSource;

			Assert.Contains(dzis.Rows.Cast<DataRow>(), r => (string)r["NrPrzesylki"] == "ZAKRES1");
			Assert.Empty(dawniej.Rows);
		}

		[Fact]
		public void IdentyfikacjaZKontaUzytkownika()
		{
			DB_UPS_Uzytkownicy db = new DB_UPS_Uzytkownicy();
			db.DodajUzytkownika(new DB_UPS_Uzytkownicy.Uzytkownik { iduser = 2, Username = "anna", Password = "tajne", AccessLicenseNumber = "LIC1", ShipperNumber = "A1B2C3", ShipperName = "Sklep Anny", AttentionName = "Anna" }, conStr);
			int id = (int)db.DajUzytkownikow(conStr).Select("Username = 'anna'").Single()["id"];

			_IdentyfikacjaUPS ident = null;
			// The constructor reads the account by id. It runs inside Zamykaj so that any dialog
			// it raises would be caught, and none is expected.
			Assert.Empty(Dialogi.Zamykaj(() => ident = new _IdentyfikacjaUPS(conStr, id)));

			Assert.Equal(id, ident.ID);
			Assert.Equal("tajne", ident.Password);
			Assert.Equal("LIC1", ident.AccessLicenseNumber);
			Assert.Equal("A1B2C3", ident.ShipperNumber);
			Assert.Equal("Sklep Anny", ident.ShipperName);
		}

		[Fact]
		public void PrzesylkaDodajIPobierzPoNumerze()
		{
			int id1 = NowaPrzesylka(conStr, "NR1");
			int id2 = NowaPrzesylka(conStr, "NR2");
			Assert.True(id1 > 0);
			// The ids are consecutive because test parallelization is disabled and nothing inserts
			// between the two calls.
			Assert.Equal(id1 + 1, id2);

			// This overload returns a bool instead of an id, and it also stores id_wz (10) and the
			// PrzesylkaDo text that are checked below.
			Assert.True(new UPS_Przesylka().Dodaj(conStr, 10, 1, "Jan Nowak, Kraków", "Magazyn, Warszawa", "<a/>", "<b/>", "11", "02", 50m, 12.5m, "NR3", "", null, 2, 4m, true, false, true, false, false, ""));
			UPS_Przesylka prz = new UPS_Przesylka();
			bool bJest = false;
			Assert.Empty(Dialogi.Zamykaj(() => bJest = prz.Pobierz(conStr, "NR3")));
			Assert.True(bJest);
			// NR3 was inserted right after NR2, so its id is id2 + 1.
			Assert.Equal(id2 + 1, prz.IDPrzesylki);
			// Reads the stored columns straight from the table, without going through
			// UPS_Przesylka.
			DataRow zapisana = Pomocne.Pomocne.Result("SELECT PrzesylkaDo, id_wz FROM __UPS_Przesylki WHERE NrPrzesylki = 'NR3'", null, conStr).Rows[0];
			Assert.Equal("Jan Nowak, Kraków", zapisana["PrzesylkaDo"]);
			Assert.Equal(10, zapisana["id_wz"]);
			// Runs without Zamykaj, so an unknown number must give false without opening a modal
			// dialog, since an open dialog would block the test.
			Assert.False(new UPS_Przesylka().Pobierz(conStr, "BRAK"));
		}

		[Fact]
		public void PaczkaDodajIPobierz()
		{
			int id = NowaPrzesylka(conStr, "PACZKA1");
			// Includes a 0 byte and a 255 byte to check that the stored bytes survive the round
			// trip unchanged.
			byte[] etykieta = { 71, 73, 70, 56, 57, 97, 0, 255 };
			Assert.True(new UPS_Paczka(id).Dodaj(conStr, 1, "1Z0001", etykieta));

			UPS_Paczka p = new UPS_Paczka(id);
			bool bJest = false;
			Assert.Empty(Dialogi.Zamykaj(() => bJest = p.Pobierz(conStr, 1)));
			Assert.True(bJest);

			Assert.Equal(1, p.LP);
			Assert.Equal("1Z0001", p.NrMonitorowania);
			// The label is written as bytes, but Etykieta returns it Base64-encoded.
			Assert.Equal(Convert.ToBase64String(etykieta), p.Etykieta);
		}
	}
}
