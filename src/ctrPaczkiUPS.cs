/*
 * A user control for editing one UPS package entry. It fills a packaging-type drop-down from a SQL
 * table. It loads its fields from a _PaczkiUPS object and builds a new _PaczkiUPS from what is on
 * screen. The text of the chosen packaging type ("Paleta", "Moje opakowanie" or any other) decides
 * which fields are enabled and which values ZwrocPaczke copies. The connection string must be set
 * before ZasilDropTypOpakowania is called.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using Telerik.WinControls;
using PomocneRad;

namespace i_KurierUPS
{
    public partial class ctrPaczkiUPS : UserControl
    {
        private string sConStr = "";

        /// <summary>
        /// True only while ZasilDropTypOpakowania refills the list, so selection changes raised by
        /// the fill skip the enable/disable switching in radDDLOpakowania_SelectedIndexChanged.
        /// </summary>
        private bool bLadowanie = false;

        public string UstawConnectionString
        {
            set { sConStr = value; }
        }

        public ctrPaczkiUPS()
        {
            InitializeComponent();
            radPanel1.PanelElement.PanelBorder.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
        }

        public _PaczkiUPS UstawPaczke
        {
            set
            {
                _PaczkiUPS oPaczka = value;
                // The packaging type is set first, so if a pallet is already selected when the
                // dimensions checkbox is assigned below, the toggle handler keeps the box checked.
                PomocneRad.PomocneDropDownList.UstawWybrany(ref radDDLOpakowania, oPaczka.TypOpakowania);
                radLiczbaPaczek.Value = oPaczka.IlePaczek;
                radMaskedSztukiNaPalecie.Value = oPaczka.IleSztukNaPalecie;
                radMaskedWaga.Value = oPaczka.Waga;
                radMaskedWartosc.Value = oPaczka.Wartosc;
                radMaskedSzerokosc.Value = oPaczka.Szerokosc;
                radMaskedWysokosc.Value = oPaczka.Wysokosc;
                radMaskedDlugosc.Value = oPaczka.Dlugosc;
                radMaskedWagaWymiarowa.Value = oPaczka.WagaWymiarowa;
                // Changing Checked runs radCBWymiary_ToggleStateChanged. That handler shows or
                // hides the dimension group and decides whether dimensional weight can be edited.
                radCBWymiary.Checked = oPaczka.PodanoWymiary;
                radCheckDuza.Checked = oPaczka.Duza;
                radCheckDodatkowa.Checked = oPaczka.DodatkowaObsluga;
            }
        }

        public _PaczkiUPS ZwrocPaczke()
        {
            _PaczkiUPS oPaczka = new _PaczkiUPS();
            oPaczka.TypOpakowania = Convert.ToString(radDDLOpakowania.SelectedValue);
            oPaczka.IlePaczek = Convert.ToInt32(radLiczbaPaczek.Value);
            oPaczka.Wartosc = Convert.ToDecimal(radMaskedWartosc.Value);
            oPaczka.Waga = Convert.ToDecimal(radMaskedWaga.Value);
            oPaczka.WagaWymiarowa = Convert.ToDecimal(radMaskedWagaWymiarowa.Value);
            oPaczka.PodanoWymiary = radCBWymiary.Checked;
            // Dimensions are copied only when the box is checked; otherwise they keep the new
            // object's defaults, whatever numbers the hidden fields hold.
            if (radCBWymiary.Checked)
            {
                oPaczka.Dlugosc = Convert.ToDecimal(radMaskedDlugosc.Value);
                oPaczka.Wysokosc = Convert.ToDecimal(radMaskedWysokosc.Value);
                oPaczka.Szerokosc = Convert.ToDecimal(radMaskedSzerokosc.Value);
            }
            // The pallet count and the two service flags are read only for their matching
            // packaging type, compared by display text. With nothing selected, none of them is
            // copied.
            if (radDDLOpakowania.SelectedItem != null && radDDLOpakowania.SelectedItem.Text == "Paleta")
            {
                
                oPaczka.IleSztukNaPalecie = Convert.ToInt32(radMaskedSztukiNaPalecie.Value);                
            }
            else if (radDDLOpakowania.SelectedItem != null && radDDLOpakowania.SelectedItem.Text == "Moje opakowanie")
            {
                oPaczka.Duza = radCheckDuza.Checked;
                oPaczka.DodatkowaObsluga = radCheckDodatkowa.Checked;
                
            }

            return oPaczka;

        }
        /// <summary>
        /// Loads active rows of __UPS_TypyOpakowania, with Value as the selected value and
        /// Description shown as the text. Any exception, such as a bad connection string or a query
        /// error, is swallowed, so the caller gets no signal of failure. The finally block always
        /// clears bLadowanie.
        /// </summary>
        public void ZasilDropTypOpakowania()
        {
            try
            {
                bLadowanie = true;
                using (SqlConnection conn = new SqlConnection(sConStr))
                {
                    conn.Open();
                    PomocneDropDownList.ZasilKontrolke(ref radDDLOpakowania, conn, "SELECT [Value],[Description] AS Opis FROM [dbo].[__UPS_TypyOpakowania] WHERE Active=1 ORDER BY 1", "Value", "Opis");
                }
            }
            catch (Exception)
            {
                
                
            }
            finally
            {
                bLadowanie = false;
            }
        }

        private void radDDLOpakowania_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (!bLadowanie)
            {
                // A pallet enables the per-pallet count and forces dimensions on, and disables
                // both service flags. Own packaging enables only the flags. Any other type
                // disables all three.
                if (radDDLOpakowania.SelectedItem.Text == "Paleta")
                {
                    radMaskedSztukiNaPalecie.Enabled = true;
                    radCBWymiary.Checked = true;
                    radCheckDuza.Enabled = false;
                    radCheckDodatkowa.Enabled = false;
                    
                }
                else if (radDDLOpakowania.SelectedItem.Text == "Moje opakowanie")
                {
                    radMaskedSztukiNaPalecie.Enabled = false;
                    radCheckDuza.Enabled = true;
                    radCheckDodatkowa.Enabled = true;
                }
                else 
                {
                    radMaskedSztukiNaPalecie.Enabled = false;
                    radCheckDuza.Enabled = false;
                    radCheckDodatkowa.Enabled = false;
                }
            }


        }

       
        
        private void ctrPaczkiUPS_Load(object sender, EventArgs e)
        { 

        }

        private void radDDLOpakowania_Click(object sender, EventArgs e)
        {

        }

        private void radLiczbaPaczek_ValueChanged(object sender, EventArgs e)
        {

        }

        private void radCBWymiary_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            // While a pallet is selected, unchecking is undone; the reassignment raises this
            // handler again with the box on. The dimensional-weight box is editable only when no
            // dimensions are given.
            if (radDDLOpakowania.SelectedItem != null && radDDLOpakowania.SelectedItem.Text == "Paleta" && args.ToggleState==Telerik.WinControls.Enumerations.ToggleState.Off)
            {
                radCBWymiary.Checked = true;
            }
            radGBWymiary.Visible = radCBWymiary.Checked;
            radMaskedWagaWymiarowa.Enabled = !radCBWymiary.Checked;
        }
    }
}
