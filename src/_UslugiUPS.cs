/*
 * Describes the UPS service picked for a shipment: service code and name, option switches and
 * cash-on-delivery amount. One constructor takes every value explicitly. The parameterless one
 * copies defaults from the application settings in Properties.Settings.Default, so a new instance
 * reflects whatever options are saved there.
 */
using System;

namespace i_KurierUPS {
	public class _UslugiUPS {
		public String NazwaUslugi { get; set; }

		public String KodUslugi { get; set; }

		public bool PowiadomienieMail { get; set; }

		public bool Potwierdzenie { get; set; }

		public bool COD { get; set; }

		public bool PlanujOdbior { get; set; }

		public bool DostarczenieSobota { get; set; }

		public bool ZwrotDokumentu { get; set; }

		/// <summary>
		/// The amount is kept as text and is not parsed or checked here.
		/// </summary>
		public String KwotaPobrania { get; set; }

		public _UslugiUPS(String KodUslugi, 
			String NazwaUslugi, 
			bool PowiadomienieMail, 
			bool Potwierdzenie, 
			bool COD, 
			bool PlanujOdbior,	
			bool DostarczenieSobota, 
			bool ZwrotDokumentu,
			string KwotaPobrania) {
			this.KodUslugi = KodUslugi;
			this.NazwaUslugi = NazwaUslugi;
			this.PowiadomienieMail = PowiadomienieMail;
			this.Potwierdzenie = Potwierdzenie;
			this.COD = COD;
			this.PlanujOdbior = PlanujOdbior;
			this.DostarczenieSobota = DostarczenieSobota;
			this.ZwrotDokumentu = ZwrotDokumentu;
			this.KwotaPobrania = KwotaPobrania;
		}

		/// <summary>
		/// NazwaUslugi and KwotaPobrania are not taken from settings, so they stay null after this
		/// constructor.
		/// </summary>
		public _UslugiUPS() {
			this.KodUslugi				= i_KurierUPS.Properties.Settings.Default.Uslugi_KodUslugi_Default;
			this.PowiadomienieMail		= i_KurierUPS.Properties.Settings.Default.Uslugi_PowiadomienieMail_Checked;
			this.Potwierdzenie			= i_KurierUPS.Properties.Settings.Default.Uslugi_PotwDoreczenia_Checked;
			this.COD					= i_KurierUPS.Properties.Settings.Default.Uslugi_COD_Checked;
			this.PlanujOdbior			= i_KurierUPS.Properties.Settings.Default.Uslugi_ZaplanujOdbior_Checked;
			this.DostarczenieSobota		= i_KurierUPS.Properties.Settings.Default.Uslugi_DostSobota_Checked;
			this.ZwrotDokumentu			= i_KurierUPS.Properties.Settings.Default.Uslugi_ZwrotDok_Checked;
		}
	}
}
