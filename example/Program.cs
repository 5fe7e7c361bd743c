/*
 * Starts a window that hosts the i_KurierUPS user and package controls and four property grids.
 * Both controls get the connection string from the first command-line argument. The grids edit the
 * sender, recipient, services and payer parts of one _DaneWysylkiUPS. The button completes that
 * same object with an identification built from the chosen account id and the package from the
 * package control, then sends it.
 */
using System;
using System.Windows.Forms;
using i_KurierUPS;

namespace Przyklad
{
	/// <summary>
	/// The host program's part only: the connection string from the arguments, the module's two
	/// controls, the shipment's data in property grids and a "Wyślij" button.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			// args[0] must exist: with no arguments the indexing throws before the form is built.
			Application.Run(new FormPrzyklad(args[0]));
		}
	}

	class FormPrzyklad : Form
	{
		public FormPrzyklad(string sConStr)
		{
			Text = "i_KurierUPS";
			Size = new System.Drawing.Size(1000, 720);

			ctrUzytkownicyUPS uzytkownicy = new ctrUzytkownicyUPS { Dock = DockStyle.Top, Height = 200 };
			uzytkownicy.UstawConnectionString = sConStr;
			uzytkownicy.ZasilGrida();

			ctrPaczkiUPS paczki = new ctrPaczkiUPS { Dock = DockStyle.Top };
			paczki.UstawConnectionString = sConStr;
			paczki.ZasilDropTypOpakowania();
			paczki.UstawPaczke = new _PaczkiUPS();

			_DaneWysylkiUPS dane = new _DaneWysylkiUPS();
			TableLayoutPanel siatki = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4 };
			// The panel has four columns and there are four objects, so each grid gets its own 25%
			// column.
			foreach (object o in new object[] { dane.Nadawca, dane.Odbiorca, dane.Uslugi, dane.Platnik })
			{
				siatki.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25));
				siatki.Controls.Add(new PropertyGrid { SelectedObject = o, Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false });
			}

			FlowLayoutPanel dol = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
			NumericUpDown konto = new NumericUpDown { Maximum = int.MaxValue, Value = 1 };
			Button wyslij = new Button { Text = "Wyślij" };
			wyslij.Click += delegate
			{
				// Identification and package are read at click time, so edits made after the form
				// opened are the ones sent.
				dane.Identyfikacja = new _IdentyfikacjaUPS(sConStr, (int)konto.Value);
				dane.Paczki = paczki.ZwrocPaczke();
				dane.Wyslij(sConStr);
			};
			dol.Controls.AddRange(new Control[] { new Label { Text = "Konto UPS (id):", AutoSize = true, Margin = new Padding(3, 8, 3, 0) }, konto, wyslij });

			// Docked controls added later claim their edge first: uzytkownicy takes the top,
			// paczki sits under it, dol takes the bottom and siatki fills what remains.
			Controls.Add(siatki);
			Controls.Add(dol);
			Controls.Add(paczki);
			Controls.Add(uzytkownicy);
		}
	}
}
