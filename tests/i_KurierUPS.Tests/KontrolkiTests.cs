/*
 * Drives ctrUzytkownicyUPS (an account grid) and ctrPaczkiUPS (a package editor) hosted in a shown
 * Form against the fixture's database. Helpers find child controls by type, type into grid cells
 * through the editing control, and raise CellClick by reflection. Each test adds accounts with
 * random logins so rows from other tests do not interfere, and disposes its form with using.
 * Actions that may raise a message box go through Dialogi.Zamykaj, which answers the box and
 * records its caption and text.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using i_KurierUPS;
using Telerik.WinControls.UI;
using Xunit;

namespace i_KurierUPS.Tests
{
	/// <summary>
	/// The two controls on a form, driven as a user would through their grid, lists and boxes.
	/// </summary>
	[Collection("Stanowisko")]
	public class KontrolkiTests
	{
		readonly string conStr;

		public KontrolkiTests(Stanowisko s) { conStr = s.ConStr; }

		/// <summary>
		/// Searches depth-first for the first child of type T that satisfies warunek (any child
		/// when warunek is null), and returns null when nothing matches.
		/// </summary>
		static T Na<T>(Control c, Func<Control, bool> warunek = null) where T : Control
		{
			foreach (Control k in c.Controls)
			{
				if (k is T && (warunek == null || warunek(k))) return (T)k;
				T w = Na<T>(k, warunek);
				if (w != null) return w;
			}
			return null;
		}

		/// <summary>
		/// Showing the form and pumping messages once creates the control handles and lets pending
		/// messages run before the test touches the controls.
		/// </summary>
		static Form Pokaz(Control c)
		{
			Form f = new Form();
			c.Dock = DockStyle.Fill;
			f.Controls.Add(c);
			f.Show();
			Application.DoEvents();
			return f;
		}

		// The grid's row 0 is the new row; stored row k is grid row k + 1.
		static void Wpisz(DataGridView d, int wiersz, string kolumna, string wartosc)
		{
			// Making the cell current and calling BeginEdit creates the editing control. Combo-box
			// columns take the value as SelectedItem and other cells take it as text, and EndEdit
			// then commits it to the cell.
			d.CurrentCell = d.Rows[wiersz].Cells[kolumna];
			d.BeginEdit(false);
			ComboBox cb = d.EditingControl as ComboBox;
			if (cb != null) cb.SelectedItem = wartosc; else d.EditingControl.Text = wartosc;
			d.EndEdit();
		}

		static void Kliknij(DataGridView d, int wiersz, string kolumna)
		{
			// OnCellClick is not public, so it is invoked by reflection with the column index and
			// row. DoEvents then lets any messages the handlers posted run.
			typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(d, new object[] { new DataGridViewCellEventArgs(d.Columns[kolumna].Index, wiersz) });
			Application.DoEvents();
		}

		static int Wiersz(DataGridView d, string sLogin)
		{
			// Returns the index of the grid row whose Username cell equals sLogin. First throws if
			// there is no such row.
			return d.Rows.Cast<DataGridViewRow>().First(r => sLogin.Equals(r.Cells["Username"].Value)).Index;
		}

		DataRow[] Konta(string sLogin)
		{
			// Reads the stored rows for a login straight from the database, bypassing the grid.
			return new DB_UPS_Uzytkownicy().DajUzytkownikow(conStr).Select("Username = '" + sLogin + "'");
		}

		string Konto()
		{
			// The login is "k" followed by 8 hex digits, which keeps each test's account distinct
			// in the shared database.
			string sLogin = "k" + Guid.NewGuid().ToString("N").Substring(0, 8);
			new DB_UPS_Uzytkownicy().DodajUzytkownika(new DB_UPS_Uzytkownicy.Uzytkownik { iduser = 2, Username = sLogin, Password = "p", AccessLicenseNumber = "L", ShipperNumber = "S", ShipperName = "N", AttentionName = "A" }, conStr);
			return sLogin;
		}

		DataGridView Uzytkownicy(out Form f)
		{
			ctrUzytkownicyUPS ctr = new ctrUzytkownicyUPS();
			ctr.UstawConnectionString = conStr;
			// The accounts are loaded before the form is shown, so the grid already holds the row
			// added by Konto.
			ctr.ZasilGrida();
			f = Pokaz(ctr);
			return Na<DataGridView>(ctr);
		}

		[Fact]
		public void UzytkownicyListaKontZNazwamiUzytkownikow()
		{
			string sLogin = Konto();
			Form f;
			DataGridView d = Uzytkownicy(out f);
			using (f)
			{
				// The Nazwa column shows the name that belongs to iduser 2, which Konto assigned.
				Assert.Equal("Anna Kowalska", d.Rows[Wiersz(d, sLogin)].Cells["Nazwa"].Value);
			}
		}

		[Fact]
		public void UzytkownicyDodanieEdycjaIUsuniecieWiersza()
		{
			Konto();
			string sLogin = "n" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Form f;
			DataGridView d = Uzytkownicy(out f);
			using (f)
			{
				// Row 0 is the new row. Clicking it starts an entry, and choosing "Jan Nowak" in
				// Nazwa sets the user for the account.
				Kliknij(d, 0, "Username");
				Wpisz(d, 0, "Nazwa", "Jan Nowak");
				foreach (string k in new[] { "Username", "Password", "AccessLicenseNumber", "ShipperNumber", "ShipperName", "AttentionName" })
					Wpisz(d, 0, k, k == "Username" ? sLogin : k + "1");
				// Moving the current cell to row 1 leaves the new row, and that is when the filled
				// row gets saved.
				d.CurrentCell = d.Rows[1].Cells["Username"];
				Application.DoEvents();

				DataRow dodany = Konta(sLogin).Single();
				// Choosing "Jan Nowak" stored id_user 3.
				Assert.Equal(3, dodany["id_user"]);
				Assert.Equal("ShipperNumber1", dodany["ShipperNumber"]);

				// An edit to an existing row is saved at once and leaves id_user unchanged.
				Wpisz(d, Wiersz(d, sLogin), "Password", "nowe");
				Assert.Equal("nowe", Konta(sLogin).Single()["Password"]);
				Assert.Equal(3, Konta(sLogin).Single()["id_user"]);

				Kliknij(d, Wiersz(d, sLogin), "Username");
				// Clicking the Usuń column asks for confirmation in a box with an empty caption,
				// and answering OK deletes the account.
				var dialogi = Dialogi.Zamykaj(() => Kliknij(d, Wiersz(d, sLogin), "Usuń"), DialogResult.OK);
				Assert.Equal("|Potwierdź usunięcie użytkownika", Assert.Single(dialogi));
				Assert.Empty(Konta(sLogin));
			}
		}

		[Fact]
		public void UzytkownicyNowyWierszZPustymPolemNieJestZapisany()
		{
			Konto();
			string sLogin = "e" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Form f;
			DataGridView d = Uzytkownicy(out f);
			using (f)
			{
				Kliknij(d, 0, "Username");
				Wpisz(d, 0, "Nazwa", "Jan Nowak");
				Wpisz(d, 0, "Username", sLogin);
				// Leaving a new row with only Nazwa and Username filled raises the
				// all-fields-required question. Answering No leaves nothing saved.
				var dialogi = Dialogi.Zamykaj(() => { d.CurrentCell = d.Rows[1].Cells["Username"]; Application.DoEvents(); }, DialogResult.No);

				Assert.Equal("Błąd|Wszystkie pola muszą być wypełnione. Kontynuować?", Assert.Single(dialogi));
				Assert.Empty(Konta(sLogin));
			}
		}

		ctrPaczkiUPS Paczki(out Form f)
		{
			ctrPaczkiUPS ctr = new ctrPaczkiUPS();
			ctr.UstawConnectionString = conStr;
			// Fills the packaging dropdown from the database before the form is shown.
			ctr.ZasilDropTypOpakowania();
			f = Pokaz(ctr);
			return ctr;
		}

		[Fact]
		public void PaczkiListaAktywnychTypowIPaczkaUstawionaWraca()
		{
			Form f;
			ctrPaczkiUPS ctr = Paczki(out f);
			using (f)
			{
				// The test expects only active packaging types, so "Małe pudełko Express" must be
				// absent.
				var typy = Na<RadDropDownList>(ctr).Items.Select(i => i.Text).ToList();
				Assert.Contains("Paleta", typy);
				Assert.Contains("Moje opakowanie", typy);
				Assert.DoesNotContain("Małe pudełko Express", typy);

				// Setting and then reading the package round-trips type, count, weight and value.
				// Since no dimensions were given, PodanoWymiary stays false.
				ctr.UstawPaczke = new _PaczkiUPS("04", 2.5m, 0m, 150m) { IlePaczek = 3 };
				_PaczkiUPS p = ctr.ZwrocPaczke();

				Assert.Equal("04", p.TypOpakowania);
				Assert.Equal(3, p.IlePaczek);
				Assert.Equal(2.5m, p.Waga);
				Assert.Equal(150m, p.Wartosc);
				Assert.False(p.PodanoWymiary);
			}
		}

		[Fact]
		public void PaczkiPaletaWymagaWymiarowIZwracaSztuki()
		{
			Form f;
			ctrPaczkiUPS ctr = Paczki(out f);
			using (f)
			{
				// Type "30" (Paleta in the packaging table) needs dimensions. The box is checked
				// on set, is checked again after ZwrocPaczke even though it was cleared, and the
				// returned package carries the piece count 4 and the three dimensions.
				ctr.UstawPaczke = new _PaczkiUPS("30", 300m, 120m, 80m, 100m, 1000m, 4) { IlePaczek = 1 };
				RadCheckBox wymiary = Na<RadCheckBox>(ctr, c => c.Text == "Podaj wymiary");
				Assert.True(wymiary.Checked);

				wymiary.Checked = false;
				_PaczkiUPS p = ctr.ZwrocPaczke();

				Assert.True(wymiary.Checked);
				Assert.True(p.PodanoWymiary);
				Assert.Equal(4, p.IleSztukNaPalecie);
				Assert.Equal(120m, p.Dlugosc);
				Assert.Equal(80m, p.Szerokosc);
				Assert.Equal(100m, p.Wysokosc);
			}
		}

		[Fact]
		public void PaczkiMojeOpakowanieZwracaDuzaIDodatkowaObsluge()
		{
			Form f;
			ctrPaczkiUPS ctr = Paczki(out f);
			using (f)
			{
				// With type "02", the pallet count of 7 passed in comes back as 0, while the
				// dimensions and the large-package flag are kept. The extra-handling box ticked in
				// the UI is returned as well.
				ctr.UstawPaczke = new _PaczkiUPS("02", 5m, 0m, 10m, true, false) { IlePaczek = 1, IleSztukNaPalecie = 7, PodanoWymiary = true, Dlugosc = 40m };
				Assert.True(Na<RadCheckBox>(ctr, c => c.Text == "Duża paczka").Enabled);
				Na<RadCheckBox>(ctr, c => c.Text == "Dodatkowa obsługa").Checked = true;

				_PaczkiUPS p = ctr.ZwrocPaczke();

				Assert.True(p.Duza);
				Assert.True(p.DodatkowaObsluga);
				Assert.Equal(0, p.IleSztukNaPalecie);
				Assert.True(p.PodanoWymiary);
				Assert.Equal(40m, p.Dlugosc);
			}
		}

		[Fact]
		public void PaczkiPoNieudanymZasileniuListyZwracajaPaczkeBezTypu()
		{
			ctrPaczkiUPS ctr = new ctrPaczkiUPS();
			// Port 1 on loopback with a one-second timeout makes the dropdown load fail quickly.
			// The control still returns a package, with an empty type and the weight kept.
			ctr.UstawConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=ups;User ID=sa;Password=x;Connect Timeout=1;";
			ctr.ZasilDropTypOpakowania();
			using (Pokaz(ctr))
			{
				ctr.UstawPaczke = new _PaczkiUPS("02", 5m, 0m, 10m) { IlePaczek = 1 };
				_PaczkiUPS p = ctr.ZwrocPaczke();

				Assert.Equal("", p.TypOpakowania);
				Assert.Equal(5m, p.Waga);
			}
		}
	}
}
