/*
 * Holds the data of one parcel as a serializable record: type, weight, dimensional weight,
 * declared value, size flags, dimensions and piece count. The parameterless constructor fills a
 * parcel from application settings. The other three take their values from the caller, one each
 * for the dimensional-weight case, the dimensional-weight-with-flags case and the
 * dimensions-with-pieces case. Any property a constructor doesn't set keeps its type default: 0,
 * false or null.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;

namespace i_KurierUPS
{
    [Serializable()]
    public class _PaczkiUPS
    {
        public _PaczkiUPS()
        {
            this.TypOpakowania = Properties.Settings.Default.Paczka_TypOpakowania_Default;
            this.Waga = Properties.Settings.Default.Paczka_Waga_Wartosc;          
            // Dimensions are copied only when the settings flag is true; otherwise length, width
            // and height stay 0, and PodanoWymiary is left unset either way.
            if (Properties.Settings.Default.Paczka_Wymiary_Checked == true)
            {
                this.Szerokosc = Properties.Settings.Default.Paczka_Size_Szerokosc_Wartosc;
                this.Dlugosc = Properties.Settings.Default.Paczka_Size_Dlugosc_Wartosc;
                this.Wysokosc = Properties.Settings.Default.Paczka_Size_Wysokosc_Wartosc;
            }
            this.Wartosc = Properties.Settings.Default.Paczka_Wartosc_Wartosc;
        }

        /// <summary>
        /// Duza and DodatkowaObsluga stay false and the three dimensions stay 0 with this overload.
        /// </summary>
        public _PaczkiUPS(string TypOpakowania, decimal Waga, decimal WagaWymiarowa, decimal Wartosc)
        {
            this.TypOpakowania = TypOpakowania;         
            this.Waga = Waga;
            this.WagaWymiarowa = WagaWymiarowa;
            this.Wartosc = Wartosc;
        }

        public _PaczkiUPS(string TypOpakowania, decimal Waga, decimal WagaWymiarowa,  decimal Wartosc, bool Duza, bool DodatkowaObsluga)
        {
            this.TypOpakowania = TypOpakowania;
            this.Waga = Waga;
            this.WagaWymiarowa = WagaWymiarowa;
            this.Wartosc = Wartosc;
            this.Duza = Duza;
            this.DodatkowaObsluga = DodatkowaObsluga;
        }

        /// <summary>
        /// Sztuki is stored in IleSztukNaPalecie; WagaWymiarowa is not set by this overload and
        /// stays 0.
        /// </summary>
        public _PaczkiUPS(string TypOpakowania, decimal Waga, decimal Dlugosc, decimal Szerokosc, decimal Wysokosc, decimal Wartosc, int Sztuki)
        {
            this.TypOpakowania = TypOpakowania;
            this.Waga = Waga;
            this.Dlugosc = Dlugosc;
            this.Szerokosc = Szerokosc;
            this.Wysokosc = Wysokosc;
            this.Wartosc = Wartosc;
            this.IleSztukNaPalecie = Sztuki;
        }

        public int IlePaczek { get; set; }
        public string TypOpakowania { get; set; }
        public decimal Wartosc { get; set; }
        public decimal Waga { get; set; }
        public decimal WagaWymiarowa { get; set; }
        public bool Duza { get; set; }
        public bool DodatkowaObsluga { get; set; }
        public bool PodanoWymiary { get; set; }
        public decimal Dlugosc { get; set; }
        public decimal Szerokosc { get; set; }
        public decimal Wysokosc { get; set; }
        public int IleSztukNaPalecie { get; set; }
    }
}
